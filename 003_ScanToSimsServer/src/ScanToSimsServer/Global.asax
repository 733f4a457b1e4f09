<%@ Application Codebehind="Global.asax.cs" Inherits="ScanToSimsServer.Global" Language="C#" %>
