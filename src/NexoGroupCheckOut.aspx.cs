/*
 * The check-out form is filled for the group named in the query string and sent on to
 * cdxrep64.aspx. On a first request, the page fills the group name, check-in, check-out and period
 * name from the groups and call-costs services. If the group has no check-in time, the page shows
 * the group's earliest cost begin time in its place. The CheckOut handler normalizes the check-in
 * and check-out texts to a sortable date format. It then redirects with URL-encoded group, begin,
 * period name and end values.
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class GroupCheckOut : System.Web.UI.Page {

    /// <summary>
    /// This is assigned only in OnInit on a first request, before BindDataControls. The error
    /// handler in group_id_SelectIndexChanged depends on that order. On postbacks the field stays
    /// null.
    /// </summary>
    public WSClassLibrary.wsCorebaseWebService wsc;

    protected string funcValue  = "do_checkout";
    /// <summary>
    /// Holds "0" when the service reported a check-in time and "1" when the earliest begin time was
    /// substituted. It is reset on each request.
    /// </summary>
    protected string none_flagValue = "";

    protected System.Web.UI.WebControls.TextBox group_id;
    protected System.Web.UI.WebControls.TextBox group_name;
    protected System.Web.UI.WebControls.TextBox check_in;
    protected System.Web.UI.WebControls.TextBox check_out;
    protected System.Web.UI.WebControls.TextBox period_name;
    protected System.Web.UI.WebControls.TextBox cost_begin_datetime;
    protected System.Web.UI.WebControls.TextBox new_cost_begin_datetime;

    protected System.Web.UI.WebControls.Button submit_button;
    protected System.Web.UI.WebControls.Button CheckIn;
    protected System.Web.UI.WebControls.Button CheckOut;

  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      if (!IsPostBack) {
// get the query string values.
        this.wsc = new wsCorebaseWebService();
        WebServiceQueryString qs = this.wsc.wmGetValuesFromQueryString(this.Page.Request);
// solo los parámetros que nos interesan
        this.BindDataControls(qs);
      }
    }
  #endregion

    private void BindDataControls(WebServiceQueryString qs) {
      this.group_id.Text = qs.group_id;
      // The group id comes straight from the query string, so the lookup runs once here rather
      // than from a list selection.
      this.group_id_SelectIndexChanged(qs.group_id);
    }

    public void submit_doCheckOut(object sender, System.EventArgs e) {
      // build redirection URL
      string func = "?func=" + funcValue;
      // The begin time is taken from the check-in box and normalized into cost_begin_datetime. The
      // check-in box itself keeps the original text.
      this.cost_begin_datetime.Text = check_in.Text;
      DateTime dt;
      // Text that parses becomes yyyy-MM-dd HH:mm:ss, with the Z from format "u" trimmed.
      // Unparsable text is sent as typed, URL-encoded.
      if (DateTime.TryParse(this.cost_begin_datetime.Text, out dt)) {
        this.cost_begin_datetime.Text = dt.ToString("u").TrimEnd('Z');
      }
      string c_b_datetime = "&cost_begin_datetime=" + HttpUtility.UrlEncode(this.cost_begin_datetime.Text);
      string group_id = "&group_id=" + HttpUtility.UrlEncode(this.group_id.Text);

      // The same dt variable is reused for the check-out time, and the same format rule applies.
      if (DateTime.TryParse(this.check_out.Text, out dt)) {
        this.check_out.Text = dt.ToString("u").TrimEnd('Z');
      }
      string cost_end_datetime = "&cost_end_datetime=" + HttpUtility.UrlEncode(this.check_out.Text);
      string cost_period_name = "&cost_period_name=" + HttpUtility.UrlEncode(this.period_name.Text);

      // The submit value is the CheckOut button's caption.
      string submit_do = "&submit=" + this.CheckOut.Text;

      // Parameter order: func, group_id, cost_begin_datetime, cost_period_name, cost_end_datetime,
      // submit.
      string redirection_url = "cdxrep64.aspx" + func + group_id + c_b_datetime + cost_period_name + cost_end_datetime + submit_do;
      Response.Redirect(redirection_url);
    }

    private void group_id_SelectIndexChanged(string group_id) {
      try {
        wsGroupsWebService ws_group = new wsGroupsWebService();
        this.group_name.Text = ws_group.wm_get_group_name(group_id);

        wsCallCostsWebService ws_call = new wsCallCostsWebService();
        
        // A single call supplies check-in, check-out and period name for the group.
        WebServiceGroupCheckInOut qs_group_info = ws_call.wmGetGroupCostCheckOutInfo(group_id);
        this.check_in.Text = qs_group_info.check_in_datetime;
        this.check_out.Text = qs_group_info.check_out_datetime;
        this.period_name.Text = qs_group_info.check_period_name;

        none_flagValue = "0";
        // check_in_datetime must be non-null, or Equals throws and the catch below reports it. An
        // empty value is replaced by the group's minimum cost begin time.
        if (qs_group_info.check_in_datetime.Equals("")) {
          this.check_in.Text = ws_call.wmGetGroupCostMinBeginDateTime(group_id);
          none_flagValue = "1";
        }
      }
      catch (Exception ex) {
        // The exception is written to this page's response through the core service created in
        // OnInit.
        wsc.wmShowBaseException(this.Page.Response, ex);
      }
    }

  }

}
