// Stands in for the Sharp device's SOAP web-service proxy (web reference SharpMFPCoreWS, the device's
// MfpWebServices/MFPCoreWS.asmx): what the web site's Sharp panel page uses to create, set up and start a scan job.
// Plain stand-in: the device at Url's address is played here, in the host's process. It accepts every call, offers
// the scan job elements the page sets (delivery-info, smb-destination, scanner) and writes each job it runs, with
// the elements it was given, one line a call, to App_Data/Devices/Sharp <address>.txt under the host's folder.
// The data classes only carry what the pages set and read.
using System;
using System.IO;
using System.Linq;

namespace ScanToSimsServer.SharpMFPCoreWS
{
    public enum E_MFP_JOB_TYPE { SCAN }
    public enum E_EVENT_ID_TYPE { ON_JOB_COMPLETED }
    public enum E_ADDRESSPOINT_TYPE { SOAP }

    public class SECURITY_SOAPHEADER_TYPE
    {
        public string licensekey;
    }

    public class OSA_JOB_ID_TYPE
    {
    }

    public class ARG_SETTABLE_TYPE
    {
        public object Item;
    }

    public class ACCESS_POINT_TYPE
    {
        public E_ADDRESSPOINT_TYPE URLType;
        public string Value;
    }

    public class PROPERTY_DSC_TYPE
    {
        public string sysname;
        public string value;
    }

    public class COMPLEX_DSC_TYPE
    {
        public string sysname;
        public PROPERTY_DSC_TYPE[] property;
        public COMPLEX_DSC_TYPE[] complex;
    }

    public class XML_DOC_DSC_TYPE
    {
        public COMPLEX_DSC_TYPE[] complex;
    }

    public class PROPERTY_SET_TYPE
    {
        public string sysname;
        public string Value;
    }

    public class COMPLEX_SET_TYPE
    {
        public string sysname;
        public PROPERTY_SET_TYPE[] property;
        public COMPLEX_SET_TYPE[] complex;
    }

    public class XML_DOC_SET_TYPE
    {
        public COMPLEX_SET_TYPE[] complex;
    }

    public class MFPCoreWS
    {
        public string Url { get; set; }
        public SECURITY_SOAPHEADER_TYPE Security { get; set; }

        private string uiSessionId;
        private XML_DOC_SET_TYPE jobSettings;

        public OSA_JOB_ID_TYPE CreateJob(E_MFP_JOB_TYPE jobType, string uiSessionId, ref string generic)
        {
            this.uiSessionId = uiSessionId;
            return new OSA_JOB_ID_TYPE();
        }

        public XML_DOC_DSC_TYPE GetJobSettableElements(ARG_SETTABLE_TYPE arg, ref string generic)
        {
            return new XML_DOC_DSC_TYPE
            {
                complex = new[]
                {
                    Complex("delivery-info", "transfer-protocol", "file-name"),
                    Complex("smb-destination", "dest-path", "user-name", "password"),
                    Complex("scanner", "duplex-mode", "color-mode", "compression-ratio", "compression", "exposure-mode", "file-format", "resolution", "rotation")
                }
            };
        }

        public void SetJobElements(OSA_JOB_ID_TYPE jobId, XML_DOC_SET_TYPE settings, ref string generic)
        {
            jobSettings = settings;
        }

        public void Subscribe(OSA_JOB_ID_TYPE jobId, E_EVENT_ID_TYPE eventId, ACCESS_POINT_TYPE accessPoint, bool subscribe, ref string generic)
        {
            Keep("Subscribe " + eventId + " " + accessPoint.Value);
        }

        public void ExecuteJob(OSA_JOB_ID_TYPE jobId, ref string generic)
        {
            Keep("ExecuteJob UISessionId=" + uiSessionId + string.Concat(jobSettings.complex.SelectMany(c => c.property
                .Where(p => p.Value != null && p.sysname != "password").Select(p => " " + c.sysname + "/" + p.sysname + "=" + p.Value))));
        }

        private static COMPLEX_DSC_TYPE Complex(string name, params string[] properties)
        {
            return new COMPLEX_DSC_TYPE { sysname = name, property = properties.Select(p => new PROPERTY_DSC_TYPE { sysname = p }).ToArray() };
        }

        private void Keep(string call)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Devices");
            Directory.CreateDirectory(folder);
            lock (typeof(MFPCoreWS))
            {
                File.AppendAllText(Path.Combine(folder, "Sharp " + new Uri(Url).Host + ".txt"), DateTime.Now.ToString("s") + " " + call + Environment.NewLine);
            }
        }
    }
}
