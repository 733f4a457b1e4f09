// Stands in for the WSD Scan service proxy (service reference OkiScanService: ScannerServiceTypeClient and its
// message, ticket and element types) that the web site's Oki panel page uses to pull a scan from the device at
// http://<device>/wsd/sc. Plain stand-in: the device at the endpoint's address is played here, in the host's process.
// It describes an ADF scanner (duplex, 200/300/600 dpi) with an A4 PDF default ticket, accepts each ticket, and for
// each job it creates hands over one blank PDF page, then answers the fault ClientErrorNoImagesAvailable. Each job it
// creates or cancels is written, one line each, to App_Data/Devices/Oki <address>.txt under the host's folder.
// The data classes only carry what the pages set and read.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;

namespace ScanToSimsServer.OkiScanService
{
    public class ScannerServiceTypeClient
    {
        // One blank A4 page, as the stand-in's scanner gives it.
        private const string BlankPage = "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n"
            + "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n";
        private static int lastJobId;
        private int jobId;
        private int imagesLeft;

        public ServiceEndpoint Endpoint { get; } = new ServiceEndpoint(new ContractDescription("ScannerServiceType"));
        public CommunicationState State { get; private set; } = CommunicationState.Created;

        public GetScannerElementsResponse GetScannerElements(GetScannerElementsRequest request)
        {
            // Only this call moves State to Opened. A WCF client would open on whichever call
            // comes first, but here State stays Created after any other call.
            State = CommunicationState.Opened;
            object element;
            // Only the first requested name is looked at, and any name other than
            // ScannerConfiguration gets the default ticket. One element is answered however many
            // were asked for.
            if (request.GetScannerElementsRequest1.RequestedElements.Name[0].Name == "ScannerConfiguration")
            {
                ResolutionsType resolutions = new ResolutionsType { Widths = new WidthsType { Width = new[] { Int(200), Int(300), Int(600) } } };
                element = new ScannerConfigurationType { ADF = new ADFType { ADFFront = new ADFSideType { ADFResolutions = resolutions }, ADFSupportsDuplex = new BoolExtType { Value = true } } };
            }
            else
            {
                element = new ScanTicketType
                {
                    JobDescription = new JobDescriptionType { JobName = new String255ExtType { Value = "Scan" }, JobOriginatingUserName = new String255ExtType { Value = "OKI" } },
                    DocumentParameters = new DocumentParametersType
                    {
                        Format = new DocumentFormatType { Value = "pdf" },
                        ContentType = new ContentTypeTicketType { Value = "Auto" },
                        InputSize = new DocumentInputSizeType { Item = new DimensionsType { Width = Int(8270), Height = Int(11690) } },
                        Exposure = new ScanExposureType { Item = new ExposureSettingsType { Contrast = new Adjustment1000Type(), Brightness = new Adjustment1000Type(), Sharpness = new Adjustment100Type() } },
                        MediaSides = new MediaSidesType
                        {
                            MediaFront = new MediaSideType
                            {
                                ColorProcessing = new ColorJobType { Value = "RGB24" },
                                ScanRegion = new ScanRegionType { ScanRegionXOffset = new OffsetExtType(), ScanRegionYOffset = new OffsetExtType(), ScanRegionWidth = new DimensionExtType { Value = 8270 }, ScanRegionHeight = new DimensionExtType { Value = 11690 } },
                                Resolution = new ResolutionPairExtType { Width = Int(300), Height = Int(300) }
                            }
                        }
                    }
                };
            }
            return new GetScannerElementsResponse { GetScannerElementsResponse1 = new GetScannerElementsResponseType { ScannerElements = new ScannerElementsType { ElementData = new[] { new ScannerElementDataType { Item = element } } } } };
        }

        public ValidateScanTicketResponse ValidateScanTicket(ValidateScanTicketRequest request)
        {
            // Every ticket is reported valid, and the ticket is not read.
            return new ValidateScanTicketResponse { ValidateScanTicketResponse1 = new ValidateScanTicketResponseType { ValidationInfo = new ValidationInfoType { ValidTicket = new BoolExtType { Value = true } } } };
        }

        public CreateScanJobResponse CreateScanJob(CreateScanJobRequest request)
        {
            // Ids come from a counter shared by all instances, but the current job and its page
            // count belong to each instance. So a second CreateScanJob on the same client replaces
            // the first.
            jobId = System.Threading.Interlocked.Increment(ref lastJobId);
            imagesLeft = 1;
            DocumentParametersType document = request.CreateScanJobRequest1.ScanTicket.DocumentParameters;
            // InputSource must be set in the ticket. Color and resolution may be missing, and they
            // log as empty.
            Keep("CreateScanJob JobId=" + jobId + " Format=" + document.Format.Value + " InputSource=" + document.InputSource.Value
                + " Color=" + document.MediaSides.MediaFront.ColorProcessing?.Value + " Resolution=" + document.MediaSides.MediaFront.Resolution?.Width.Value);
            return new CreateScanJobResponse { CreateScanJobResponse1 = new CreateScanJobResponseType { JobId = Int(jobId), JobToken = new String255ExtType { Value = "token" + jobId } } };
        }

        public RetrieveImageResponse RetrieveImage(RetrieveImageRequest request)
        {
            // Each job gives one page. After that page, or for another or missing job id, the
            // fault comes, and the token is not checked. For example, after job 3 is created, the
            // first request for job 3 gets the page and the next gets the fault.
            if (imagesLeft == 0 || request.RetrieveImageRequest1.JobId?.Value != jobId)
            {
                throw new FaultException(new FaultReason("No images available"), new FaultCode("Sender", new FaultCode("ClientErrorNoImagesAvailable")));
            }
            imagesLeft--;
            return new RetrieveImageResponse { RetrieveImageResponse1 = new RetrieveImageResponseType { ScanData = new ScanDataType { Value = Encoding.ASCII.GetBytes(BlankPage) } } };
        }

        public GetActiveJobsResponse GetActiveJobs(GetActiveJobsRequest request)
        {
            // No job is ever listed as active, even one just created.
            return new GetActiveJobsResponse { GetActiveJobsResponse1 = new GetActiveJobsResponseType { ActiveJobs = new ActiveJobsType { JobSummary = new JobSummaryType[0] } } };
        }

        public void CancelJob(CancelJobRequest request)
        {
            // Cancelling is only logged, so the page of the cancelled job can still be retrieved.
            Keep("CancelJob JobId=" + request.CancelJobRequest1.JobId?.Value);
        }

        public void Abort()
        {
            State = CommunicationState.Closed;
        }

        public void Close()
        {
            State = CommunicationState.Closed;
        }

        private static IntOneExtType Int(int value)
        {
            return new IntOneExtType { Value = value };
        }

        private void Keep(string call)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Devices");
            Directory.CreateDirectory(folder);
            lock (typeof(ScannerServiceTypeClient))
            {
                // Endpoint starts with no address, so it must be set before a job is created or
                // cancelled.
                File.AppendAllText(Path.Combine(folder, "Oki " + Endpoint.Address.Uri.Host + ".txt"), DateTime.Now.ToString("s") + " " + call + Environment.NewLine);
            }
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
