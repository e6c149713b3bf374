/*
 * End-to-end tests of the check-in and check-out pages, run against the site with the shared
 * sample data. Parallel runs are disabled because the tests write to the same database. The tests
 * pick a group on the form by posting __EVENTTARGET as a postback, follow the CheckIn and CheckOut
 * buttons to their pages, save or refuse changes, and confirm the result through the form again or
 * through the history page.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NexoWebInterop.Tests {
  using System.Threading.Tasks;
  using Xunit;

  // sample data: group 1 checked in since 2026-12-01 08:00:00, group 2 checked out, group 3 with no period
  public class CheckInOutTests {

    [Fact]
    public async Task wmCheckInOutFormShowsGroupAndLeadsToItsPages() {
      Browser b = new Browser();
      await b.wmGet("cdxrep60.aspx");
      Assert.Matches("<option selected=\"selected\" value=\"\"></option>\\s*<option value=\"1\">Congreso Medicina</option>", b.html);
      Assert.Contains("Equipo Ventas", b.html);
      // Posting with __EVENTTARGET set to group_id reloads the form for the chosen group without
      // pressing a button; a group with no period shows an empty check-in.
      await b.wmPost(null, "group_id", "3", "__EVENTTARGET", "group_id");
      Assert.Equal("Grupo Coral", b.wmField("group_name"));
      Assert.Equal("", b.wmField("check_in"));
      await b.wmPost(null, "group_id", "1", "__EVENTTARGET", "group_id");
      Assert.Equal("Congreso Medicina", b.wmField("group_name"));
      Assert.Equal("2026-12-01 08:00:00", b.wmField("check_in"));
      Assert.Equal("Congreso diciembre", b.wmField("period_name"));
      // The form HTML is kept and restored, so that each button is posted from the same selected
      // group.
      string form = b.html;
      await b.wmPost("CheckIn");
      Assert.Contains("/cdxrep61.aspx?", b.url);
      Assert.Equal("1", b.wmField("group_id"));
      b.html = form;
      // An unparsable check-in still leads to a page whose group_id field keeps the group.
      await b.wmPost("CheckIn", "check_in", "el lunes");
      Assert.Equal("1", b.wmField("group_id"));
      b.html = form;
      await b.wmPost("CheckOut");
      Assert.Contains("/cdxrep62.aspx?", b.url);
      Assert.Equal("1", b.wmField("group_id"));
    }

    [Fact]
    public async Task wmChangeCheckInOpensThenMovesThePeriod() {
      Browser b = new Browser();
      await b.wmGet("cdxrep61.aspx?group_id=2");
      Assert.Equal("Equipo Ventas", b.wmField("group_name"));
      Assert.Equal("", b.wmField("check_in"));
      Assert.Equal("2026-11-12 18:00:00", b.wmField("check_out"));
      Assert.Equal("2026-11-12 18:00:00", b.wmField("new_cost_begin_datetime"));
      // The group has no open period, so saving opens one and the result page gets none_flag=1; a
      // second save updates that period and gets none_flag=0.
      await b.wmPost("CheckIn", "new_cost_begin_datetime", "2026-12-05 10:00:00");
      Assert.Contains("/cdxrep63.aspx?", b.url);
      Assert.Contains("&none_flag=1&", b.url);
      Assert.Equal("2026-12-05 10:00:00", b.wmField("new_cost_begin_datetime"));
      Assert.Contains("periodo abierto", b.html);
      await b.wmGet("cdxrep61.aspx?group_id=2");
      Assert.Equal("2026-12-05 10:00:00", b.wmField("new_cost_begin_datetime"));
      await b.wmPost("CheckIn", "new_cost_begin_datetime", "2026-12-06 07:30:00");
      Assert.Contains("Entrada cambiada", b.html);
      Assert.Contains("&none_flag=0&", b.url);
      await b.wmPost("submit_button");
      await b.wmPost(null, "group_id", "2", "__EVENTTARGET", "group_id");
      Assert.Equal("2026-12-06 07:30:00", b.wmField("check_in"));
    }

    [Fact]
    public async Task wmCheckOutClosesTheOpenPeriod() {
      Browser b = new Browser();
      await b.wmGet("cdxrep63.aspx?group_id=3&new_cost_begin_datetime=2026-12-07+09:00:00");
      await b.wmPost("submit_button");
      await b.wmPost(null, "group_id", "3", "__EVENTTARGET", "group_id");
      await b.wmPost("CheckOut");
      Assert.Equal("Grupo Coral", b.wmField("group_name"));
      Assert.Equal("2026-12-07 09:00:00", b.wmField("check_in"));
      // Check-out is prefilled with the current time, so only its format is checked.
      Assert.Matches("^\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d$", b.wmField("check_out"));
      // Saving a check-out closes the period: the form then shows no check-in, and the history
      // lists the period with its name.
      await b.wmPost("CheckOut", "check_out", "2026-12-08 20:00:00", "period_name", "Concierto navidad #2");
      Assert.Contains("/cdxrep64.aspx?", b.url);
      Assert.Contains("Salida guardada", b.html);
      await b.wmPost("submit_button");
      await b.wmPost(null, "group_id", "3", "__EVENTTARGET", "group_id");
      Assert.Equal("", b.wmField("check_in"));
      await b.wmGet("NexoHistoryPage.aspx");
      Assert.Contains("<td>Grupo Coral</td><td>2026-12-07 09:00:00</td><td>2026-12-08 20:00:00</td><td>Concierto navidad #2</td>", b.html);
    }

    [Fact]
    public async Task wmSavesNothingWithoutDateOrOpenPeriod() {
      Browser b = new Browser();
      await b.wmGet("cdxrep61.aspx?group_id=1");
      // Each attempt must be refused: an empty check-in, an empty check-out, and a check-out for a
      // group without an open period.
      await b.wmPost("CheckIn", "new_cost_begin_datetime", "");
      Assert.Contains("No se ha guardado", b.html);
      await b.wmGet("cdxrep62.aspx?group_id=1");
      await b.wmPost("CheckOut", "check_out", "");
      Assert.Contains("No se ha guardado", b.html);
      await b.wmGet("cdxrep62.aspx?group_id=3");
      await b.wmPost("CheckOut", "period_name", "Sin periodo");
      Assert.Contains("el grupo no tiene un periodo abierto", b.html);
      // The open period and the history are then checked to be unchanged.
      await b.wmGet("cdxrep60.aspx");
      await b.wmPost(null, "group_id", "1", "__EVENTTARGET", "group_id");
      Assert.Equal("2026-12-01 08:00:00", b.wmField("check_in"));
      await b.wmGet("NexoHistoryPage.aspx");
      Assert.DoesNotContain("Sin periodo", b.html);
    }

  }
}
