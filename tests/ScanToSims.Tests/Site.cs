using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ScanToSims.Tests
{
    /// <summary>The web site tests change Params rows, so they run one at a time: mark each class [Collection("Site")].</summary>
    [CollectionDefinition("Site")]
    public class SiteCollection
    {
    }

    /// <summary>
    /// A browser session on the web site as site.sh hosts it (http://127.0.0.1:8080/; started here when it doesn't answer):
    /// cookies kept, redirects followed, forms posted back with their hidden fields and current values.
    /// </summary>
    public class Site
    {
        public static readonly string Root = Environment.GetEnvironmentVariable("SCANTOSIMS_SITE") ?? "http://127.0.0.1:8080/";
        public static readonly string ConnectionString = "Data Source=127.0.0.1,1433;Initial Catalog=" + (Environment.GetEnvironmentVariable("SCANTOSIMS_DB") ?? "BRAVENOR_ScanToSIMS") + ";User ID=sa;Password=ScanToSims1;";
        static bool started;

        public readonly HttpClient Client;
        /// <summary>The address of the last page got or posted (after redirects).</summary>
        public Uri Url { get; private set; }
        /// <summary>A file that the next Post sends as multipart/form-data: (file input's name ending, file name, content).</summary>
        public Tuple<string, string, byte[]> Upload;

        public Site()
        {
            Start();
            Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Root), Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>Runs site.sh (at the repository's root) once, unless the site answers already.</summary>
        public static void Start()
        {
            if (started)
                return;
            try
            {
                using (var c = new HttpClient { Timeout = TimeSpan.FromMinutes(3) })
                    started = c.GetAsync(Root + "Login.aspx").Result.IsSuccessStatusCode;
            }
            catch (Exception) { }
            if (started)
                return;
            string dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..")); // from tests/ScanToSims.Tests/bin/Release
            using (Process p = Process.Start(new ProcessStartInfo("bash", "site.sh") { WorkingDirectory = dir, UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "site.sh failed");
            }
            started = true;
        }

        /// <summary>GETs a page (relative to the site's root) and returns its text.</summary>
        public string Get(string url)
        {
            return Read(Client.GetAsync(url).Result);
        }

        /// <summary>
        /// Posts the form of <paramref name="html"/> (the page last got) as a browser does when <paramref name="button"/>
        /// (a control's ID: a submit button, or else a control that posts back with __doPostBack) is clicked:
        /// every field with its current value, then the given ID / value pairs ("tb7676", "admin", ...);
        /// a checkbox is checked with "on" and cleared with null, a select takes an option's value, a radio group
        /// is given by its name's last part and the chosen value.
        /// </summary>
        public string Post(string html, string button, params string[] idValues)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (Match m in Regex.Matches(html, @"<(select|textarea)\b([^>]*)>(.*?)</\1>|<input\b([^>]*)>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string tag = m.Groups[1].Success ? m.Groups[1].Value.ToLowerInvariant() : "input";
                string attrs = m.Groups[1].Success ? m.Groups[2].Value : m.Groups[4].Value;
                string name = Attr(attrs, "name"), type = (Attr(attrs, "type") ?? "text").ToLowerInvariant();
                if (name == null || Attr(attrs, "disabled") != null || type == "submit" || type == "image" || type == "button" || type == "file")
                    continue;
                string value = Attr(attrs, "value") ?? (type == "checkbox" || type == "radio" ? "on" : ""); // a browser sends "on" when there is no value
                if (tag == "textarea")
                    value = WebUtility.HtmlDecode(m.Groups[3].Value);
                else if (tag == "select")
                {
                    Match o = Regex.Match(m.Groups[3].Value, @"<option\b[^>]*\sselected\b[^>]*>", RegexOptions.IgnoreCase);
                    if (!o.Success)
                        o = Regex.Match(m.Groups[3].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
                    value = o.Success ? Attr(o.Value, "value") ?? "" : null;
                }
                else if ((type == "checkbox" || type == "radio") && Attr(attrs, "checked") == null)
                    value = null;
                if (value != null)
                    fields.Add(new KeyValuePair<string, string>(name, value));
            }
            for (int i = 0; i < idValues.Length; i += 2)
            {
                string name = NameOf(html, idValues[i]);
                fields.RemoveAll(f => f.Key == name);
                if (idValues[i + 1] != null)
                    fields.Add(new KeyValuePair<string, string>(name, idValues[i + 1]));
            }
            Match submit = Regex.Match(html, "<input[^>]*type=\"submit\"[^>]*name=\"([^\"]*\\$" + Regex.Escape(button) + ")\"[^>]*value=\"([^\"]*)\"");
            if (submit.Success)
                fields.Add(new KeyValuePair<string, string>(submit.Groups[1].Value, WebUtility.HtmlDecode(submit.Groups[2].Value)));
            else
            {
                fields.RemoveAll(f => f.Key == "__EVENTTARGET");
                fields.Add(new KeyValuePair<string, string>("__EVENTTARGET", NameOf(html, button)));
            }
            string action = WebUtility.HtmlDecode(Attr(Regex.Match(html, "<form\\b[^>]*>").Value, "action") ?? "");
            // (FormUrlEncodedContent refuses values longer than 64K, such as a big __VIEWSTATE)
            string body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
            HttpContent content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
            if (Upload != null)
            {
                var multipart = new MultipartFormDataContent();
                foreach (var f in fields)
                    multipart.Add(new StringContent(f.Value), f.Key);
                multipart.Add(new ByteArrayContent(Upload.Item3), NameOf(html, Upload.Item1), Upload.Item2);
                content = multipart;
                Upload = null;
            }
            return Read(Client.PostAsync(new Uri(Url, action), content).Result);
        }

        /// <summary>
        /// Sends a request as it is and returns the answer, whatever its status: a GET, or with <paramref name="json"/>
        /// a POST of JSON as the browser calls a script service or page method ("SupplyGridData.asmx/GetEventLogs").
        /// </summary>
        public HttpResponseMessage Send(string url, string json = null)
        {
            return (json == null ? Client.GetAsync(url) : Client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"))).Result;
        }

        /// <summary>The text of an answer.</summary>
        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Runs one statement on the site's database and returns the first column of the first row.</summary>
        public static object Sql(string sql, params object[] nameValues)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                var cmd = new SqlCommand(sql, conn);
                for (int i = 0; i < nameValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                return cmd.ExecuteScalar();
            }
        }

        string Read(HttpResponseMessage response)
        {
            Url = response.RequestMessage.RequestUri;
            Assert.True(response.IsSuccessStatusCode, Url + " answered " + (int)response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        // The posted name of the control with this ID (its name ends with "$ID" or is the ID).
        static string NameOf(string html, string id)
        {
            Match m = Regex.Match(html, "name=\"([^\"]*\\$" + Regex.Escape(id) + "|" + Regex.Escape(id) + ")\"");
            if (m.Success)
                return m.Groups[1].Value;
            m = Regex.Match(html, "id=\"([^\"]*_" + Regex.Escape(id) + ")\"");
            Assert.True(m.Success, "no control " + id);
            return m.Groups[1].Value.Replace('_', '$');
        }

        static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, "(?:^|\\s)" + name + "(?:=\"([^\"]*)\")?(?=[\\s/>]|$)", RegexOptions.IgnoreCase);
            return !m.Success ? null : m.Groups[1].Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : "";
        }
    }
}
