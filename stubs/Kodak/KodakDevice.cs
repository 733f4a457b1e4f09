// Stands in for a Kodak scanner's web service, http://<device>/service/<request>, which the web site's Kodak install
// and panel pages (through KodakScanBrowserServiceWeb) post their settings and scan jobs to. Plain stand-in: a program
// that listens on http://127.0.0.1:<port>/service/ (port 80 unless given: `mono KodakDevice.exe [port]`), takes any
// request with form values and writes each request, with its values, as one line to
// out/WebSite/App_Data/Devices/Kodak <address>.txt, where the other device stand-ins keep theirs. It answers JSON
// {"status":...,"message":...}: SaveConfig "SettingsApplied", Hello "WebserviceIsAvailable", anything else "Success".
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
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../out/WebSite/App_Data/Devices");
            Directory.CreateDirectory(folder);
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
                    status = "SettingsApplied";
                }
                else if (request == "Hello")
                {
                    status = "WebserviceIsAvailable";
                }
                File.AppendAllText(Path.Combine(folder, "Kodak " + context.Request.Url.Host + ".txt"), DateTime.Now.ToString("s") + " " + request + " " + values + Environment.NewLine);
                byte[] body = Encoding.ASCII.GetBytes("{\"status\":\"" + status + "\",\"message\":\"" + request + "\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
