/*
 * Assembles a ValidateScanTicketRequest with the same scan ticket layout that ScanJobTicketCreator
 * fills for a job, but without a scan identifier or destination token. Construction builds the
 * request path down to the front media side, attaches a scan region, and keeps both in fields.
 * Property setters and SetTicket methods then write trimmed strings and numeric settings into that
 * graph, mostly flagged MustHonor. The finished request is read back through Message.
 */
using System;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;



using System.Xml.Serialization;


using ScanToSimsServer.OkiScanService;

namespace ScanToSimsServer
{
    public class ValidateScanTicketCreator
    {
        /// <summary>
        /// Holds the request every member fills. Some methods reach it through this field and
        /// others through the Message property, which return the same object.
        /// </summary>
        private ValidateScanTicketRequest message;

        /// <summary>
        /// Points at the object the constructor installs as MediaFront. Color and
        /// SetTicketResolution modify the request only through this reference.
        /// </summary>
        private MediaSideType mediaFront;
        /// <summary>
        /// Attached under MediaFront by the constructor and filled in place by SetTicketScanRegion.
        /// </summary>
        private ScanRegionType scanRegion;
        /// <summary>
        /// Rebuilt by each SetTicketResolution call and hung on mediaFront.Resolution.
        /// </summary>
        private ResolutionPairExtType resolution;

        /// <summary>
        /// Untrimmed copies of what callers assigned, which are what the getters return.
        /// </summary>
        private String ticketJobName;
        private String jobOriginatingUserName;
        private String jobInformation;

        private String format;
        private String inputSource;
        private String content;
        private String color;

        public String TicketJobName
        {
            set
            {
                // The wrapper is created before the value is read. A null assignment therefore
                // throws on the next line, leaving an empty JobName and the previous backing
                // value.
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobName = new String255ExtType();
                // Example: " Scan user " becomes "Scan user" in the request, while
                // JobOriginatingUserName-style getters here still return the padded text.
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobName.Value = value.ToString().Trim();

                ticketJobName = value;
            }
            get { return ticketJobName; }
        }

        public String JobOriginatingUserName
        {
            set
            {
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobOriginatingUserName = new String255ExtType();
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobOriginatingUserName.Value = value.ToString().Trim();

                jobOriginatingUserName = value;
            }
            get { return jobOriginatingUserName; }
        }

        public String JobInformation
        {
            set
            {
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobInformation = new String255ExtType();
                Message.ValidateScanTicketRequest1.ScanTicket.JobDescription.JobInformation.Value = value.ToString().Trim();

                jobInformation = value;
            }
            get { return jobInformation; }
        }

        public String Format
        {
            set
            {
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Format = new DocumentFormatType();
                // MustHonorSpecified must be true for XmlSerializer to emit MustHonor at all.
                // Every MustHonor flag in this class is paired with it.
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Format.MustHonorSpecified = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Format.MustHonor = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Format.Value = value.ToString().Trim();

                format = value;
            }
            get { return format; }
        }

        public String InputSource
        {
            set
            {
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSource = new DocumentInputSourceType();
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSource.MustHonorSpecified = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSource.MustHonor = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSource.Value = value.ToString().Trim();

                inputSource = value;
            }
            get { return inputSource; }
        }

        public String Content
        {
            set
            {
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ContentType = new ContentTypeTicketType();
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ContentType.MustHonorSpecified = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ContentType.MustHonor = true;
                Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ContentType.Value = value.ToString().Trim();

                content = value;
            }
            get { return content; }
        }

        public String Color
        {
            set
            {
                // Reaches the request only through mediaFront, so it depends on Message still
                // holding the graph the constructor built.
                mediaFront.ColorProcessing = new ColorJobType();
                mediaFront.ColorProcessing.MustHonorSpecified = true;
                mediaFront.ColorProcessing.MustHonor = true;
                mediaFront.ColorProcessing.Value = value.ToString().Trim();

                color = value;
            }
            get { return color; }
        }

        /// <summary>
        /// A request assigned here is not linked to mediaFront or scanRegion. It needs
        /// ValidateScanTicketRequest1, ScanTicket, JobDescription and DocumentParameters in place
        /// before any setter is used.
        /// </summary>
        public ValidateScanTicketRequest Message
        {
            set { message = value; }
            get { return message; }
        }

