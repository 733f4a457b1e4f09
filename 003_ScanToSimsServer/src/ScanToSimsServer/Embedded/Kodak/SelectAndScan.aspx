<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.Kodak.SelectAndScan" %>
