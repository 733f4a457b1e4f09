// Stands in for the WSD Scan service proxy (service reference OkiScanService: ScannerServiceTypeClient and its
// message, ticket and element types) that the web site's Oki panel page uses to pull a scan from the device at
// http://<device>/wsd/sc. Plain stand-in: no device is rebuilt. Each call is sent to Endpoint.Address as an HTTP POST
// naming the operation; where no device answers, the caller gets the EndpointNotFoundException (or
// CommunicationException) of a WCF client and the client is Faulted; a device that does answer is refused, as the
// stand-in does not read its protocol. The data classes only carry what the pages set and read.
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;

namespace ScanToSimsServer.OkiScanService
{
    public class ScannerServiceTypeClient
    {
        public ServiceEndpoint Endpoint { get; } = new ServiceEndpoint(new ContractDescription("ScannerServiceType"));
        public CommunicationState State { get; private set; } = CommunicationState.Created;

        public GetScannerElementsResponse GetScannerElements(GetScannerElementsRequest request) { return Send<GetScannerElementsResponse>("GetScannerElements"); }
        public ValidateScanTicketResponse ValidateScanTicket(ValidateScanTicketRequest request) { return Send<ValidateScanTicketResponse>("ValidateScanTicket"); }
        public CreateScanJobResponse CreateScanJob(CreateScanJobRequest request) { return Send<CreateScanJobResponse>("CreateScanJob"); }
        public RetrieveImageResponse RetrieveImage(RetrieveImageRequest request) { return Send<RetrieveImageResponse>("RetrieveImage"); }
        public GetActiveJobsResponse GetActiveJobs(GetActiveJobsRequest request) { return Send<GetActiveJobsResponse>("GetActiveJobs"); }
        public void CancelJob(CancelJobRequest request) { Send<object>("CancelJob"); }

        public void Abort()
        {
            State = CommunicationState.Closed;
        }

        public void Close()
        {
            State = CommunicationState.Closed;
        }

