/*
 * The page shows a check-out history grid to authorized users. OnInit runs the database service's
 * authorization lookup. If access is denied, the page hides the grid, divider and result label and
 * shows an error. Otherwise it binds the grid from the call-costs service. That service also
 * receives the result label, so it can write its own text there. Binding happens on every request,
 * postbacks included. A button handler sends a request through the socket client service.
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class CheckoutHistoryPage : System.Web.UI.Page {

    public WSClassLibrary.wsDatabaseWebService wsdb = new WSClassLibrary.wsDatabaseWebService();
    protected string funcValue = "checkout_history";

    protected System.Web.UI.WebControls.DataGrid DataGrid1;
    protected System.Web.UI.HtmlControls.HtmlTable HtmlTable1;
    protected System.Web.UI.HtmlControls.HtmlTable HtmlTable2;

    protected System.Web.UI.WebControls.Label label_result_info;
    protected System.Web.UI.WebControls.Label error_session_info;

    protected System.Web.UI.WebControls.Button submit_button;

    protected System.Web.UI.WebControls.CheckBox printf;

    protected System.Web.UI.HtmlControls.HtmlControl divisor1;

  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      try {       
        this.wmxOnInitContext(this);
      }
      catch (Exception ex) {
        // The result label is cleared before the error is reported, so no stale text remains.
        this.label_result_info.Text = "";
        this.wsdb.wmxResponseSecurityInfo(false, ex.Message, submit_button);
      }
    }
  #endregion

    public WSClassLibrary.ReportSecurityInfo wmxOnInitContext(CheckoutHistoryPage ths) {
      WSClassLibrary.ReportSecurityInfo si = wsdb.wmxGetReportInfoAuth(ths.Page.Header.NamingContainer.ToString());
      if (si.b_allowed == false) {
        ths.wmxShowInfoAuth();
        return si;
      }
      // There is no IsPostBack check here, so the history is fetched and rebound on every request.
      ths.BindDataControls();
      return si;
    }

    public void wmxShowInfoAuth() {
      string error_info = "<font color=red><i><b>Usuario no autorizado o sin nivel de permiso"
                        + "<br/>suficiente para realizar esta operación<br/></b></i></font>";
      this.DataGrid1.Visible = false;
      this.divisor1.Visible = false;
      this.label_result_info.Visible = false;
      HtmlTable2.Visible = true;
      error_session_info.Text = error_info;
    }

    private void BindDataControls() {
      // cargar los valores iniciales de la página
      WSClassLibrary.wsCallCostsWebService ws = new WSClassLibrary.wsCallCostsWebService();
      // The label is passed in so the service can write its own result text next to the grid.
      DataGrid1.DataSource = ws.wmGetGroupHistoryDataSource(this.label_result_info);
      DataGrid1.DataBind();
    }

    public void Button1_Click(Object sender, EventArgs e) {
wsSocketClientWebService wsSocket = new wsSocketClientWebService();
// The request is sent without any data from the page.
wsSocket.SendSocketServiceRequest();
    }

  }

}
