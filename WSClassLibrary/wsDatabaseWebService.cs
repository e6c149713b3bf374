/*
 * Base class for the database-backed services: it holds the "nexo" connection string, read at
 * construction, and runs SQL with positional parameters. Each call opens its own connection inside
 * a using block, so no connection is shared between calls. It also checks the signed-in user's
 * report level, and builds the result-page and printing URLs and the printing script that the
 * pages use.
 */
namespace WSClassLibrary {
  using System;
  using System.Configuration;
  using System.Data;
  using System.Web;
  using System.Web.UI.WebControls;

  using MySqlConnector;

  public class wsDatabaseWebService {

    protected string connection_string;

    public wsDatabaseWebService() {
      this.wmInit();
    }

    public void wmInit() {
      this.connection_string = ConfigurationManager.ConnectionStrings["nexo"].ConnectionString;
    }

    // consultas con los valores como parámetros @p0, @p1...
    private MySqlCommand wmGetCommand(MySqlConnection cn, string sql, object[] values) {
      // Values bind by position: values[0] becomes @p0 and values[1] becomes @p1, so the order of
      // the arguments must match the placeholders.
      MySqlCommand cmd = new MySqlCommand(sql, cn);
      for (int i = 0; i < values.Length; i++) {
        cmd.Parameters.AddWithValue("@p" + i, values[i]);
      }
      return cmd;
    }

    protected DataTable wmGetDataTable(string sql, params object[] values) {
      DataTable dt = new DataTable();
      using (MySqlConnection cn = new MySqlConnection(this.connection_string)) {
        // The adapter opens and closes the connection itself during Fill, so no explicit Open is
        // needed here.
        new MySqlDataAdapter(this.wmGetCommand(cn, sql, values)).Fill(dt);
      }
      return dt;
    }

    // primera columna de la primera fila, "" si no hay
    protected string wmGetString(string sql, params object[] values) {
      DataTable dt = this.wmGetDataTable(sql, values);
      return dt.Rows.Count == 0 ? "" : Convert.ToString(dt.Rows[0][0]);
    }

    protected int wmExecute(string sql, params object[] values) {
      using (MySqlConnection cn = new MySqlConnection(this.connection_string)) {
        cn.Open();
        // Returns the affected row count, which callers use to tell whether any row matched.
        return this.wmGetCommand(cn, sql, values).ExecuteNonQuery();
      }
    }

    public ReportSecurityInfo wmxGetReportInfoAuth(string report_name) {
      ReportSecurityInfo si = new ReportSecurityInfo();
      // A report with no row in nexo_reports needs level 0. The count is 0 when the user is
      // missing or below the level, for example a user at level 1 against a report at level 2.
      si.b_allowed = this.wmGetString("SELECT COUNT(*) FROM nexo_users WHERE user_name=@p0 AND user_level >= "
        + "IFNULL((SELECT report_level FROM nexo_reports WHERE report_name=@p1), 0)",
        HttpContext.Current.User.Identity.Name, report_name) != "0";
      return si;
    }

    public void wmxResponseSecurityInfo(bool allowed, string info, WebControl control) {
      control.Enabled = allowed;
      HttpContext.Current.Response.Write(HttpUtility.HtmlEncode(info));
    }

    public string wmxGetRedirectURL(WebServiceQueryString qs) {
      return this.wmxGetResultURL(qs, qs.submit);
    }

    public string wmxGetPrintingURL(WebServiceQueryString qs) {
      return this.wmxGetResultURL(qs, "print_report");
    }

    private string wmxGetResultURL(WebServiceQueryString qs, string submit) {
      return "NexoResultPage.aspx?func=" + HttpUtility.UrlEncode(qs.func)
        + "&group_id=" + HttpUtility.UrlEncode(qs.group_id)
        + "&cost_begin_datetime=" + HttpUtility.UrlEncode(qs.cost_begin_datetime)
        + "&submit=" + HttpUtility.UrlEncode(submit);
    }

    public string wmxGetPrintingScript(string url) {
      return "<script type=\"text/javascript\">var w = window.open('" + url + "', 'PrintingPopUp');"
        + " w.onload = function() { w.print(); };</script>";
    }

  }
}
