/*
 * The page offers a group cost report to authorized users. In OnInit the database service checks
 * authorization, keyed by the page header's naming container. A denied user sees the error table,
 * and the form and divider are hidden. An allowed user on a first request gets a group list: all
 * groups when the hidden show_group_cost field equals "all", otherwise only opened groups. The
 * report button builds a WebServiceQueryString and asks the database service for the report URL.
 * It then either redirects there or, when printing is checked, registers a popup script from the
 * same service.
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class GroupCostPage : System.Web.UI.Page {

    public WSClassLibrary.wsDatabaseWebService wsdb = new WSClassLibrary.wsDatabaseWebService();
    protected string funcValue = "group_cost";

    protected HtmlTable HtmlTable1;
    protected HtmlTable HtmlTable2;

    protected System.Web.UI.WebControls.Label error_session_info;

    protected System.Web.UI.WebControls.DropDownList group_id;

    protected System.Web.UI.WebControls.Button submit_button;
    protected System.Web.UI.WebControls.Button CheckIn;
    protected System.Web.UI.WebControls.Button CheckOut;

    protected System.Web.UI.WebControls.CheckBox printf;

    protected System.Web.UI.HtmlControls.HtmlControl divisor1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden show_group_cost;

  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      try {       
        this.wmxOnInitContext(this);
      }
      catch (Exception ex) {
        // Init failures are reported through the database service, together with submit_button.
        this.wsdb.wmxResponseSecurityInfo(false, ex.Message, submit_button);
      }
    }
  #endregion

    public WSClassLibrary.ReportSecurityInfo wmxOnInitContext(GroupCostPage ths) {
      WSClassLibrary.ReportSecurityInfo si = wsdb.wmxGetReportInfoAuth(ths.Page.Header.NamingContainer.ToString());
      if (si.b_allowed == false) {
        ths.wmxShowInfoAuth();
        return si;
      }
      if (!ths.Page.IsPostBack) {
        ths.BindDataControls();
      }

      return si;
    }

    public void wmxShowInfoAuth() {
      string error_info = "<font color=red><i><b>Usuario no autorizado o sin nivel de permiso"
                        + "<br/>suficiente para realizar esta operación<br/></b></i></font>";
      HtmlTable1.Visible = false;
      this.divisor1.Visible = false;
      HtmlTable2.Visible = true;
      error_session_info.Text = error_info;
    }

    private void BindDataControls() {
      // cargar los valores iniciales de la página
      WSClassLibrary.wsGroupsWebService ws = new WSClassLibrary.wsGroupsWebService();
      bool with_null = false;
      // The hidden field may not exist on the page, so null is checked first. Any value other than
      // exactly "all" (case-sensitive) selects opened groups only.
      if (this.show_group_cost != null)
        if (this.show_group_cost.Value.Equals("all"))
          with_null = true;
      if (with_null) {
        group_id.DataSource = ws.wmGetGroupsDataSource();
      }
      else {
        group_id.DataSource = ws.wmxGetOpenedGroupsDataSource();
      }
      // No blank entry is added, so the first group in the list is selected by default.
      group_id.DataBind();
    }

    public void submit_doReport(object sender, System.EventArgs e) {
      // func is "group_cost", the begin time is empty, and submit is "run_report". group_id is the
      // list's selected value.
      WebServiceQueryString qs = new WebServiceQueryString();
      qs.func = this.funcValue;
      qs.cost_begin_datetime = "";
      qs.group_id = this.group_id.Text;
      qs.submit = "run_report";
      wsDatabaseWebService ws = new wsDatabaseWebService();
      string redirect_url = ws.wmxGetRedirectURL(qs);
      // When the print box is unchecked, the browser goes straight to the report. When it is
      // checked, the page stays and a print script is added to the response.
      if (this.printf.Checked == false) {
        Response.Redirect(redirect_url);
      }
      else {  // printing
        string script = ws.wmxGetPrintingScript(redirect_url);
        this._submit_printing(script);
      }
    }

    /// <summary>
    /// The script is registered at most once per page type under the key "PrintingPopUp", so a
    /// second call in the same request adds nothing.
    /// </summary>
    protected void _submit_printing(string printingScript) {
      System.Type cstype = this.GetType();
      if (!ClientScript.IsClientScriptBlockRegistered(cstype, "PrintingPopUp")) {
        ClientScript.RegisterClientScriptBlock(cstype, "PrintingPopUp", printingScript);
      }
    }
  }

}
