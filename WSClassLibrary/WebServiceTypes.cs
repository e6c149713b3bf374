/*
 * Plain data holders passed between the pages and the service classes: query-string values, a
 * group's check-in and check-out display values, one cost period and a report permission flag.
 * Every string field starts as "" rather than null.
 */
namespace WSClassLibrary {

  public class WebServiceQueryString {
    public string func = "";
    public string group_id = "";
    public string cost_begin_datetime = "";
    public string new_cost_begin_datetime = "";
    public string cost_end_datetime = "";
    public string cost_period_name = "";
    public string submit = "";
  }

  public class WebServiceGroupCheckInOut {
    public string check_in_datetime = "";
    public string check_out_datetime = "";
    public string check_period_name = "";
  }

  public class WebServiceGroupCostPeriod {
    public string begin_datetime = "";
    public string end_datetime = "";
    public string period_name = "";
  }

  public class ReportSecurityInfo {
    public bool b_allowed;
  }

}
