<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OpenFile.aspx.cs" Inherits="ScanToSimsServer._Default" %><form id="form1" runat="server"></form>
