/*
 * The page shows the group cost report for the parameters in its query string. OnInit runs on
 * every request, postbacks included. It parses the query string and keeps it in qss. It hides the
 * print button when submit is "print_report". It binds the grid from the call-costs service, which
 * also fills the group, check and total labels. The print button uses the stored query string to
 * get a printing URL and script from the database service. It registers that script once under
 * "PrintingPopUp".
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class GroupCostResultPage : System.Web.UI.Page {
    /// <summary>
    /// Set in OnInit on every request. Button1_Click runs later in the page lifecycle, so it finds
    /// the value already parsed.
    /// </summary>
    private WebServiceQueryString qss;

    protected string funcValue = "group_cost_report";

    protected System.Web.UI.WebControls.DataGrid dgrd1;
    protected System.Web.UI.WebControls.Label    label_group_info;
    protected System.Web.UI.WebControls.Label    label_check_info;
    protected System.Web.UI.WebControls.Label    label_total_info;

    protected System.Web.UI.WebControls.Label error_session_info;

    protected System.Web.UI.WebControls.Button print_button;

    override protected void OnInit(System.EventArgs e) {
      base.OnInit(e);
      wsCorebaseWebService wsc_corebase = new WSClassLibrary.wsCorebaseWebService();
      try {
        WebServiceQueryString qs = wsc_corebase.wmGetValuesFromQueryString(this.Page.Request);
        this.qss = qs;
        // A null submit throws here and is reported by the catch. Any value other than exactly
        // "print_report" keeps the button visible.
        if (qs.submit.Equals("print_report")) {
          this.print_button.Visible = false;
        }
        else {
          this.print_button.Visible = true;
        }
        wsCallCostsWebService ws_Call = new WSClassLibrary.wsCallCostsWebService();
        // Besides returning the grid data, the service writes into the three labels passed to it.
        this.dgrd1.DataSource = ws_Call.wmxGetGroupCostDataSource(qs, this.label_group_info, this.label_check_info, this.label_total_info);
        this.dgrd1.DataBind();
      }
      catch (Exception ex) {
        wsc_corebase.wmShowBaseException(this.Page.Response, ex);
      }
    }

    public void Button1_Click(Object sender, EventArgs e) {
      WSClassLibrary.wsDatabaseWebService ws = new WSClassLibrary.wsDatabaseWebService();
      // The printing URL is built from the query string parsed in OnInit during this same
      // postback.
      string redirection_url = ws.wmxGetPrintingURL(this.qss);
      string script = ws.wmxGetPrintingScript(redirection_url);
      this._submit_printing(script);
    }

    protected void _submit_printing(string printingScript) {
      System.Type cstype = this.GetType();
      // Repeated clicks within one request register the script only once for this page type and
      // key.
      if (!ClientScript.IsClientScriptBlockRegistered(cstype, "PrintingPopUp")) {
        ClientScript.RegisterClientScriptBlock(cstype, "PrintingPopUp", printingScript);
      }
    }
  }
}
