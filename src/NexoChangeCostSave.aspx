<%@ Page Language="C#" Inherits="NexoWebInterop.CheckInSave" %>
<html>
<head><title>Entrada guardada</title></head>
<body>
<form runat="server">
<table>
  <tr><td>Grupo</td><td><asp:TextBox id="group_name" runat="server" /></td></tr>
  <tr><td>Nueva entrada</td><td><asp:TextBox id="new_cost_begin_datetime" runat="server" /></td></tr>
  <tr><td>Estado</td><td><asp:Label id="operation_status" runat="server" /></td></tr>
  <tr><td><asp:Button id="submit_button" runat="server" Text="Volver" OnClick="submit_doNext" /></td></tr>
</table>
</form>
</body>
</html>
