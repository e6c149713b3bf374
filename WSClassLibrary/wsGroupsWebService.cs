/*
 * Looks up call groups in nexo_groups: one group's name by id, all groups ordered by name (as a
 * table or wrapped in a DataSet), and only the groups that have an open period, meaning a cost row
 * with no end.
 */
namespace WSClassLibrary {
  using System.Data;

  public class wsGroupsWebService : wsDatabaseWebService {

    public string wm_get_group_name(string group_id) {
      return this.wmGetString("SELECT group_name FROM nexo_groups WHERE group_id=@p0", group_id);
    }

    public DataSet wmGetGroups() {
      DataSet ds = new DataSet();
      ds.Tables.Add(this.wmGetGroupsDataSource());
      return ds;
    }

    public DataTable wmGetGroupsDataSource() {
      return this.wmGetDataTable("SELECT group_id, group_name FROM nexo_groups ORDER BY group_name");
    }

    public DataTable wmxGetOpenedGroupsDataSource() {
      return this.wmGetDataTable("SELECT group_id, group_name FROM nexo_groups n WHERE EXISTS (SELECT 1 FROM nexo_group_costs g"
        + " WHERE g.group_id=n.group_id AND g.cost_end_datetime IS NULL) ORDER BY group_name");
    }

  }
}
