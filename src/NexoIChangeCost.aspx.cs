/*
 * The page edits the check-in, the start of a new cost period, for the group in the query string
 * and sends the change on to cdxrep63.aspx. On a first request it shows the group id and name and
 * loads the current check-in and check-out times. It also proposes a new begin time: the check-in
 * time if present, otherwise the check-out time. The CheckIn handler normalizes both begin times
 * to a sortable format. It recomputes none_flag from the posted check-in box and redirects with
 * URL-encoded values.
 */
namespace NexoWebInterop {
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class GroupCheckInPage : System.Web.UI.Page {

    /// <summary>
    /// Assigned only on a first request, before BindDataControls runs. Both catch blocks rely on
    /// it, so reaching them on a postback would find it null.
    /// </summary>
    public WSClassLibrary.wsCorebaseWebService wsc;
    protected string funcValue  = "change_checkin_save";
    /// <summary>
    /// Holds "0" when a check-in time exists and "1" when the check-out time was used instead. Its
    /// value does not survive to the postback.
    /// </summary>
    protected string none_flagValue = "";

    // de la página
    protected System.Web.UI.WebControls.Label error_session_info;

    protected System.Web.UI.WebControls.DropDownList date_opt;
    protected System.Web.UI.WebControls.RadioButton date_params;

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

    protected System.Web.UI.WebControls.CheckBox printf;

  #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      base.OnInit(e);
      if (!IsPostBack) {
// get the query string values.
        wsc = new WSClassLibrary.wsCorebaseWebService();
        WebServiceQueryString qs = wsc.wmGetValuesFromQueryString(this.Page.Request);
// solo los parámetros que nos interesan
        this.BindDataControls(qs);
      }
    }
  #endregion

    private void BindDataControls(WebServiceQueryString qs) {
      try {
        this.group_id.Text = qs.group_id;
        wsGroupsWebService ws_group = new wsGroupsWebService();
        this.group_name.Text = ws_group.wm_get_group_name(qs.group_id);
        this.group_id_SelectIndexChanged(qs.group_id);
      }
      catch (Exception ex) {
        // Errors from the name lookup or from the check-info load are written to the response by
        // the core service.
        wsc.wmShowBaseException(this.Page.Response, ex);
      }
    }

    public void submit_doCheckIn(object sender, System.EventArgs e) {
      // build redirection URL
      string func = "?func=" + funcValue;
      
      // The current begin time comes from the check-in box and is normalized into
      // cost_begin_datetime. The box itself keeps the original text.
      cost_begin_datetime.Text = check_in.Text;
      DateTime dt;
      // Parsed text becomes yyyy-MM-dd HH:mm:ss once the trailing Z of format "u" is trimmed.
      // Unparsable text is sent unchanged.
      if (DateTime.TryParse(this.cost_begin_datetime.Text, out dt)) {
        cost_begin_datetime.Text = dt.ToString("u").TrimEnd('Z');
      }
      string c_b_datetime = "&cost_begin_datetime=" + HttpUtility.UrlEncode(cost_begin_datetime.Text);
      string group_id = "&group_id=" + HttpUtility.UrlEncode(this.group_id.Text);

      // The user-edited new begin time is normalized the same way before encoding.
      if (DateTime.TryParse(this.new_cost_begin_datetime.Text, out dt)) {
        this.new_cost_begin_datetime.Text = dt.ToString("u").TrimEnd('Z');
      }

      string new_cost_begin_datetime = "&new_cost_begin_datetime=" + HttpUtility.UrlEncode(this.new_cost_begin_datetime.Text);

      // en el postback el indicador se toma de la entrada enviada con el formulario
      this.none_flagValue = this.check_in.Text.Equals("") ? "1" : "0";
      // A blank check-in box yields &none_flag=1. Any non-empty text, valid date or not, yields
      // &none_flag=0.
      string none_flag = "&none_flag=" + this.none_flagValue;

      string submit_do = "&submit=" + this.CheckIn.Text;

      // Parameter order: func, group_id, cost_begin_datetime, none_flag, new_cost_begin_datetime,
      // submit.
      string redirection_url = "cdxrep63.aspx" + func + group_id + c_b_datetime + none_flag + new_cost_begin_datetime + submit_do;
      Response.Redirect(redirection_url);
    }

    public void group_id_SelectIndexChanged(string group_id) {
      try {
        wsGroupsWebService ws_group = new wsGroupsWebService();
        this.group_name.Text = ws_group.wm_get_group_name(group_id);
        wsCallCostsWebService ws_call = new wsCallCostsWebService();
        
        // This is the call-costs service's own wmGetGroupCostCheckInfo, which takes just the group
        // id.
        WebServiceGroupCheckInOut qs_group_info = ws_call.wmGetGroupCostCheckInfo(group_id);
        this.check_in.Text = qs_group_info.check_in_datetime;
        this.check_out.Text = qs_group_info.check_out_datetime;

        none_flagValue = "0";
        // With a check-in time, that time is proposed as the new begin. Without one, the check-out
        // time is proposed and the flag becomes "1". A null check_in_datetime would throw here and
        // be reported by the catch.
        if (!qs_group_info.check_in_datetime.Equals("")) {
          this.new_cost_begin_datetime.Text = qs_group_info.check_in_datetime;
        }
        else
        {
          this.new_cost_begin_datetime.Text = qs_group_info.check_out_datetime;
          none_flagValue = "1";
        }
      }
      catch (Exception ex) {
        wsc.wmShowBaseException(this.Page.Response, ex);
      }
    }

  }

}
