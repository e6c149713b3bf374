/*
 * Sends one line, "checkout_history" followed by the current local time, to the host and port set
 * in appSettings; disposing the writer flushes that line before the connection closes.
 */
namespace WSClassLibrary {
  using System;
  using System.Configuration;
  using System.IO;
  using System.Net.Sockets;

  public class wsSocketClientWebService {

    public void SendSocketServiceRequest() {
      using (TcpClient client = new TcpClient(ConfigurationManager.AppSettings["socket_service_host"],
                                              int.Parse(ConfigurationManager.AppSettings["socket_service_port"])))
      using (StreamWriter writer = new StreamWriter(client.GetStream())) {
        writer.WriteLine("checkout_history " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      }
    }

  }
}
