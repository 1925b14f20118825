<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="TestDealerService._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Test Dealer Web Services</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:HyperLink ID="hlGenDoc" runat="server" NavigateUrl="<%$ AppSettings:WSService.Service %>" Text="Service description" /><br />
        <asp:Label ID="lblMessage" runat="server" /><br />
        <asp:Label ID="lblStockEnq" runat="server" /><br />
        <asp:Label ID="lblStockItem" runat="server" /><br />
        <asp:Label ID="lblByBrand" runat="server" /><br />
        <asp:Label ID="lblStockItemEngNewByDate" runat="server" /><br />
        <asp:Label ID="lblStockItemEngUpdatedByDate" runat="server" /><br />
        <asp:Label ID="lblProductByCode" runat="server" /><br />
        <asp:Label ID="lblLoggedOut" runat="server" />
    </form>
</body>
</html>