        /// <summary>
        /// The setters dereference this whole path without null checks, so every level is created
        /// up front.
        /// </summary>
        public ValidateScanTicketCreator()
        {
            Message = new ValidateScanTicketRequest();
            Message.ValidateScanTicketRequest1 = new ValidateScanTicketRequestType();
            Message.ValidateScanTicketRequest1.ScanTicket = new ScanTicketType();
            Message.ValidateScanTicketRequest1.ScanTicket.JobDescription = new JobDescriptionType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters = new DocumentParametersType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides = new MediaSidesType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront = new MediaSideType();

            // This second MediaSideType takes the place of the one assigned just above, and it is
            // the instance kept for later writes.
            mediaFront = new MediaSideType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront = mediaFront;

            // Attached after mediaFront is installed so the region belongs to the kept side.
            scanRegion = new ScanRegionType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront.ScanRegion = scanRegion;
        }

        /// <summary>
        /// Only one of automatic sizing or explicit dimensions can sit in InputSize.Item, so a
        /// later call to either overload overwrites this one.
        /// </summary>
        public void SetTicketInputSize(BoolExtType auto)
        {
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize = new DocumentInputSizeType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.MustHonorSpecified = true;
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.MustHonor = true;
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.Item = auto;
        }

        /// <summary>
        /// The dimensions carry no MustHonor of their own; only the enclosing InputSize is flagged.
        /// </summary>
        public void SetTicketInputSize(int width, int height)
        {
            DimensionsType specified = new DimensionsType();
            specified.Width = new IntOneExtType();
            specified.Height = new IntOneExtType();

            specified.Width.Value = width;
            specified.Height.Value = height;

            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize = new DocumentInputSizeType();
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.MustHonorSpecified = true;
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.MustHonor = true;
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.InputSize.Item = specified;
        }

        /// <summary>
        /// Updates the shared region object in place, giving each offset and dimension its own
        /// MustHonor wrapper. Values are not checked.
        /// </summary>
        public void SetTicketScanRegion(int xoffset, int yoffset, int width, int height)
        {
            scanRegion.ScanRegionXOffset = new OffsetExtType();
            scanRegion.ScanRegionXOffset.MustHonorSpecified = true;
            scanRegion.ScanRegionXOffset.MustHonor = true;
            scanRegion.ScanRegionXOffset.Value = xoffset;

            scanRegion.ScanRegionYOffset = new OffsetExtType();
            scanRegion.ScanRegionYOffset.MustHonorSpecified = true;
            scanRegion.ScanRegionYOffset.MustHonor = true;
            scanRegion.ScanRegionYOffset.Value = yoffset;

            scanRegion.ScanRegionWidth = new DimensionExtType();
            scanRegion.ScanRegionWidth.MustHonorSpecified = true;
            scanRegion.ScanRegionWidth.MustHonor = true;
            scanRegion.ScanRegionWidth.Value = width;

            scanRegion.ScanRegionHeight = new DimensionExtType();
            scanRegion.ScanRegionHeight.MustHonorSpecified = true;
            scanRegion.ScanRegionHeight.MustHonor = true;
            scanRegion.ScanRegionHeight.Value = height;
        }

        /// <summary>
        /// Replaces mediaFront.Resolution with a freshly built pair on every call.
        /// </summary>
        public void SetTicketResolution(int width, int height)
        {
            resolution = new ResolutionPairExtType();

            resolution.Width = new OkiScanService.IntOneExtType();
            resolution.Height = new OkiScanService.IntOneExtType();

            // The flag covers the pair as a whole; Width and Height are plain values.
            resolution.MustHonorSpecified = true;
            resolution.MustHonor = true;

            resolution.Width.Value = width;
            resolution.Height.Value = height;

            mediaFront.Resolution = resolution;
        }

        /// <summary>
        /// Contrast and brightness use one adjustment type and sharpness a different one. Values
        /// are not range-checked before the block is set as Exposure.Item.
        /// </summary>
        public void SetTicketExposureSettings(int contrast, int brightness, int sharpness)
        {
            ExposureSettingsType exposure = new ExposureSettingsType();
            exposure.Contrast = new Adjustment1000Type();
            exposure.Brightness = new Adjustment1000Type();
            exposure.Sharpness = new Adjustment100Type();
            exposure.Contrast.Value = contrast;
            exposure.Brightness.Value = brightness;
            exposure.Sharpness.Value = sharpness;

            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Exposure = new ScanExposureType();
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Exposure.MustHonorSpecified = true;
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Exposure.MustHonor = true;
            Message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.Exposure.Item = exposure;
        }

        /// <summary>
        /// Each call installs a new ImagesToTransferType marked MustHonor, discarding any earlier
        /// count.
        /// </summary>
        public void SetTicketImagesToTransfer(int imagesToTransfer)
        {
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ImagesToTransfer = new ImagesToTransferType();
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.MustHonorSpecified = true;
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.MustHonor = true;
            message.ValidateScanTicketRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.Value = imagesToTransfer;
        }
    }
}
