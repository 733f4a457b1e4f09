// Stands in for a Kodak scanner's web service, http://<device>/service/<request>, which the web site's Kodak install
// page (through KodakScanBrowserServiceWeb) posts its settings to. Plain stand-in: a program that listens on
// http://127.0.0.1:<port>/service/ (port 80 unless given: `mono KodakDevice.exe [port]`), takes any request with
// form values, keeps the settings it was sent (SaveConfig) and writes each request, with its values, as one line to
// its standard output. It answers JSON {"status":...,"message":...}: SaveConfig "SettingsApplied", Hello
// "WebserviceIsAvailable", anything else "Success".
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace KodakDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            NameValueCollection settings = new NameValueCollection();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "80") + "/service/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string request = context.Request.Url.Segments[context.Request.Url.Segments.Length - 1];
                NameValueCollection values = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                string status = "Success";
                if (request == "SaveConfig")
                {
                    foreach (string key in values)
                    {
                        settings[key] = values[key];
                    }
                    status = "SettingsApplied";
                }
                else if (request == "Hello")
                {
                    status = "WebserviceIsAvailable";
                }
                Console.WriteLine(request + " " + values);
                byte[] body = Encoding.ASCII.GetBytes("{\"status\":\"" + status + "\",\"message\":\"" + request + "\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
