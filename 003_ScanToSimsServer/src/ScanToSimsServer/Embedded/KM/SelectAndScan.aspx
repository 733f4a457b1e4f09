<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.KM.SelectAndScan" %>
