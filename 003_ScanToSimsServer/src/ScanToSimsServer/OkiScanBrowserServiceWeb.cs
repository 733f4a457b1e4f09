/*
 * Drives a network scanner through its web-services scan endpoint. Connect opens a WCF client to
 * the device's /wsd/sc endpoint and reads its configuration. Scan builds matching validate and
 * create-job tickets from the device's default ticket plus the caller's choices. RetriveImage then
 * pulls every page and writes it under the FTP output folder. Instance fields carry state between
 * these steps: Connect stores the client, configuration and maximum resolution, and Scan stores
 * the output path and format that RetriveImage reads, so Scan must set them before the retrieve
 * step. CloseConnection cancels active jobs and closes the client, and Scan's finally block runs
 * it on every exit; PostMethod forwards form values to a separate web service, and the static
 * SetLockScreen logs in to the device's output-management service to switch its lock screen and
 * access control.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Data;
using System.Drawing.Imaging;
using ScanToSimsServer.OkiScanService;
using System.Drawing;
using System.Xml.Serialization;
using ScanToSimsServer.Embedded.Oki;
using System.Collections.Specialized;
using Newtonsoft.Json;
using System.Net;
using System.Web;

namespace ScanToSimsServer
{
    /// <summary>
    /// Because client, format, filePath, configuration and both ticket creators are instance
    /// fields, each Scan call overwrites what the previous call on the same instance set.
    /// </summary>
    public class OkiScanBrowserServiceWeb
    {

        /// <summary>
        /// Namespace of the scan schema; getRequestType pairs it with each requested element name,
        /// such as ScannerConfiguration or DefaultScanTicket.
        /// </summary>
        private const String NAME_SPACE = "http://schemas.microsoft.com/windows/2006/08/wdp/scan";
        /// <summary>
        /// Builds the ValidateScanTicket message; Scan gives it the same settings as
        /// scanJobTicketCreator, so the ticket the device validates matches the job it later
        /// creates.
        /// </summary>
        private ValidateScanTicketCreator validateScanTicketCreator = new ValidateScanTicketCreator();
        /// <summary>
        /// Builds the CreateScanJob message; RetriveImage also reads the page format back from this
        /// creator's message.
        /// </summary>
        private ScanJobTicketCreator scanJobTicketCreator = new ScanJobTicketCreator();

        /// <summary>
        /// Null until Connect creates it, and set back to null by Connect on an invalid address;
        /// Scan reconnects whenever it is null or not Opened.
        /// </summary>
        private ScannerServiceTypeClient client;
        /// <summary>
        /// Device configuration read by Connect; Scan consults its ADF part to decide whether
        /// duplex and feeder scanning are available.
        /// </summary>
        private ScannerConfigurationType configuration = new ScannerConfigurationType();
        private GetScannerElementsRequest request = new GetScannerElementsRequest();
        private GetScannerElementsResponse response = new GetScannerElementsResponse();
        private CreateScanJobRequest createScanJobRequest;
        /// <summary>
        /// Base folder for saved scans; Scan appends the file name and extension, and
        /// IsInsideFtpFolder rejects any result that resolves outside it.
        /// </summary>
        private string ftpPath = @"/inetpub/ftpdmsa/Oki/";

        /// <summary>
        /// Device format string chosen in Scan (pdf, jfif or tiff-multi-uncompressed) and read by
        /// RetriveImage to decide how pages are written.
        /// </summary>
        private String format;
        /// <summary>
        /// Full output path set by Scan before RetriveImage runs; RetriveImage writes the first
        /// page, or the whole document, here.
        /// </summary>
        private string filePath = string.Empty;

        private String FtpAddress;
        private String FtpPort;
        private String VirtualDirectory;

        /// <summary>
        /// Second entry of the device's resolution width list, stored by Connect. It stays 0 until
        /// a Connect finds a resolution list, and while it is 0, Scan clamps any positive requested
        /// resolution down to 0.
        /// </summary>
        private Int32 MaxResolutionSupp;
        private string serverUriString = "";

        /// <summary>
        /// Base URL for PostMethod; the request tag name is appended to it directly, with no
        /// separator added.
        /// </summary>
        private string DeviceWebService;

        public OkiScanBrowserServiceWeb()
        {
        }

        /// <summary>
        /// Creates a WCF client for the given IP and asks the device for its ScannerConfiguration.
        /// It reports DeviceConnected only if the client ends up Opened. Every failure is turned
        /// into a ResponseModel, so no exception leaves this method. Scan calls it when it holds no
        /// open client.
        /// </summary>
        public ResponseModel Connect(string IpAddress)
        {
            ResponseModel responseMessage = new ResponseModel();

            try
            {
                // Built before the empty check, so an empty IP gives a URI with no host; the check
                // below returns before that URI is used.
                serverUriString = "http://" + IpAddress + "/wsd/sc";

                if (!string.IsNullOrEmpty(IpAddress))
                {
                    // Constructing the address parses the URI, so a malformed IP throws here and
                    // ends in the outermost catch as Failure, before any client is created.
                    EndpointAddress address = new EndpointAddress(serverUriString);
                }
                else
                {
                    client = null;
                    responseMessage.status = StatusCode.DeviceNotConnected;
                    responseMessage.message = "Invalid device IP.";

                    return responseMessage;
                }

                try
                {
                    // The client is created from its configured binding and then pointed at the
                    // device; if either step throws, the outer catch returns DeviceNotConnected.
                    client = new ScannerServiceTypeClient();
                    client.Endpoint.Address = new EndpointAddress(serverUriString);

                    // Guards against the endpoint not taking the new address: if the URI text does
                    // not appear in the endpoint's address, the client is discarded.
                    if (client.Endpoint.Address.ToString().IndexOf(serverUriString) < 0)
                    {
                        client = null;
                        responseMessage.status = StatusCode.DeviceNotConnected;
                        responseMessage.message = "Invalid device IP.";

                        return responseMessage;
                    }

                    try
                    {
                        // Requests only the ScannerConfiguration element. The first ElementData
                        // item is cast to the configuration type, so an empty list or a different
                        // element type throws and lands in the catch below.
                        request = getRequestType("ScannerConfiguration");
                        var response1 = client.GetScannerElements(request);
                        response = response1;
                        configuration = (ScannerConfigurationType)response.GetScannerElementsResponse1.ScannerElements.ElementData[0].Item;

                        if (configuration != null)
                        {
                            // The resolution source is picked in order: front ADF, then back ADF,
                            // then platen. Index 1 takes the second listed width, so a list of
                            // 150, 300, 600 stores 300; a list with fewer than two entries throws
                            // into the catch below.
                            if (configuration.ADF?.ADFFront != null)
                            {
                                var ADFResolution = configuration.ADF.ADFFront.ADFResolutions.Widths.Width; ;
                                MaxResolutionSupp = ADFResolution[1].Value;
                            }
                            else if (configuration.ADF?.ADFBack != null)
                            {
                                var ADFResolution = configuration.ADF.ADFBack.ADFResolutions.Widths.Width; ;
                                MaxResolutionSupp = ADFResolution[1].Value;
                            }
                            else if (configuration.Platen.PlatenResolutions != null)
                            {
                                var ADFResolution = configuration.Platen.PlatenResolutions.Widths.Width; ;
                                MaxResolutionSupp = ADFResolution[1].Value;
                            }
                        }

                        // A WCF client opens on its first call, so after the GetScannerElements
                        // call above it is normally Opened; any other state is reported as not
                        // connected.
                        if (client.State == CommunicationState.Opened)
                        {
                            responseMessage.status = StatusCode.DeviceConnected;
                            responseMessage.message = "Device connected.";

                            return responseMessage;
                        }
                        else
                        {
                            responseMessage.status = StatusCode.DeviceNotConnected;
                            responseMessage.message = "Device not connected.";

                            return responseMessage;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Configuration failures close the client, which also cancels the device's
                        // active jobs, and report Failure rather than DeviceNotConnected.
                        Console.WriteLine(ex);
                        CloseConnection();

                        responseMessage.status = StatusCode.Failure;
                        responseMessage.message = "Unknown error.";

                        return responseMessage;
                    }
                }
                catch (Exception ex)
                {
                    // Reached when creating or addressing the client throws.
                    responseMessage.status = StatusCode.DeviceNotConnected;
                    responseMessage.message = "Cannot connect to the device.";

                    return responseMessage;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                responseMessage.status = StatusCode.Failure;
                responseMessage.message = "Unknown Error.";

                return responseMessage;                
            }
        }

        /* 
         * Scan an image, apply the necessary settings
         * Connects to Device if not already connected
         * 
         * filename     : File name used to save PDF document
         * FileFormat   : PDF, JPEG, TIFF
         * IsDoubleSided: True, False
         * ColorMode    : Colour, B&W
         * Resolution   : 150, 200, 300, 400, 600
         * AutoFeed     :True, False
         */
        public ResponseModel Scan(string IpAddress, string Filename, string FileFormat, string IsDoubleSided, string ColorMode, string Resolution, bool AutoFeed)
        {
            // Every path returns this model. When Connect runs, its result replaces it and carries
            // the DeviceConnected status until a later step overwrites it.
            ResponseModel responseMessage = new ResponseModel();

            string timestamp = DateTime.Now.ToString();

            var resp = new GetScannerElementsResponseType();
            var valTicktReq = new ValidateScanTicketRequest();
            var reImgREq = new RetrieveImageRequest();
            var mediaSide = new MediaSideType();
            var scanRegion = new ScanRegionType();

            var response_scanTicket = new ScanTicketType();
            IntOneExtType jobID = null;
            String255ExtType jobToken = null;

            FtpAddress = this.FtpAddress;
            FtpPort = this.FtpPort;
            VirtualDirectory = this.VirtualDirectory;

            // Example: Filename "report" and FileFormat "PDF" give
            // /inetpub/ftpdmsa/Oki/report.pdf. The extension comes from the caller's text, so
            // "JPEG" gives .jpeg even though the device format becomes jfif.
            filePath = ftpPath + Filename + "." + FileFormat.ToLower();

            // The path is checked before any device call, so a name such as ../x never reaches the
            // scanner.
            if (!IsInsideFtpFolder(filePath))
            {
                responseMessage.status = StatusCode.Failure;
                responseMessage.message = "Invalid file name.";
                return responseMessage;
            }

            try
            {
                // Reuses an already opened client; otherwise it connects, and any status other
                // than DeviceConnected is returned unchanged.
                if (client == null || client.State != CommunicationState.Opened)
                {
                    responseMessage = Connect(IpAddress);

                    if (responseMessage.status != StatusCode.DeviceConnected)
                    {
                        CloseConnection();
                        return responseMessage;
                    }
                }

                // Get Device Default Settings
                request = getRequestType("DefaultScanTicket");
                try
                {
                    // The first ElementData item must be a ScanTicketType; its job description and
                    // document parameters seed both ticket creators below.
                    response = client.GetScannerElements(request);
                    response_scanTicket = (ScanTicketType)response.GetScannerElementsResponse1.ScannerElements.ElementData[0].Item;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    CloseConnection();

                    responseMessage.status = StatusCode.Failure;
                    responseMessage.message = "Unknown error.";
                    return responseMessage;
                }


                // Both creators get the device's default job name and originating user; the scan
                // job creator also has its identifier and destination token cleared.
                scanJobTicketCreator.ScanIdentifier = string.Empty;
                scanJobTicketCreator.DestinationToken = string.Empty;
                scanJobTicketCreator.TicketJobName = response_scanTicket.JobDescription.JobName.Value;
                scanJobTicketCreator.JobOriginatingUserName = response_scanTicket.JobDescription.JobOriginatingUserName.Value;

                validateScanTicketCreator.TicketJobName = response_scanTicket.JobDescription.JobName.Value;
                validateScanTicketCreator.JobOriginatingUserName = response_scanTicket.JobDescription.JobOriginatingUserName.Value;

                // Content type, input size, exposure and scan region below are all copied from the
                // device defaults; only format, colour, resolution and input source come from the
                // caller.
                var docParams = response_scanTicket.DocumentParameters;

                //Set FileFormat
                switch (FileFormat.ToUpper().Trim())
                {
                    // Matching ignores case and surrounding spaces. For example, " tiff " maps to
                    // tiff-multi-uncompressed, and any unknown value falls back to jfif.
                    case "PDF":
                        format = "pdf";
                        break;
                    case "JPEG":
                        format = "jfif";
                        break;
                    case "TIFF":
                        format = "tiff-multi-uncompressed";
                        break;
                    default:
                        format = "jfif";
                        break;
                }

                //Set Image mode Colour of Monochrome
                string colorMode;
                // Only "COLOUR" in this spelling selects 24-bit colour; "COLOR", "B&W" and
                // anything else give Monochrome.
                switch (ColorMode.ToUpper().Trim())
                {
                    case "COLOUR":
                        colorMode = "Color(24bit)";
                        break;
                    case "BLACK&WHITE":
                        colorMode = "Monochrome";
                        break;
                    default:
                        colorMode = "Monochrome";
                        break;
                }


                //Set Resolution of document
                int pixels = 0;
                // An unparsable value leaves pixels at 0. For example, "600" on a device whose
                // maximum is 300 becomes 300, which is then used for both the horizontal and
                // vertical resolution.
                int.TryParse(Resolution, out pixels);
                if (pixels > MaxResolutionSupp)
                {
                    pixels = MaxResolutionSupp;
                }

                // Each setting is applied to both creators in the same way; a setting made on only
                // one would make the validated ticket differ from the created job.
                scanJobTicketCreator.Format = format;
                scanJobTicketCreator.Content = docParams.ContentType.Value;
                scanJobTicketCreator.Color = colorMode;
                scanJobTicketCreator.SetTicketResolution(pixels, pixels);

                validateScanTicketCreator.Format = format;
                validateScanTicketCreator.Content = docParams.ContentType.Value;
                validateScanTicketCreator.Color = colorMode;
                validateScanTicketCreator.SetTicketResolution(pixels, pixels);

                // check if to scan image in double side
                if (bool.Parse(IsDoubleSided))
                {
                    // bool.Parse above accepts only true or false, in any case, and throws
                    // otherwise, ending in the outer catch. Duplex needs an ADF that reports
                    // duplex support; without one, the scan stops with SettingsNotApplied.
                    if (configuration.ADF != null && configuration.ADF.ADFSupportsDuplex.Value.Equals(true))
                    {
                        scanJobTicketCreator.InputSource = "ADFDuplex";
                        validateScanTicketCreator.InputSource = "ADFDuplex";

                        // The feeder sources set 0 images to transfer, while the platen sets 1.
                        scanJobTicketCreator.SetTicketImagesToTransfer(0);
                        validateScanTicketCreator.SetTicketImagesToTransfer(0);
                    }
                    else
                    {
                        responseMessage.status = StatusCode.SettingsNotApplied;
                        responseMessage.message = "Double sided scanning is not supported by this device.";
                        CloseConnection();
                        return responseMessage;
                    }
                }

                // set inputsource to ADFFront, when the feeder is asked for and there is one, or Platen
                else if (AutoFeed && configuration.ADF != null)
                {
                    scanJobTicketCreator.Color = colorMode;
                    validateScanTicketCreator.Color = colorMode;

                    // Reached when the scan is not double-sided, the caller asked for auto feed
                    // and the device reports an ADF.
                    scanJobTicketCreator.InputSource = "ADF";
                    validateScanTicketCreator.InputSource = "ADF";

                    scanJobTicketCreator.SetTicketImagesToTransfer(0);
                    validateScanTicketCreator.SetTicketImagesToTransfer(0);
                }
                else
                {
                    // Fallback when auto feed is off or the device has no ADF; a single image is
                    // transferred.
                    scanJobTicketCreator.InputSource = "Platen";
                    validateScanTicketCreator.InputSource = "Platen";

                    scanJobTicketCreator.SetTicketImagesToTransfer(1);
                    validateScanTicketCreator.SetTicketImagesToTransfer(1);
                }

                if (docParams != null)
                {
                    // InputSize.Item is cast to DimensionsType; any other item type throws into
                    // the outer catch.
                    DimensionsType inputSize = (DimensionsType)docParams.InputSize.Item;
                    scanJobTicketCreator.SetTicketInputSize(inputSize.Width.Value, inputSize.Height.Value);
                    validateScanTicketCreator.SetTicketInputSize(inputSize.Width.Value, inputSize.Height.Value);
                }

                if (docParams.Exposure != null)
                {
                    // When the default ticket has no exposure, the creators keep whatever exposure
                    // values they held from before.
                    var exp = (ExposureSettingsType)docParams.Exposure.Item;
                    scanJobTicketCreator.SetTicketExposureSettings(exp.Contrast.Value, exp.Brightness.Value, exp.Sharpness.Value);
                    validateScanTicketCreator.SetTicketExposureSettings(exp.Contrast.Value, exp.Brightness.Value, exp.Sharpness.Value);
                }

                // scan region setting
                if (docParams.MediaSides.MediaFront != null)
                {
                    // Only one side's region is copied: the front when present, otherwise the
                    // back.
                    var scanF = response_scanTicket.DocumentParameters.MediaSides.MediaFront;
                    scanJobTicketCreator.SetTicketScanRegion(scanF.ScanRegion.ScanRegionXOffset.Value, scanF.ScanRegion.ScanRegionYOffset.Value, scanF.ScanRegion.ScanRegionWidth.Value, scanF.ScanRegion.ScanRegionHeight.Value);

                    validateScanTicketCreator.SetTicketScanRegion(scanF.ScanRegion.ScanRegionXOffset.Value, scanF.ScanRegion.ScanRegionYOffset.Value, scanF.ScanRegion.ScanRegionWidth.Value, scanF.ScanRegion.ScanRegionHeight.Value);
                }

                else if (docParams.MediaSides.MediaBack != null)
                {
                    var back = response_scanTicket.DocumentParameters.MediaSides.MediaBack;
                    scanJobTicketCreator.SetTicketScanRegion(back.ScanRegion.ScanRegionXOffset.Value, back.ScanRegion.ScanRegionYOffset.Value, back.ScanRegion.ScanRegionWidth.Value, back.ScanRegion.ScanRegionHeight.Value);

                    validateScanTicketCreator.SetTicketScanRegion(back.ScanRegion.ScanRegionXOffset.Value, back.ScanRegion.ScanRegionYOffset.Value, back.ScanRegion.ScanRegionWidth.Value, back.ScanRegion.ScanRegionHeight.Value);
                }


                //Set up the correct request wsd parameters for the message
                valTicktReq.ValidateScanTicketRequest1 = new ValidateScanTicketRequestType();
                valTicktReq.ValidateScanTicketRequest1.ScanTicket = new ScanTicketType();
                valTicktReq.ValidateScanTicketRequest1.ScanTicket.JobDescription = new JobDescriptionType();
                valTicktReq.ValidateScanTicketRequest1.ScanTicket.DocumentParameters = new DocumentParametersType();
                valTicktReq.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides = new MediaSidesType();
                valTicktReq.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront = new MediaSideType();

                try
                {
                    CreateScanJobResponse createScanJobResponse;

                    // validate settings with device
                    try
                    {
                        // Validation sends validateScanTicketCreator's message. A ticket the
                        // device marks invalid ends the scan with SettingsNotApplied before any
                        // job exists.
                        ValidateScanTicketResponse valTicktResp = client.ValidateScanTicket(validateScanTicketCreator.Message);
                        if (!valTicktResp.ValidateScanTicketResponse1.ValidationInfo.ValidTicket.Value)
                        {
                            Console.WriteLine("Invalid parameter for Device\n");
                            CloseConnection();

                            responseMessage.status = StatusCode.SettingsNotApplied;
                            responseMessage.message = "Error in setting scan options.";

                            return responseMessage;
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseConnection();

                        responseMessage.status = StatusCode.Failure;
                        responseMessage.message = "Unknown Error.";

                        return responseMessage;
                    }
                    try
                    {
                        // A faulted WCF channel cannot send again, so the scan stops here instead
                        // of calling CreateScanJob.
                        if (client.State == CommunicationState.Faulted)
                        {
                            responseMessage.status = StatusCode.Failure;
                            responseMessage.message = "Cannot communicate with the device.";

                            return responseMessage;
                        }
                        else
                        {
                            createScanJobResponse = client.CreateScanJob(scanJobTicketCreator.Message);
                            // JobId and JobToken are both required, because RetriveImage sends
                            // them with every image request.
                            if (createScanJobResponse == null || string.IsNullOrEmpty(createScanJobResponse.CreateScanJobResponse1.JobId.Value.ToString()) || string.IsNullOrEmpty(createScanJobResponse.CreateScanJobResponse1.JobToken.Value.ToString()))
                            {
                                responseMessage.status = StatusCode.Failure;
                                responseMessage.message = "Cannot start the scan.";

                                return responseMessage;
                            }

                            jobID = createScanJobResponse.CreateScanJobResponse1.JobId;
                            jobToken = createScanJobResponse.CreateScanJobResponse1.JobToken;
                        }
                    }
                    catch (FaultException faultException)
                    {
                        if (faultException.Code.SubCode.Name == "ServerErrorNotAcceptingJobs")
                        {
                            CloseConnection();

                            responseMessage.status = StatusCode.Failure;
                            responseMessage.message = "Cannot communicate with the device.";

                            return responseMessage;
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseConnection();

                        responseMessage.status = StatusCode.Failure;
                        // Here the exception's own message is returned to the caller, unlike the
                        // set texts used by the other failure paths.
                        responseMessage.message = ex.Message;

                        return responseMessage;
                    }

                    // retrieve image from the device
                    int status = 0;

                    try
                    {
                        // RetriveImage returns the number of pages it handled. It ends on the
                        // device's no-more-images fault and rethrows any other error after
                        // cancelling the job.
                        status = RetriveImage(Filename, jobID, jobToken);
                    }
                    catch (Exception ex)
                    {
                        CloseConnection();

                        responseMessage.status = StatusCode.Failure;
                        responseMessage.message = "Cannot initiate scan.";

                        return responseMessage;
                    }

                    // Zero pages counts as failure, for example when the first retrieve already
                    // reports that no images are available.
                    if(status > 0)
                    {
                        responseMessage.status = StatusCode.Success;
                        responseMessage.message = "Scan initiated.";

                        return responseMessage;
                    }
                    else
                    {
                        CloseConnection();

                        responseMessage.status = StatusCode.Failure;
                        responseMessage.message = "Cannot initiate scan.";
                        return responseMessage;
                    }
                }
                catch (Exception ex)
                {
                    CloseConnection();

                    responseMessage.status = StatusCode.Failure;
                    responseMessage.message = ex.Message;

                    return responseMessage;
                }
            }
            catch (Exception e)
            {
                // Catches errors that the inner handlers do not, such as a bool.Parse or cast
                // failure, and returns responseMessage as it stood at that point.
                CloseConnection();
                return responseMessage;
            }
            finally
            {
                // Runs on every exit, success included, so the client is closed after each scan. A
                // second call after an earlier CloseConnection does nothing, because the client is
                // no longer Opened.
                CloseConnection();
            }
        }

        /// <summary>
        /// Cancels every job the device lists as active, then aborts and closes the client. It acts
        /// only on an Opened client and swallows every exception, including the one from a null
        /// client, so any failure path can call it.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                if (client.State == CommunicationState.Opened)
                {
                    var getActiveRequest = new GetActiveJobsRequest();
                    try
                    {
                        // Every active job on the device is cancelled, not only the one this
                        // instance started.
                        var activeIDs = client.GetActiveJobs(getActiveRequest).GetActiveJobsResponse1.ActiveJobs.JobSummary;
                        if (activeIDs.Length != 0 || activeIDs != null)
                        {
                            foreach (var job in activeIDs)
                            {
                                var reqCancel = new CancelJobRequest();
                                reqCancel.CancelJobRequest1 = new CancelJobRequestType();
                                reqCancel.CancelJobRequest1.JobId = job.JobId;
                                client.CancelJob(reqCancel);
                            }
                        }
                        // Abort tears the channel down at once; the following Close finds it
                        // already closed.
                        client.Abort();
                        client.Close();
                    }
                    catch (Exception ex)
                    {
                        // If listing or cancelling the jobs fails, the client is still aborted and
                        // closed.
                        Console.WriteLine(ex);
                        client.Abort();
                        client.Close();
                        return;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Repeatedly calls RetrieveImage with the job's ID and token, writes each returned page
        /// and counts pages in sheetcounter. The loop has no normal exit: it ends when the device
        /// answers with a ClientErrorNoImagesAvailable or ClientErrorJobIdNotFound fault, after
        /// which the count is returned. It reads the format and filePath fields that Scan set.
        /// </summary>
        private int RetriveImage(string filename, IntOneExtType jobID, String255ExtType jobToken)
        {
            int sheetcounter = 0;

            Image multiPageImage = null;
            RetrieveImageRequest imageRequest = new RetrieveImageRequest();

            // The page format is read back from the ticket that was actually sent.
            var dp = scanJobTicketCreator.Message.CreateScanJobRequest1.ScanTicket.DocumentParameters;
            try
            {
                imageRequest.RetrieveImageRequest1 = new RetrieveImageRequestType();
                imageRequest.RetrieveImageRequest1.JobId = new IntOneExtType();
                imageRequest.RetrieveImageRequest1.JobToken = new String255ExtType();

                // The objects created just above are replaced by the ID and token returned from
                // CreateScanJob.
                imageRequest.RetrieveImageRequest1.JobId = jobID;
                imageRequest.RetrieveImageRequest1.JobToken = jobToken;

                ImageCodecInfo encodeInfo = null;

                // A TIFF encoder is looked up only for TIFF output; for any other format,
                // encodeInfo stays null.
                if (format.Equals("tiff-multi-uncompressed"))
                {
                    ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

                    foreach (ImageCodecInfo oEncoder in encoders)
                    {
                        if (oEncoder.MimeType.Equals("image/tiff"))
                        {
                            encodeInfo = oEncoder;
                            break;
                        }
                    }
                }

                // ImageConverter turns each returned byte array into a GDI+ Image.
                ImageConverter imageJPEG = new ImageConverter();

                while (true)
                {
                    RetrieveImageResponse imageResponse = client.RetrieveImage(imageRequest);
                    var response_ = imageResponse.RetrieveImageResponse1;

                    // Multi-page outputs are written to the single file at filePath.
                    if (format.Equals("tiff-multi-uncompressed") || format.Equals("pdf") || format.Equals("pdf-a"))
                    {
                        // When the ticket asked the device for JPEG pages, each page is decoded
                        // and added as a frame of one LZW-compressed TIFF. The first page creates
                        // the file with MultiFrame, and later pages are appended with SaveAdd.
                        if (dp.Format.Value.Equals("jfif"))
                        {
                            using (EncoderParameters parameters = new EncoderParameters(2))
                            {
                                if (multiPageImage == null)
                                {
                                    sheetcounter += 1;

                                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                                    parameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);

                                    multiPageImage = (Image)imageJPEG.ConvertFrom(response_.ScanData.Value);
                                    multiPageImage.Save(filePath.ToString(), encodeInfo, parameters);
                                }
                                else
                                {
                                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);
                                    parameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                                    multiPageImage.SaveAdd((Image)imageJPEG.ConvertFrom(response_.ScanData.Value), parameters);
                                }
                            }
                        }
                        else
                        {
                            // The device's bytes are written unchanged with FileMode.Create, which
                            // creates or truncates the file at filePath.
                            sheetcounter += 1;

                            using (FileStream stream = new FileStream(filePath.ToString(), FileMode.Create, FileAccess.Write))
                            {
                                stream.Write(response_.ScanData.Value, 0, response_.ScanData.Value.Length);
                            }
                        }
                    }
                    else
                    {
                        sheetcounter += 1;

                        // Single-image formats save each page to its own file: the first to filePath,
                        // the later ones with the page number added (_002, _003...), so that they
                        // sort in page order. The image is disposed at once so that the finally
                        // block does not dispose it a second time.
                        string pagePath = sheetcounter == 1 ? filePath : Path.ChangeExtension(filePath, null) + "_" + sheetcounter.ToString("000") + Path.GetExtension(filePath);
                        // Each page is decoded from the device bytes and re-encoded in the image
                        // format matching the device format string; unknown strings fall back to
                        // TIFF.
                        multiPageImage = (Image)imageJPEG.ConvertFrom(response_.ScanData.Value);
                        switch (format)
                        {
                            case "jfif":
                                multiPageImage.Save(pagePath, ImageFormat.Jpeg);
                                break;
                            case "dib":
                                multiPageImage.Save(pagePath, ImageFormat.Bmp);
                                break;
                            case "png":
                                multiPageImage.Save(pagePath, ImageFormat.Png);
                                break;
                            default:
                                multiPageImage.Save(pagePath, ImageFormat.Tiff);
                                break;
                        }

                        multiPageImage.Dispose();
                        multiPageImage = null;
                    }
                }
            }
            catch (FaultException faultException)
            {
                // These two subcodes mark the end of the job's images and end the loop normally;
                // any other fault propagates to Scan.
                if (!faultException.Code.SubCode.Name.Equals("ClientErrorNoImagesAvailable") && !faultException.Code.SubCode.Name.Equals("ClientErrorJobIdNotFound"))
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any other error cancels the job on the device, ignoring a failed cancel, then
                // rethrows so Scan can report the failure.
                try
                {
                    var reqCancel = new CancelJobRequest();
                    reqCancel.CancelJobRequest1 = new CancelJobRequestType();
                    reqCancel.CancelJobRequest1.JobId = jobID;
                    client.CancelJob(reqCancel);
                }
                catch
                {

                }
                throw ex;
            }
            finally
            {
                // Releases the multi-page TIFF image; single-page images were already disposed and
                // set to null inside the loop.
                if (multiPageImage != null)
                {
                    multiPageImage.Dispose();
                }
            }

            // Reached only through the end-of-images fault, since the loop itself never breaks.
            return sheetcounter;
        }

        /// <summary>
        /// Resolves both the base folder and the candidate to absolute paths and compares their
        /// prefixes without regard to case. The trailing separator keeps a sibling folder such as
        /// Oki2 from matching. For example, .../Oki/../x.pdf resolves to .../ftpdmsa/x.pdf and is
        /// rejected. Any exception during path resolution gives false.
        /// </summary>
        private bool IsInsideFtpFolder(string path)
        {
            try
            {
                string baseFolder = Path.GetFullPath(ftpPath);
                if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFolder += Path.DirectorySeparatorChar;
                }
                return Path.GetFullPath(path).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a GetScannerElements request naming one element in the scan schema namespace;
        /// Connect asks for ScannerConfiguration and Scan for DefaultScanTicket.
        /// </summary>
        private GetScannerElementsRequest getRequestType(string requestType)
        {
            var request = new GetScannerElementsRequest();
            request.GetScannerElementsRequest1 = new GetScannerElementsRequestType();
            request.GetScannerElementsRequest1.RequestedElements = new RequestedScannerElementsType();
            request.GetScannerElementsRequest1.RequestedElements.Name = new XmlQualifiedName[] { new XmlQualifiedName(requestType, NAME_SPACE) };
            return request;
        }

        /// <summary>
        /// Posts Params as form data to DeviceWebService followed by the tag's enum name, and reads
        /// the reply as JSON into a ResponseModel. On any exception it returns GenericError with
        /// the full exception text as the message. The local client here is a WebClient, separate
        /// from the scanner client field.
        /// </summary>
        public ResponseModel PostMethod(RequestTags RequestTag, NameValueCollection Params)
        {
            ResponseModel r = new ResponseModel();
            try
            {
                using (var client = new WebClient())
                {
                    var response = client.UploadValues(DeviceWebService + RequestTag.ToString(), Params);
                    // ASCII decoding turns any byte above 127 into a question mark before the JSON
                    // is parsed.
                    r = JsonConvert.DeserializeObject<ResponseModel>(Encoding.ASCII.GetString(response));
                    Console.WriteLine(r.status);
                    return r;
                }
            }
            catch (Exception ex)
            {
                r.status = StatusCode.GenericError;
                r.message = ex.ToString();
            }
            return r;
        }

        /// <summary>
        /// Logs in to the device's output-management service as a local administrator. It then
        /// either switches the lock screen to a web browser page at ServerURL with access control
        /// on, or back to the login screen with access control off. It never throws: errors go into
        /// Result, and the return value is the step log followed by Result, with entries joined by
        /// the two characters backslash and n rather than line breaks.
        /// </summary>
        public static string SetLockScreen(string ipAddress, string adminUsername, string password, string ServerURL, bool UseWebBrowser)
        {
            string Result = "";
            string log = "Starting SetLockScreen\\n";
            try
            {
                string SessionID;
                string ExtendedErrorDetail;
                BRAVENOR.UniFlow.OKI.OKI.xSP2.ErrorReasonType? ErrorReason;

                BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType adminUserID = new BRAVENOR.UniFlow.OKI.OKI.xSP2.UserIDType();
                adminUserID.userName = adminUsername;
                adminUserID.userType = BRAVENOR.UniFlow.OKI.OKI.xSP2.UserType.Local;

                log += "Creating client\\n";
                BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortTypeClient sp = new BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortTypeClient();
                // Endpoint path of the output-management service on the device.
                string Url = "http://" + ipAddress + "/sXP2/OutputManagement";
                log += "Server URL - " + Url + "\\n";
                try
                {
                    sp = new BRAVENOR.UniFlow.OKI.OKI.xSP2.OutputManagementPortTypeClient();
                    sp.Endpoint.Address = new EndpointAddress(Url);
                    log += "Client created\\n";
                }
                catch (Exception ex)
                {
                    // A failed client creation fills Result, which skips every device call below.
                    Result += "Error creating client\\n";
                    Result += "URL - " + Url + "\\n";
                    Result += ex.Message;
                }

                if (Result == "")
                {
                    BRAVENOR.UniFlow.OKI.OKI.xSP2.WebBrowserSettingsType WebBrowserSettings = new BRAVENOR.UniFlow.OKI.OKI.xSP2.WebBrowserSettingsType();
                    WebBrowserSettings.name = "uniFLOW Secure Print";
                    WebBrowserSettings.url = ServerURL;
                    // The same browser settings object is sent in both branches, including the
                    // unlock call that selects the login screen.
                    WebBrowserSettings.timeout = 1;

                    // A one-element parameter list for the /AccessControl group.
                    // boolValueSpecified makes the serializer include boolValue, which each branch
                    // sets just before its call.
                    BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType[] accessControlParameter = new BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType[1];
                    BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterErrorDetailType[] parameterErrors;
                    BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType accessControlElement = new BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterType();
                    accessControlElement.name = "/AccessControlEnabled";
                    accessControlElement.boolValueSpecified = true;
                    accessControlParameter[0] = accessControlElement;

                    log += "Performing login\\n";
                    // Every later call needs the SessionID from this login; a failed login skips
                    // them all and reports the returned ErrorReason.
                    if (sp.login(adminUserID, password, out ErrorReason, out SessionID, out ExtendedErrorDetail))
                    {
                        log += "Login OK. SessionID " + SessionID.ToString() + "\\n";

                        if (UseWebBrowser)
                        {
                            log += "Locking device\\n";
                            log += "Calling setScreenLockSettings\\n";
                            //Enable Web Browser Screen
                            if (!sp.setScreenLockSettings(SessionID, BRAVENOR.UniFlow.OKI.OKI.xSP2.LockScreenType.WebBrowser, WebBrowserSettings, out ErrorReason))
                            {
                                // A failed lock-screen change is recorded but does not stop the
                                // access-control call that follows.
                                Result += "Error setting LockScreen to WebBrowser - " + ErrorReason.ToString();
                            }

                            //Enable access control
                            accessControlElement.boolValue = true;
                            log += "Calling setDeviceParamaters\\n";
                            if (!sp.setDeviceParameters(SessionID, "/AccessControl", accessControlParameter, out ErrorReason, out parameterErrors))
                            {
                                // Result is assigned here rather than appended, so it replaces any
                                // earlier lock-screen error text; each parameter error is then
                                // added with its name and reason.
                                Result = "Error setting AccessControl parameter\\n";
                                foreach (BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterErrorDetailType err in parameterErrors)
                                {
                                    Result += err.name + " - " + err.errorReason.ToString() + "\\n";
                                }
                            }
                            log += "Locking device complete\\n";
                        }
                        else
                        {
                            log += "Unlocking device\\n";
                            log += "Calling setScreenLockSettings\\n";
                            //Enable Login Screen
                            if (!sp.setScreenLockSettings(SessionID, BRAVENOR.UniFlow.OKI.OKI.xSP2.LockScreenType.LoginScreen, WebBrowserSettings, out ErrorReason))
                            {
                                Result += "Error setting LockScreen to LoginScreen - " + ErrorReason.ToString();
                            }

                            // Unlocking turns access control off using the same parameter array.
                            accessControlElement.boolValue = false;
                            log += "Calling setDeviceParamaters\\n";
                            if (!sp.setDeviceParameters(SessionID, "/AccessControl", accessControlParameter, out ErrorReason, out parameterErrors))
                            {
                                Result = "Error setting AccessControl parameter\\n";
                                foreach (BRAVENOR.UniFlow.OKI.OKI.xSP2.DeviceParameterErrorDetailType err in parameterErrors)
                                {
                                    Result += err.name + " - " + err.errorReason.ToString() + "\\n";
                                }
                            }
                            log += "Unlocking device complete\\n";
                        }
                    }
                    else
                    {
                        // ErrorReason is nullable, so a null value gives an empty reason text.
                        Result = "Error Logging in to device - " + ErrorReason.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any device call is appended after whatever Result already
                // holds.
                Result += "Error setting Screen Lock\\n";
                Result += ex.Message;
            }
            // The log is returned on every path, even after a failure, so callers can see how far
            // the steps got.
            return log + "\\n" + Result;
        }
    }
}
