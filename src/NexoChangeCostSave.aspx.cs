/*
 * On a first, non-postback request, the page reads the query string through the core web service
 * and fills the form. It shows the group name and the requested new cost start. It then passes the
 * whole parsed query string to wm_change_checkin_save and displays the returned text as the
 * operation status. This call runs inside OnInit. Reloading the page with the same query string
 * therefore runs it again, but posting the form back does not. The button handler sends the
 * browser on to the report page cdxrep60.aspx.
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class CheckInSave : System.Web.UI.Page {

    protected System.Web.UI.WebControls.TextBox group_name;
    protected System.Web.UI.WebControls.TextBox check_in;
    protected System.Web.UI.WebControls.TextBox check_out;
    protected System.Web.UI.WebControls.TextBox cost_begin_datetime;
    protected System.Web.UI.WebControls.TextBox new_cost_begin_datetime;
    protected System.Web.UI.WebControls.Label operation_status;
    protected System.Web.UI.WebControls.Button submit_button;

    protected string funcValue  = "checkin_saved";

  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      // This guard keeps the service calls from repeating when the form posts back to itself, as
      // happens when submit_button is clicked.
      if (!IsPostBack) {
// get the query string values.
        WSClassLibrary.wsCorebaseWebService wsc = new WSClassLibrary.wsCorebaseWebService();
        WebServiceQueryString qs = wsc.wmGetValuesFromQueryString(this.Page.Request);
// solo los parámetros que nos interesan
        this.BindDataControls(qs);
      }
    }
  #endregion

    private void BindDataControls(WebServiceQueryString qs) {
      WSClassLibrary.wsGroupsWebService ws_group = new WSClassLibrary.wsGroupsWebService();
      // The group name comes from the groups service by id. group_id is not shown on this page.
      this.group_name.Text = ws_group.wm_get_group_name(qs.group_id);
      this.new_cost_begin_datetime.Text = qs.new_cost_begin_datetime;
      WSClassLibrary.wsCallCostsWebService ws_cost = new WSClassLibrary.wsCallCostsWebService();
      // The whole query string object goes to the service, not just the group id. The string it
      // returns is shown as is.
      this.operation_status.Text = ws_cost.wm_change_checkin_save(qs);
    }

    public void submit_doNext(object sender, System.EventArgs e) {
      // build redirection URL
      string func = "?func=" + funcValue;
      string group_id = "&group_id=" + group_name.Text;
      string submit_do = "&submit=" + submit_button.Text;
      string redirection_url = "cdxrep60.aspx";
      // Response.Redirect ends the current response by default, so nothing after this line runs.
      Response.Redirect(redirection_url);
    }
  }

}