        private T Send<T>(string operation)
        {
            string url = Endpoint.Address == null ? "" : Endpoint.Address.Uri.ToString();
            State = CommunicationState.Faulted;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/soap+xml; charset=utf-8";
                request.Headers["SOAPAction"] = operation;
                request.ContentLength = 0;
                using (request.GetResponse())
                {
                }
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.NameResolutionFailure)
            {
                throw new EndpointNotFoundException("There was no endpoint listening at " + url + " that could accept the message.", ex);
            }
            catch (WebException ex)
            {
                throw new CommunicationException(ex.Message, ex);
            }
            throw new ProtocolException("The device at " + url + " answered " + operation + ", but this stand-in does not read device answers.");
        }
    }

    // Value holders of the scan schema: each takes MustHonor/MustHonorSpecified and a value.
    public class MustHonorExtType { public bool MustHonor; public bool MustHonorSpecified; }
    public class StringValueExtType : MustHonorExtType { public string Value; }
    public class IntValueExtType : MustHonorExtType { public int Value; }

    public class String255ExtType : StringValueExtType { }
    public class DocumentFormatType : StringValueExtType { }
    public class DocumentInputSourceType : StringValueExtType { }
    public class ContentTypeTicketType : StringValueExtType { }
    public class ColorJobType : StringValueExtType { }
    public class IntOneExtType : IntValueExtType { }
    public class OffsetExtType : IntValueExtType { }
    public class DimensionExtType : IntValueExtType { }
    public class ImagesToTransferType : IntValueExtType { }
    public class Adjustment1000Type : IntValueExtType { }
    public class Adjustment100Type : IntValueExtType { }
    public class BoolExtType : MustHonorExtType { public bool Value; }
    public class ResolutionPairExtType : MustHonorExtType { public IntOneExtType Width; public IntOneExtType Height; }
    public class DocumentInputSizeType : MustHonorExtType { public object Item; }
    public class ScanExposureType : MustHonorExtType { public object Item; }

    // Scan ticket
    public class DimensionsType { public IntOneExtType Width; public IntOneExtType Height; }
    public class ExposureSettingsType { public Adjustment1000Type Contrast; public Adjustment1000Type Brightness; public Adjustment100Type Sharpness; }
    public class ScanRegionType { public OffsetExtType ScanRegionXOffset; public OffsetExtType ScanRegionYOffset; public DimensionExtType ScanRegionWidth; public DimensionExtType ScanRegionHeight; }
    public class MediaSideType { public ColorJobType ColorProcessing; public ScanRegionType ScanRegion; public ResolutionPairExtType Resolution; }
    public class MediaSidesType { public MediaSideType MediaFront; public MediaSideType MediaBack; }

    public class DocumentParametersType
    {
        public DocumentFormatType Format;
        public DocumentInputSourceType InputSource;
        public ContentTypeTicketType ContentType;
        public DocumentInputSizeType InputSize;
        public ScanExposureType Exposure;
        public ImagesToTransferType ImagesToTransfer;
        public MediaSidesType MediaSides;
    }

    public class JobDescriptionType { public String255ExtType JobName; public String255ExtType JobOriginatingUserName; public String255ExtType JobInformation; }
    public class ScanTicketType { public JobDescriptionType JobDescription; public DocumentParametersType DocumentParameters; }

    // Scanner configuration
    public class WidthsType { public IntOneExtType[] Width; }
    public class ResolutionsType { public WidthsType Widths; }
    public class ADFSideType { public ResolutionsType ADFResolutions; }
    public class ADFType { public ADFSideType ADFFront; public ADFSideType ADFBack; public BoolExtType ADFSupportsDuplex; }
    public class PlatenType { public ResolutionsType PlatenResolutions; }
    public class ScannerConfigurationType { public ADFType ADF; public PlatenType Platen; }

    // Messages
    public class RequestedScannerElementsType { public XmlQualifiedName[] Name; }
    public class GetScannerElementsRequestType { public RequestedScannerElementsType RequestedElements; }
    public class GetScannerElementsRequest { public GetScannerElementsRequestType GetScannerElementsRequest1; }
    public class ScannerElementDataType { public object Item; }
    public class ScannerElementsType { public ScannerElementDataType[] ElementData; }
    public class GetScannerElementsResponseType { public ScannerElementsType ScannerElements; }
    public class GetScannerElementsResponse { public GetScannerElementsResponseType GetScannerElementsResponse1; }

    public class ValidateScanTicketRequestType { public ScanTicketType ScanTicket; }
    public class ValidateScanTicketRequest { public ValidateScanTicketRequestType ValidateScanTicketRequest1; }
    public class ValidationInfoType { public BoolExtType ValidTicket; }
    public class ValidateScanTicketResponseType { public ValidationInfoType ValidationInfo; }
    public class ValidateScanTicketResponse { public ValidateScanTicketResponseType ValidateScanTicketResponse1; }

    public class CreateScanJobRequestType { public ScanTicketType ScanTicket; public String255ExtType ScanIdentifier; public String255ExtType DestinationToken; }
    public class CreateScanJobRequest { public CreateScanJobRequestType CreateScanJobRequest1; }
    public class CreateScanJobResponseType { public IntOneExtType JobId; public String255ExtType JobToken; }
    public class CreateScanJobResponse { public CreateScanJobResponseType CreateScanJobResponse1; }

    public class RetrieveImageRequestType { public IntOneExtType JobId; public String255ExtType JobToken; }
    public class RetrieveImageRequest { public RetrieveImageRequestType RetrieveImageRequest1; }
    public class ScanDataType { public byte[] Value; }
    public class RetrieveImageResponseType { public ScanDataType ScanData; }
    public class RetrieveImageResponse { public RetrieveImageResponseType RetrieveImageResponse1; }

    public class GetActiveJobsRequest { }
    public class JobSummaryType { public IntOneExtType JobId; }
    public class ActiveJobsType { public JobSummaryType[] JobSummary; }
    public class GetActiveJobsResponseType { public ActiveJobsType ActiveJobs; }
    public class GetActiveJobsResponse { public GetActiveJobsResponseType GetActiveJobsResponse1; }

    public class CancelJobRequestType { public IntOneExtType JobId; }
    public class CancelJobRequest { public CancelJobRequestType CancelJobRequest1; }
}
