<%@ Page Language="C#" Inherits="NexoWebInterop.GroupCheckInOutPage" %>
<html>
<head runat="server"><title>Entrada y salida de grupos</title></head>
<body>
<form runat="server">
<table id="HtmlTable1" runat="server">
  <tr><td>Grupo</td><td><asp:DropDownList id="group_id" runat="server" AutoPostBack="true"
    DataTextField="group_name" DataValueField="group_id" OnSelectedIndexChanged="group_id_SelectIndexChanged" /></td></tr>
  <tr><td>Nombre</td><td><asp:TextBox id="group_name" runat="server" /></td></tr>
  <tr><td>Entrada</td><td><asp:TextBox id="check_in" runat="server" /></td></tr>
  <tr><td>Periodo</td><td><asp:TextBox id="period_name" runat="server" /></td></tr>
  <tr><td><asp:Button id="CheckIn" runat="server" Text="Entrada" OnClick="submit_doCheckIn" /></td>
    <td><asp:Button id="CheckOut" runat="server" Text="Salida" OnClick="submit_doCheckOut" /></td></tr>
</table>
<table id="HtmlTable2" runat="server" visible="false"><tr><td><asp:Label id="error_session_info" runat="server" /></td></tr></table>
</form>
</body>
</html>
