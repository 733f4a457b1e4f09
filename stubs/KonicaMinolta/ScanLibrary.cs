// Stands in for the Konica Minolta OpenAPI SDK's scan library (KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade):
// the scan browser server that a KM/Develop device calls while a scan application runs, and the web site's requests
// to the device (Start key, scan job; taken by the device stand-in, see Device.cs). Plain stand-in.
//
// ScanBrowserServer listens on http://127.0.0.1:<Port>/ and takes one small request per device message, its values
// in the query string (any HTTP method):
//   /SessionBegin?SessionID=<id>            raises SessionBegin; answers "SessionID=<id>&Result=<True|False>"
//   /JobStartConfirm?SessionID=<id>         raises JobStartConfirm; answers "OK"
//   /JobStatusNotify?JobID=<id>&Status=<JOBSTATUS_COMPLETE|JOBSTATUS_ERROR>&MfpNode=<KM|Develop>
//                                           raises JobStatusNotify; answers "OK"
// Any other path answers 404, a bad Status 400.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests;

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade
{
    public enum JobStatusType
    {
        JOBSTATUS_COMPLETE,
        JOBSTATUS_ERROR
    }

    public class SessionBeginEventArgs : EventArgs
    {
        public ScanDevRequest Request = new ScanDevRequest();
        public ScanDevResponse Response = new ScanDevResponse();
    }

    public class JobStartConfirmEventArgs : EventArgs
    {
    }

    public class JobStatusNotifyEventArgs : EventArgs
    {
        public ScanDevReport Report = new ScanDevReport();
    }

    public delegate void SessionBeginEventHandler(object sender, SessionBeginEventArgs e);
    public delegate void JobStartConfirmEventHandler(object sender, JobStartConfirmEventArgs e);
    public delegate void JobStatusNotifyEventHandler(object sender, JobStatusNotifyEventArgs e);

    public class ScanBrowserServer
    {
        private HttpListener listener;

        public event SessionBeginEventHandler SessionBegin;
        public event JobStartConfirmEventHandler JobStartConfirm;
        public event JobStatusNotifyEventHandler JobStatusNotify;

        public int Port { get; set; }

        public bool IsStarted
        {
            get { return listener != null && listener.IsListening; }
        }

        public void StartService()
        {
            if (IsStarted)
            {
                return;
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start(listener);
        }

        private void Listen(object state)
        {
            HttpListener current = (HttpListener)state;
            while (current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = current.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            NameValueCollection query = context.Request.QueryString;
            string answer = "OK";
            int status = 200;
            switch (context.Request.Url.AbsolutePath.Trim('/'))
            {
                case "SessionBegin":
                    SessionBeginEventArgs begin = new SessionBeginEventArgs();
                    begin.Request.SessionID = query["SessionID"];
                    SessionBegin?.Invoke(this, begin);
                    answer = "SessionID=" + begin.Response.SessionID + "&Result=" + begin.Response.Result;
                    break;
                case "JobStartConfirm":
                    JobStartConfirm?.Invoke(this, new JobStartConfirmEventArgs());
                    break;
                case "JobStatusNotify":
                    JobStatusNotifyEventArgs notify = new JobStatusNotifyEventArgs();
                    notify.Report.JobID = query["JobID"];
                    notify.Report.MfpNode = query["MfpNode"];
                    JobStatusType jobStatus;
                    if (Enum.TryParse(query["Status"], true, out jobStatus))
                    {
                        notify.Report.Status = jobStatus;
                        JobStatusNotify?.Invoke(this, notify);
                    }
                    else
                    {
                        status = 400;
                        answer = "Unknown Status";
                    }
                    break;
                default:
                    status = 404;
                    answer = "Not found";
                    break;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public enum ScanFileType
    {
        PDF,
        TIFF
    }

    public class StartKeyControlRequest
    {
        public string SessionID;
        public bool Enable;

        public bool Send(string ipAddress)
        {
            Device.Keep(ipAddress, "StartKeyControl SessionID=" + SessionID + " Enable=" + Enable);
            return true;
        }
    }

    public class StartScanJobRequest
    {
        public string SessionID;
        public string FtpAddress;
        public int FtpPort;
        public string FtpFolder;
        public ScanFileType FileType;
        public bool Duplex;
        public bool Colour;
        public string Resolution;
        public bool Rotate;
        public Dictionary<string, string> ControlFileItems = new Dictionary<string, string>();

        public bool Send(string ipAddress)
        {
            string items = "";
            foreach (KeyValuePair<string, string> item in ControlFileItems)
            {
                items += " " + item.Key + "=" + item.Value;
            }
            Device.Keep(ipAddress, "StartScanJob SessionID=" + SessionID + " FtpAddress=" + FtpAddress + " FtpPort=" + FtpPort + " FtpFolder=" + FtpFolder
                + " FileType=" + FileType + " Duplex=" + Duplex + " Colour=" + Colour + " Resolution=" + Resolution + " Rotate=" + Rotate + items);
            return true;
        }
    }
}

namespace KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade.DevRequests
{
    public class ScanDevRequest
    {
        public string SessionID;
    }

    public class ScanDevResponse
    {
        public string SessionID;
        public bool Result;
    }

    public class ScanDevReport
    {
        public string JobID;
        public JobStatusType Status;
        public string MfpNode;
    }
}
