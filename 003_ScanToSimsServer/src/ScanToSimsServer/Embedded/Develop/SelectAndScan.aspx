<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.Develop.SelectAndScan" %>
