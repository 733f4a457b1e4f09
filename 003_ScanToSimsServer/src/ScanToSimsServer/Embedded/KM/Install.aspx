<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.KM.Install" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Install</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server" Text="Device" /></h3>
        <asp:Label ID="Label2" runat="server" Text="IP address" AssociatedControlID="txtIpAddress" /> <asp:TextBox ID="txtIpAddress" runat="server" /><br />
        <asp:Label ID="Label3" runat="server" Text="Admin password" AssociatedControlID="txtPassword" /> <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnGetApps" runat="server" Text="Get applications" OnClick="btnGetApps_Click" /><br />
        <asp:ListBox ID="appList" runat="server" Rows="5" /><br />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        <asp:Button ID="btnSettings" runat="server" Text="Settings" OnClick="btnSettings_Click" />
        <h3>Register</h3>
        <asp:Label ID="Label4" runat="server" Text="Name" AssociatedControlID="txtName" /> <asp:TextBox ID="txtName" runat="server" Text="DRADANOR" /><br />
        <asp:Label ID="Label5" runat="server" Text="URL" AssociatedControlID="txtURL" /> <asp:TextBox ID="txtURL" runat="server" Columns="70" Text="http://[IPAddress]:2704/Embedded/KM/SelectAndScan.aspx" /><br />
        <asp:Button ID="btnRegister" runat="server" Text="Register" OnClick="btnRegister_Click" />
    </form>
</body>
</html>
