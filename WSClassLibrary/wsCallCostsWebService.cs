/*
 * Reads and writes the cost periods of call groups in nexo_group_costs, and reports the calls that
 * fall inside them. A period is open while its cost_end_datetime is NULL. Saving a check-in
 * updates the open row or inserts one, and check-out closes the open row. The report first
 * resolves a period and then joins nexo_calls to it through calls_in_period. All SQL runs through
 * the inherited parameterized helpers of wsDatabaseWebService.
 */
namespace WSClassLibrary {
  using System;
  using System.Data;
  using System.Web.UI.WebControls;

  public class wsCallCostsWebService : wsDatabaseWebService {

    // llamadas c dentro del periodo g
    private const string calls_in_period = "c.group_id=g.group_id AND c.call_datetime >= g.cost_begin_datetime"
      + " AND (g.cost_end_datetime IS NULL OR c.call_datetime <= g.cost_end_datetime)";

    public WebServiceGroupCostPeriod wmGetCostBeginEndDateTime(string group_id, string cost_begin_datetime) {
      WebServiceGroupCostPeriod period = new WebServiceGroupCostPeriod();
      DataTable dt = this.wmGetDataTable("SELECT CAST(cost_begin_datetime AS CHAR), CAST(cost_end_datetime AS CHAR), cost_period_name"
        + " FROM nexo_group_costs WHERE group_id=@p0 AND "
        + (cost_begin_datetime.Equals("") ? "cost_end_datetime IS NULL" : "cost_begin_datetime=@p1"), group_id, cost_begin_datetime);
      if (dt.Rows.Count > 0) {
        period.begin_datetime = Convert.ToString(dt.Rows[0][0]);
        period.end_datetime = Convert.ToString(dt.Rows[0][1]);
        period.period_name = Convert.ToString(dt.Rows[0][2]);
      }
      return period;
    }

    public WebServiceGroupCheckInOut wmGetGroupCostCheckInOutDateTime(string begin_datetime, string end_datetime) {
      WebServiceGroupCheckInOut info = new WebServiceGroupCheckInOut();
      info.check_in_datetime = begin_datetime;
      info.check_out_datetime = end_datetime;
      return info;
    }

    public WebServiceGroupCheckInOut wmGetGroupCostCheckInfo(string group_id) {
      // Check-in is the open period's begin, and check-out is the latest end among the group's
      // periods, since MAX skips NULL ends; a group with only an open period gets "" as its
      // check-out.
      return this.wmGetGroupCostCheckInOutDateTime(this.wmGetCostBeginEndDateTime(group_id, "").begin_datetime,
        this.wmGetString("SELECT CAST(MAX(cost_end_datetime) AS CHAR) FROM nexo_group_costs WHERE group_id=@p0", group_id));
    }

    public WebServiceGroupCheckInOut wmGetGroupCostCheckOutInfo(string group_id) {
      WebServiceGroupCostPeriod period = this.wmGetCostBeginEndDateTime(group_id, "");
      // Check-out is proposed as the current local time, in the same text format that the queries
      // return.
      WebServiceGroupCheckInOut info = this.wmGetGroupCostCheckInOutDateTime(period.begin_datetime,
        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      info.check_period_name = period.period_name;
      return info;
    }

    public string wmGetGroupCostMinBeginDateTime(string group_id) {
      return this.wmGetString("SELECT CAST(MIN(call_datetime) AS CHAR) FROM nexo_calls WHERE group_id=@p0", group_id);
    }

    public string wm_change_checkin_save(WebServiceQueryString qs) {
      DateTime begin;
      if (!DateTime.TryParse(qs.new_cost_begin_datetime, out begin)) {
        return "No se ha guardado: la nueva entrada está vacía o no es una fecha válida.";
      }
      // An open period is moved to the new begin. When no row is updated the group has no open
      // period, so the next statement opens one with no end and an empty name.
      if (this.wmExecute("UPDATE nexo_group_costs SET cost_begin_datetime=@p1 WHERE group_id=@p0 AND cost_end_datetime IS NULL",
                         qs.group_id, begin) > 0) {
        return "Entrada cambiada.";
      }
      this.wmExecute("INSERT INTO nexo_group_costs (group_id, cost_begin_datetime, cost_period_name) VALUES (@p0, @p1, '')",
                     qs.group_id, begin);
      return "Entrada guardada: periodo abierto.";
    }

    public string wm_do_checkout(WebServiceQueryString qs) {
      DateTime end;
      if (!DateTime.TryParse(qs.cost_end_datetime, out end)) {
        return "No se ha guardado: la salida está vacía o no es una fecha válida.";
      }
      // Zero affected rows means there is no open period to close, so nothing is written.
      if (this.wmExecute("UPDATE nexo_group_costs SET cost_end_datetime=@p1, cost_period_name=@p2 WHERE group_id=@p0 AND cost_end_datetime IS NULL",
                         qs.group_id, end, qs.cost_period_name) == 0) {
        return "No se ha guardado: el grupo no tiene un periodo abierto.";
      }
      return "Salida guardada.";
    }

    public DataTable wmxGetGroupCostDataSource(WebServiceQueryString qs, Label group, Label check, Label total) {
      WebServiceGroupCostPeriod period = this.wmGetCostBeginEndDateTime(qs.group_id, qs.cost_begin_datetime);
      // Uses the resolved begin rather than qs.cost_begin_datetime, so an empty value in the query
      // string selects the open period; calls are counted from check-in to check-out inclusive.
      DataTable dt = this.wmGetDataTable("SELECT CAST(c.call_datetime AS CHAR) AS fecha, c.dialed_number AS numero, c.duration AS duracion,"
        + " c.cost AS coste FROM nexo_calls c JOIN nexo_group_costs g ON " + calls_in_period
        + " WHERE g.group_id=@p0 AND g.cost_begin_datetime=@p1 ORDER BY c.call_datetime", qs.group_id, period.begin_datetime);
      decimal cost = 0;
      foreach (DataRow row in dt.Rows) {
        // The unboxing cast needs every coste value to be a non-null decimal.
        cost += (decimal)row["coste"];
      }
      group.Text = "Grupo: " + new wsGroupsWebService().wm_get_group_name(qs.group_id);
      check.Text = "Entrada: " + period.begin_datetime + " - Salida: " + period.end_datetime + " - Periodo: " + period.period_name;
      total.Text = dt.Rows.Count + " llamadas, coste total: " + cost.ToString("0.00");
      return dt;
    }

    public DataTable wmGetGroupHistoryDataSource(Label label) {
      // The LEFT JOIN keeps periods that have no calls, and IFNULL turns their cost into 0; only
      // closed periods are listed, with the newest end first.
      DataTable dt = this.wmGetDataTable("SELECT n.group_name AS grupo, CAST(g.cost_begin_datetime AS CHAR) AS entrada,"
        + " CAST(g.cost_end_datetime AS CHAR) AS salida, g.cost_period_name AS periodo, IFNULL(SUM(c.cost), 0) AS coste"
        + " FROM nexo_group_costs g JOIN nexo_groups n ON n.group_id=g.group_id LEFT JOIN nexo_calls c ON " + calls_in_period
        + " WHERE g.cost_end_datetime IS NOT NULL GROUP BY g.group_id, g.cost_begin_datetime, n.group_name, g.cost_end_datetime,"
        + " g.cost_period_name ORDER BY g.cost_end_datetime DESC");
      label.Text = dt.Rows.Count + " periodos cerrados";
      return dt;
    }

  }
}
