<%@ Page Language="C#" Inherits="ScanToSimsServer.Embedded.Kodak.Install" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Install</title></head>
<body>
    <form id="form3" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
        <h3><asp:Label ID="Label1" runat="server" Text="Kodak scanners" /></h3>
        <table id="devices"></table>
        IP address <input id="deviceIP" /> Location <input id="deviceLocation" /><br />
        URL <input id="deviceURL" size="70" /> Sleep time (s) <input id="sleepTime" value="60" size="4" /><br />
        <input type="button" value="Update" onclick="update()" /> <input type="button" value="Delete" onclick="remove()" />
        <div id="message"></div>
    </form>
    <script type="text/javascript">
        function value(id) { return document.getElementById(id).value; }
        function show(output) {
            for (var key in output) document.getElementById('message').innerText = output[key].deviceIP + ': ' + output[key].message;
            list();
        }
        function list() {
            PageMethods.GetDevices(function (devices) {
                var rows = '<tr><th>IP address</th><th>URL</th><th>Location</th></tr>';
                for (var i = 0; i < devices.length; i++)
                    rows += '<tr><td>' + devices[i].IpAddress + '</td><td>' + devices[i].DmsLink + '</td><td>' + devices[i].DeviceLocation + '</td></tr>';
                document.getElementById('devices').innerHTML = rows;
            });
        }
        function update() { PageMethods.Update(value('deviceIP'), value('deviceURL'), value('deviceLocation'), show); }
        function remove() { PageMethods.Delete(value('deviceIP'), value('deviceURL'), value('sleepTime'), value('deviceLocation'), show); }
        list();
    </script>
</body>
</html>
