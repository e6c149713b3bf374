/*
 * End-to-end tests, run through Browser against the same sample data, of the cost report, its
 * printing, the closed-period history with its socket notice, and the permission check.
 */
namespace NexoWebInterop.Tests {
  using System.IO;
  using System.Net;
  using System.Net.Sockets;
  using System.Text.RegularExpressions;
  using System.Threading.Tasks;
  using Xunit;

  public class ReportTests {

    [Fact]
    public async Task wmReportShowsTheCallsOfTheOpenPeriod() {
      Browser b = new Browser();
      await b.wmGet("NexoGroupCostPage.aspx");
      // The report form lists only groups that have an open period.
      Assert.Contains("<option value=\"1\">Congreso Medicina</option>", b.html);
      Assert.DoesNotContain("Grupo Coral", b.html);
      await b.wmPost("submit_button", "group_id", "1");
      Assert.Contains("/NexoResultPage.aspx?", b.url);
      Assert.Contains("Grupo: Congreso Medicina", b.html);
      Assert.Contains("Entrada: 2026-12-01 08:00:00 - Salida:  - Periodo: Congreso diciembre", b.html);
      Assert.Contains("<td>2026-12-01 09:15:00</td><td>915550002</td><td>120</td><td>1.50</td>", b.html);
      Assert.Contains("<td>2026-12-02 11:30:00</td>", b.html);
      // A call made before the check-in is left out, and the total sums the two listed rows.
      Assert.DoesNotContain("2026-11-30 20:00:00", b.html);
      Assert.Contains("2 llamadas, coste total: 5.75", b.html);
    }

    [Fact]
    public async Task wmReportOfAClosedPeriodByItsBegin() {
      Browser b = new Browser();
      // A begin given in the query string selects that closed period, and calls after its
      // check-out are excluded.
      await b.wmGet("NexoResultPage.aspx?group_id=2&cost_begin_datetime=2026-11-10+09:00:00");
      Assert.Contains("Salida: 2026-11-12 18:00:00 - Periodo: Visita noviembre", b.html);
      Assert.Contains("<td>2026-11-11 10:00:00</td>", b.html);
      Assert.DoesNotContain("2026-11-13 12:00:00", b.html);
      Assert.Contains("2 llamadas, coste total: 2.75", b.html);
    }

    [Fact]
    public async Task wmPrintingOpensTheReportInThePopUp() {
      Browser b = new Browser();
      await b.wmGet("NexoGroupCostPage.aspx");
      // With the printf checkbox, the form page gets a script that opens the report in a popup and
      // prints it; the print button gives the same URL with submit=print_report.
      await b.wmPost("submit_button", "group_id", "1", "printf", "on");
      Assert.Contains("window.open('NexoResultPage.aspx?func=group_cost&group_id=1&cost_begin_datetime=&submit=run_report', 'PrintingPopUp')", b.html);
      Assert.Contains("w.print()", b.html);
      await b.wmGet("NexoResultPage.aspx?func=group_cost&group_id=1&submit=run_report");
      await b.wmPost("print_button");
      Assert.Contains("window.open('NexoResultPage.aspx?func=group_cost&group_id=1&cost_begin_datetime=&submit=print_report', 'PrintingPopUp')", b.html);
      await b.wmGet("NexoResultPage.aspx?func=group_cost&group_id=1&cost_begin_datetime=&submit=print_report");
      Assert.Contains("5.75", b.html);
      // The print version of the page has no print button.
      Assert.DoesNotContain("print_button", b.html);
    }

    [Fact]
    public async Task wmHistoryListsTheClosedPeriods() {
      Browser b = new Browser();
      await b.wmGet("NexoHistoryPage.aspx");
      Assert.Contains("<td>Equipo Ventas</td><td>2026-11-10 09:00:00</td><td>2026-11-12 18:00:00</td><td>Visita noviembre</td><td>2.75</td>", b.html);
      // One <tr> is taken to be the header row, so the count of data rows must equal the number in
      // the label.
      int rows = Regex.Matches(b.html, "<tr>").Count - 1;
      Assert.Contains(">" + rows + " periodos cerrados<", b.html);
    }

    [Fact]
    public async Task wmHistoryButtonSendsTheSocketRequest() {
      // The site's socket settings must point at this loopback port for the request to arrive.
      TcpListener listener = new TcpListener(IPAddress.Loopback, 9100);
      listener.Start();
      try {
        Browser b = new Browser();
        await b.wmGet("NexoHistoryPage.aspx");
        // Accepting starts before the post, and the timeout makes a missing connection fail the
        // test instead of hanging.
        Task<TcpClient> accepted = listener.AcceptTcpClientAsync();
        await b.wmPost("submit_button");
        Assert.Contains("Visita noviembre", b.html);
        using (TcpClient client = await accepted.WaitAsync(System.TimeSpan.FromSeconds(10))) {
          Assert.StartsWith("checkout_history ", await new StreamReader(client.GetStream()).ReadLineAsync());
        }
      }
      finally {
        listener.Stop();
      }
    }

    [Fact]
    public async Task wmReportPagesRefuseUsersWithoutLevel() {
      // Both users lack the level needed, so each report page shows the refusal and shows neither
      // the group list nor any history.
      foreach (string user_name in new string[] { "guest", "nobody" }) {
        Browser b = new Browser(user_name);
        foreach (string page in new string[] { "cdxrep60.aspx", "NexoGroupCostPage.aspx", "NexoHistoryPage.aspx" }) {
          await b.wmGet(page);
          Assert.Contains("Usuario no autorizado o sin nivel de permiso<br/>suficiente para realizar esta operación", b.html);
          Assert.DoesNotContain("<select", b.html);
          Assert.DoesNotContain("Visita noviembre", b.html);
        }
      }
    }

  }
}
