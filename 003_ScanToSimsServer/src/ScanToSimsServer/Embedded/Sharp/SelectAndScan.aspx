<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.Sharp.SelectAndScan" %>
