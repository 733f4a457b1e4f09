<%@ Page Language="C#" MasterPageFile="~/Main.master" AutoEventWireup="true" CodeBehind="SelectionPage.aspx.cs" Inherits="ScanToSimsServer.Menu" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <a id="scanLink" runat="server">
        <div id="coversheetButton" runat="server">
            <asp:Image ID="coversheetButtonImage" runat="server" AlternateText="" />
            <%= TicketTypeText %>
        </div>
    </a>
    <a id="searchLink" runat="server">
        <div id="searchButton" runat="server">
            <asp:Image ID="searchButtonImage" runat="server" AlternateText="" />
            Search Documents
        </div>
    </a>
    <a id="importExportLink" runat="server">
        <div id="importExportButton" runat="server">
            <asp:Image ID="Image1" runat="server" AlternateText="" />
            Import / Export
        </div>
    </a>
    <a href="Login.aspx"><div><%= LogoutButtonText %></div></a>
</asp:Content>
