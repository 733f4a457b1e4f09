<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.HP.SelectAndScan" %>
