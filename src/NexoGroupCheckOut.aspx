<%@ Page Language="C#" Inherits="NexoWebInterop.GroupCheckOut" %>
<html>
<head><title>Salida del grupo</title></head>
<body>
<form runat="server">
<table>
  <tr><td>Grupo</td><td><asp:TextBox id="group_id" runat="server" /></td></tr>
  <tr><td>Nombre</td><td><asp:TextBox id="group_name" runat="server" /></td></tr>
  <tr><td>Entrada</td><td><asp:TextBox id="check_in" runat="server" /></td></tr>
  <tr><td>Salida</td><td><asp:TextBox id="check_out" runat="server" /></td></tr>
  <tr><td>Periodo</td><td><asp:TextBox id="period_name" runat="server" /></td></tr>
  <tr><td><asp:TextBox id="cost_begin_datetime" runat="server" Visible="false" /></td>
    <td><asp:Button id="CheckOut" runat="server" Text="Guardar" OnClick="submit_doCheckOut" /></td></tr>
</table>
</form>
</body>
</html>
