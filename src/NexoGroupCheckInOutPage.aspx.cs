/*
 * The page lets an authorized user choose a group and then start check-in or check-out for it.
 * During OnInit the database service looks up authorization keyed by the page header's naming
 * container. A denied user sees an error panel in place of the form. Allowed users on a first
 * request get a group list with a blank first entry. Choosing a group fills the name, current
 * check-in time and period name from the call-costs service. The two buttons redirect to
 * cdxrep61.aspx or cdxrep62.aspx and carry func, cost_begin_datetime, group_id and submit in the
 * query string.
 */
namespace NexoWebInterop {
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class GroupCheckInOutPage : System.Web.UI.Page {

    /// <summary>
    /// This service is created with the page. It serves both the authorization lookup and the
    /// reporting of failures during init.
    /// </summary>
    public WSClassLibrary.wsDatabaseWebService wsdb = new WSClassLibrary.wsDatabaseWebService();
    protected string funcValue = "do_checkout_form";

    protected HtmlTable HtmlTable1;
    protected HtmlTable HtmlTable2;

    protected System.Web.UI.WebControls.Label error_session_info;

    protected System.Web.UI.WebControls.DropDownList group_id;
    protected System.Web.UI.WebControls.DropDownList date_opt;
    protected System.Web.UI.WebControls.RadioButton date_params;

    protected System.Web.UI.WebControls.TextBox group_name;
    protected System.Web.UI.WebControls.TextBox check_in;
    protected System.Web.UI.WebControls.TextBox period_name;

    protected System.Web.UI.WebControls.Button submit_button;
    protected System.Web.UI.WebControls.Button CheckIn;
    protected System.Web.UI.WebControls.Button CheckOut;

    protected System.Web.UI.WebControls.CheckBox printf;


  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      try {       
        // Any exception from the authorization lookup or from binding the group list lands in the
        // catch below.
        this.wmxOnInitContext(this);
      }
      catch (Exception ex) {
        // On failure the check-out button is disabled, and the message goes to the database
        // service together with the CheckIn button.
        this.CheckOut.Enabled = false;
        this.wsdb.wmxResponseSecurityInfo(false, ex.Message, CheckIn);
      }
    }
  #endregion

    /// <summary>
    /// Returns the authorization result whether or not binding ran. The lookup key is the string
    /// form of the header's naming container.
    /// </summary>
    public WSClassLibrary.ReportSecurityInfo wmxOnInitContext(GroupCheckInOutPage ths) {
      WSClassLibrary.ReportSecurityInfo si = wsdb.wmxGetReportInfoAuth(ths.Page.Header.NamingContainer.ToString());
      // A denied user gets the error view and the method returns before binding, so the group list
      // stays empty.
      if (si.b_allowed == false) {
        ths.wmxShowInfoAuth();
        return si;
      }
      // Binding only on the first request keeps a postback from resetting the list and losing the
      // user's selected group.
      if (!ths.Page.IsPostBack) {
        ths.BindDataControls();
      }

      return si;
    }

    /// <summary>
    /// Hides the form table, shows the second table and writes an HTML-formatted not-authorized
    /// message into the error label.
    /// </summary>
    public void wmxShowInfoAuth() {
      string error_info = "<font color=red><i><b>Usuario no autorizado o sin nivel de permiso"
                        + "<br/>suficiente para realizar esta operación<br/></b></i></font>";
      HtmlTable1.Visible = false;
      HtmlTable2.Visible = true;
      error_session_info.Text = error_info;
    }

    private void BindDataControls() {
      // cargar los valores iniciales de la página
      WSClassLibrary.wsGroupsWebService ws = new WSClassLibrary.wsGroupsWebService();
      DataSet ds = ws.wmGetGroups();
      // The empty row inserted at index 0, selected below, gives the list a blank first entry. The
      // user must therefore make a real choice, which raises the change handler.
      ds.Tables[0].Rows.InsertAt(ds.Tables[0].NewRow(), 0);

      group_id.DataSource = ds.Tables[0];
      group_id.DataBind();
      group_id.SelectedIndex = 0;
    }

    public void submit_doCheckOut(object sender, System.EventArgs e) {
      // build redirection URL
      string func = "?func=" + funcValue;
      // Check-out sends the begin time empty, while check-in fills it from the form.
      string cost_begin_datetime = "&cost_begin_datetime=";
      // DropDownList.Text is the selected item's value, which here is the group id.
      string group_id = "&group_id=" + this.group_id.Text;
      string submit_do = "&submit=" + this.CheckOut.Text;
      string redirection_url = "cdxrep62.aspx" + func + cost_begin_datetime + group_id + submit_do;
      Response.Redirect(redirection_url);
    }

    public void submit_doCheckIn(object sender, System.EventArgs e) {
      // build redirection URL
      this.funcValue = "change_checkin";
      string func = "?func=" + funcValue;
      string cost_begin_datetime = "";
      DateTime dt;
      // If the box is empty or cannot be parsed, the parameter stays empty. A parsed value is
      // written as yyyy-MM-dd HH:mm:ss. Format "u" adds a trailing Z without converting the time
      // zone, and TrimEnd removes it.
      if (DateTime.TryParse(this.check_in.Text, out dt)) {
        cost_begin_datetime = dt.ToString("u").TrimEnd('Z');
      }
      cost_begin_datetime = "&cost_begin_datetime=" + cost_begin_datetime;
      string group_id = "&group_id=" + this.group_id.Text;
      string submit_do = "&submit=" + this.CheckIn.Text;
      // Parameters are appended in this order: func, cost_begin_datetime, group_id, submit.
      string redirection_url = "cdxrep61.aspx" + func + cost_begin_datetime + group_id + submit_do;
      Response.Redirect(redirection_url);
    }

    /// <summary>
    /// An empty id returns a new, empty result without calling any service. A null id would throw
    /// on Equals. Otherwise the method takes two steps. It finds the group's cost period with an
    /// empty begin time, then asks for check-in and check-out times between that period's begin and
    /// end.
    /// </summary>
    public WebServiceGroupCheckInOut wmGetGroupCostCheckInfo(string group_id) {
      WebServiceGroupCheckInOut qs_group_info = new WebServiceGroupCheckInOut();
      if (group_id.Equals("")) {
        return qs_group_info;
      }
      wsCallCostsWebService ws = new wsCallCostsWebService();
      ws.wmInit();
      WebServiceQueryString qs = new WebServiceQueryString();
      qs.group_id = group_id;
      qs.cost_begin_datetime = "";
      // The period lookup is given an empty begin time. Its begin and end bound the check-in/out
      // query below.
      WebServiceGroupCostPeriod period = ws.wmGetCostBeginEndDateTime(qs.group_id, qs.cost_begin_datetime);
      string database_begin_datetime = period.begin_datetime;
      string database_end_datetime = period.end_datetime;

      // get check in/out info
      qs_group_info = ws.wmGetGroupCostCheckInOutDateTime(database_begin_datetime, database_end_datetime);
      // The period name comes from the period lookup, not from the check-in/out query, and
      // replaces whatever that result held.
      qs_group_info.check_period_name = period.period_name;
      return qs_group_info;
    }

    public void group_id_SelectIndexChanged(object sender, System.EventArgs e) {
      // The text box shows the item's display text, while the lookup below uses the item's value
      // as the group id.
      this.group_name.Text = this.group_id.SelectedItem.Text;
      WebServiceGroupCheckInOut result = wmGetGroupCostCheckInfo(this.group_id.SelectedItem.Value);
      this.check_in.Text = result.check_in_datetime;
      this.period_name.Text = result.check_period_name;
    }

  }

}
