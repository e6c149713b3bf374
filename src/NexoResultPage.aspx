<%@ Page Language="C#" Inherits="NexoWebInterop.GroupCostResultPage" %>
<html>
<head><title>Informe de coste del grupo</title></head>
<body>
<form runat="server">
<p><asp:Label id="label_group_info" runat="server" /></p>
<p><asp:Label id="label_check_info" runat="server" /></p>
<asp:DataGrid id="dgrd1" runat="server" />
<p><asp:Label id="label_total_info" runat="server" /></p>
<asp:Button id="print_button" runat="server" Text="Imprimir" OnClick="Button1_Click" />
</form>
</body>
</html>
