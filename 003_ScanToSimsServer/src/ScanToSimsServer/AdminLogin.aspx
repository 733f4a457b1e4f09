<%@ Page Language="C#" MasterPageFile="~/Admin.master" AutoEventWireup="true" CodeBehind="AdminLogin.aspx.cs" Inherits="ScanToSimsServer.AdminLogin" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table id="tblBackground" runat="server">
        <tr>
            <td colspan="2"><asp:Image ID="imgBranding" runat="server" AlternateText="" /></td>
        </tr>
        <tr>
            <td>Username</td>
            <td><asp:TextBox ID="tb7676" runat="server" /></td>
        </tr>
        <tr>
            <td>Password</td>
            <td><asp:TextBox ID="tb8877" runat="server" TextMode="Password" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="Button1" runat="server" Text="Login" OnClick="Button1_Click" /></td>
        </tr>
        <tr>
            <td colspan="2"><asp:Label ID="lblError" runat="server" /></td>
        </tr>
    </table>
</asp:Content>
