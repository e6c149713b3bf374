<%@ Page Language="C#" Inherits="NexoWebInterop.GroupCheckInPage" %>
<html>
<head><title>Cambiar entrada del grupo</title></head>
<body>
<form runat="server">
<table>
  <tr><td>Grupo</td><td><asp:TextBox id="group_id" runat="server" /></td></tr>
  <tr><td>Nombre</td><td><asp:TextBox id="group_name" runat="server" /></td></tr>
  <tr><td>Entrada actual</td><td><asp:TextBox id="check_in" runat="server" /></td></tr>
  <tr><td>Última salida</td><td><asp:TextBox id="check_out" runat="server" /></td></tr>
  <tr><td>Nueva entrada</td><td><asp:TextBox id="new_cost_begin_datetime" runat="server" /></td></tr>
  <tr><td><asp:TextBox id="cost_begin_datetime" runat="server" Visible="false" /></td>
    <td><asp:Button id="CheckIn" runat="server" Text="Guardar" OnClick="submit_doCheckIn" /></td></tr>
</table>
</form>
</body>
</html>
