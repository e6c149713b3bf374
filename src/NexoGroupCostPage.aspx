<%@ Page Language="C#" Inherits="NexoWebInterop.GroupCostPage" %>
<html>
<head runat="server"><title>Coste de llamadas del grupo</title></head>
<body>
<form runat="server">
<input type="hidden" id="show_group_cost" runat="server" value="" />
<div id="divisor1" runat="server">
<table id="HtmlTable1" runat="server">
  <tr><td>Grupo</td><td><asp:DropDownList id="group_id" runat="server" DataTextField="group_name" DataValueField="group_id" /></td></tr>
  <tr><td><asp:CheckBox id="printf" runat="server" Text="Imprimir" /></td>
    <td><asp:Button id="submit_button" runat="server" Text="Ver informe" OnClick="submit_doReport" /></td></tr>
</table>
</div>
<table id="HtmlTable2" runat="server" visible="false"><tr><td><asp:Label id="error_session_info" runat="server" /></td></tr></table>
</form>
</body>
</html>
