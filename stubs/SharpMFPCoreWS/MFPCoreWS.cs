// Stands in for the Sharp device's SOAP web-service proxy (web reference SharpMFPCoreWS, the device's
// MfpWebServices/MFPCoreWS.asmx): what the web site's Sharp panel page uses to create, set up and start a scan job.
// Plain stand-in: no device is rebuilt. Each call is sent to Url as an HTTP POST naming the operation; where no
// device answers, the connection's WebException goes to the caller as from the real proxy; a device that does answer
// is refused, as the stand-in does not read its protocol. The data classes only carry what the pages set and read.
using System.Net;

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

        public OSA_JOB_ID_TYPE CreateJob(E_MFP_JOB_TYPE jobType, string uiSessionId, ref string generic)
        {
            return Send<OSA_JOB_ID_TYPE>("CreateJob");
        }

        public XML_DOC_DSC_TYPE GetJobSettableElements(ARG_SETTABLE_TYPE arg, ref string generic)
        {
            return Send<XML_DOC_DSC_TYPE>("GetJobSettableElements");
        }

        public void SetJobElements(OSA_JOB_ID_TYPE jobId, XML_DOC_SET_TYPE settings, ref string generic)
        {
            Send<object>("SetJobElements");
        }

        public void Subscribe(OSA_JOB_ID_TYPE jobId, E_EVENT_ID_TYPE eventId, ACCESS_POINT_TYPE accessPoint, bool subscribe, ref string generic)
        {
            Send<object>("Subscribe");
        }

        public void ExecuteJob(OSA_JOB_ID_TYPE jobId, ref string generic)
        {
            Send<object>("ExecuteJob");
        }

        private T Send<T>(string operation)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers["SOAPAction"] = operation;
            request.ContentLength = 0;
            using (request.GetResponse())
            {
            }
            throw new WebException("The device at " + Url + " answered " + operation + ", but this stand-in does not read device answers.", WebExceptionStatus.ProtocolError);
        }
    }
}
