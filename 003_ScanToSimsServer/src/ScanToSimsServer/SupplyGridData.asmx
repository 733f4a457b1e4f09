<%@ WebService Language="C#" CodeBehind="SupplyGridData.asmx.cs" Class="ScanToSimsServer.SupplyGridData" %>
