using System;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using ScanToSimsServer.Embedded.Oki;
using System.IO;
using System.Net.Http;
using System.Collections.Specialized;
using System.Web;

namespace ScanToSimsServer.Embedded.Kodak
{
    public class KodakScanBrowserServiceWeb
    {
        /// <summary>
        /// Each thread sees its own copy of this value, so setting it on one thread leaves it null
        /// on every other thread.
        /// </summary>
        [ThreadStatic]
        public static string IpAddress;
        /// <summary>
        /// Stays empty when IpAddress was unset at construction. IsWebServiceAvailable then returns
        /// false without sending anything, and the other calls end up in their catch blocks because
        /// the URL cannot be built.
        /// </summary>
        private string DeviceWebService = "";
        private static string Port = "80";

        public static KodakScanBrowserServiceWeb serviceInstance = new KodakScanBrowserServiceWeb();

        public KodakScanBrowserServiceWeb()
        {
            if (!string.IsNullOrEmpty(IpAddress))
            {
                DeviceWebService = "http://" + IpAddress + "/service/";
            }
        }

        /// <summary>
        /// Sends the three values as form fields to Hello. Returns true only when the parsed
        /// reply's status equals WebserviceIsAvailable; an empty base address, any other status or
        /// an exception gives false.
        /// </summary>
        public bool IsWebServiceAvailable(string ftp, string port, string virtualDirectory)
        {
            try
            {
                if (!string.IsNullOrEmpty(DeviceWebService))
                {
                    List<KeyValuePair<string, string>> paramData = new List<KeyValuePair<string, string>>();
                    paramData.Add(new KeyValuePair<string, string>(NameValueTags.FtpAddress.ToString(), ftp));
                    paramData.Add(new KeyValuePair<string, string>(NameValueTags.FtpPort.ToString(), port));
                    paramData.Add(new KeyValuePair<string, string>(NameValueTags.VirtualDirectory.ToString(), virtualDirectory));
                    ResponseModel response = PostMethod(RequestTags.Hello, paramData);
                    if (response.status == StatusCode.WebserviceIsAvailable)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the parsed reply, or an empty ResponseModel if the request fails or the status
        /// is not 200.
        /// </summary>
        public ResponseModel CreateSession()
        {
            return GetMethod(RequestTags.NewSession);

        }
        public void Connect()
        {
            Console.WriteLine(GetMethod(RequestTags.Connect));
        }

        /// <summary>
        /// Every setting is passed as a string and sent as a form field named after the matching
        /// NameValueTags member.
        /// </summary>
        public ResponseModel Scan(string Filename, string FtpAddress, string FtpPort, string VirtualDirectory, string FileFormat, string IsDoubleSided, string ColorMode, string Resolution)
        {
            List<KeyValuePair<string, string>> paramData = new List<KeyValuePair<string, string>>();
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.Filename.ToString(), Filename));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.FtpAddress.ToString(), FtpAddress));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.FtpPort.ToString(), FtpPort));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.FileFormat.ToString(), FileFormat));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.IsDoubleSided.ToString(), IsDoubleSided.ToString()));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.ColorMode.ToString(), ColorMode));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.Resolution.ToString(), Resolution));
            paramData.Add(new KeyValuePair<string, string>(NameValueTags.VirtualDirectory.ToString(), VirtualDirectory));

            // The post runs on a separate task, but Wait blocks until it ends, so the call is
            // still synchronous. PostMethod already turns errors into GenericError, so Result
            // holds a model rather than rethrowing.
            Task<ResponseModel> task = Task.Factory.StartNew(() =>
            {
                return PostMethod(RequestTags.Scan, paramData);
            });

            task.Wait();

            // Only status and message are copied into the returned model.
            ResponseModel response = new ResponseModel
            {
                status = task.Result.status,
                message = task.Result.message
            };

            return response;
        }

        /// <summary>
        /// Posts Params form-url-encoded and blocks on each async step. The HTTP status is not
        /// checked, so any non-empty body goes to the JSON parser; a parse failure lands in the
        /// catch as GenericError.
        /// </summary>
        public ResponseModel PostMethod(RequestTags RequestTag, List<KeyValuePair<string, string>> Params)
        {
            ResponseModel output = new ResponseModel();
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    var task = client.PostAsync(new Uri(DeviceWebService + RequestTag.ToString()), new FormUrlEncodedContent(Params));
                    task.Wait();

                    var task1 = task.Result.Content.ReadAsStreamAsync();
                    task1.Wait();

                    Stream response = task1.Result;
                    if (response.Length > 0)
                    {
                        using (StreamReader reader = new StreamReader(response))
                        {
                            return JsonConvert.DeserializeObject<ResponseModel>(reader.ReadToEnd());
                        }
                    }
                    else
                    {
                        // A zero-length body is reported as GenericError rather than parsed to
                        // null.
                        output.status = StatusCode.GenericError;
                        output.message = "Couldn't get any response.";
                        return output;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text, including any AggregateException raised through Wait,
                // becomes the message.
                output.status = StatusCode.GenericError;
                output.message = ex.ToString();
            }

            return output;
        }

        public ResponseModel GetMethod(RequestTags RequestTag)
        {
            ResponseModel output = new ResponseModel();
            try
            {
                // GetResponse throws a WebException for error statuses, which is logged and yields
                // the empty model. Other non-200 success codes also fall through to the empty
                // model.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(DeviceWebService + RequestTag.ToString());
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Console.WriteLine(response);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        Stream receiveStream = response.GetResponseStream();
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<ResponseModel>(reader.ReadToEnd());
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return output;
        }

        public ResponseModel PostMethod(RequestTags RequestTag, NameValueCollection Params)
        {
            ResponseModel output = new ResponseModel();
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] responseByte = client.UploadValues(DeviceWebService + RequestTag.ToString(), Params);
                    // The reply bytes are decoded as ASCII, so any non-ASCII character becomes '?'
                    // before JSON parsing.
                    output = JsonConvert.DeserializeObject<ResponseModel>(Encoding.ASCII.GetString(responseByte));
                    Console.WriteLine(output.status);
                    return output;
                }
            }
            catch (Exception ex)
            {
                output.status = StatusCode.GenericError;
                output.message = ex.ToString();
            }

            return output;
        }

    }
}
