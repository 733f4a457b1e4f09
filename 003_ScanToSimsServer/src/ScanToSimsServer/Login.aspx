<%@ Page Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="ScanToSimsServer.Login" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div class="<%= dmsCss %>">
        <table id="tblBackground" runat="server">
            <tr>
                <td colspan="2"><asp:Image ID="imgBranding" runat="server" AlternateText="" /></td>
            </tr>
            <tr>
                <td>Username</td>
                <td>
                    <asp:TextBox ID="tb7676" runat="server" />
                    <asp:ImageButton ID="helpIcon" runat="server" AlternateText="?" OnClientClick="return false;" />
                    <telerik:RadToolTip ID="RadToolTip1" runat="server" TargetControlID="helpIcon"
                        Text="Enter your SIMS user name and password. A Windows user is entered as domain\user." />
                </td>
            </tr>
            <tr>
                <td>Password</td>
                <td><asp:TextBox ID="tb8877" runat="server" TextMode="Password" /></td>
            </tr>
            <tr id="rowDBsGap" runat="server">
                <td colspan="2">&nbsp;</td>
            </tr>
            <tr id="rowDBs" runat="server">
                <td>SIMS database</td>
                <td><asp:DropDownList ID="cmbDBs" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="Button1" runat="server" Text="Login" OnClick="Button1_Click" /></td>
            </tr>
            <tr>
                <td colspan="2">
                    <asp:Label ID="lblErrorSIMS" runat="server" /><br />
                    <asp:Label ID="lblErrorServer" runat="server" />
                </td>
            </tr>
        </table>
    </div>
</asp:Content>
