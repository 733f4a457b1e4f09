<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.Oki.SelectAndScan" %>
