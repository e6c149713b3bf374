<%@ Page Language="C#" Inherits="NexoWebInterop.CheckoutHistoryPage" %>
<html>
<head runat="server"><title>Historial de salidas</title></head>
<body>
<form runat="server">
<p><asp:Label id="label_result_info" runat="server" /></p>
<asp:DataGrid id="DataGrid1" runat="server" />
<div id="divisor1" runat="server">
<asp:Button id="submit_button" runat="server" Text="Avisar al servicio" OnClick="Button1_Click" />
</div>
<table id="HtmlTable2" runat="server" visible="false"><tr><td><asp:Label id="error_session_info" runat="server" /></td></tr></table>
</form>
</body>
</html>
