/*
 * Builds a CreateScanJobRequest for the OkiScanService proxy types by filling its nested scan
 * ticket as callers set properties and call the SetTicket methods. The constructor creates the
 * request path down to the front media side and its scan region. It keeps those two objects in
 * fields so later calls can write into them directly. Each string property trims its value into
 * the request and keeps the untrimmed value for its getter. Most settings are marked MustHonor.
 * Callers read the finished object back from Message.
 */
using System;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;



using System.Xml.Serialization;


using ScanToSimsServer.OkiScanService;


namespace ScanToSimsServer
{
    public class ScanJobTicketCreator
    {
        /// <summary>
        /// Root of the request graph. Every setter and SetTicket method writes into it, either
        /// through the Message property or through this field.
        /// </summary>
        private CreateScanJobRequest message;
        /// <summary>
        /// This is the same instance the constructor places at MediaSides.MediaFront, so Color and
        /// SetTicketResolution change the request through it.
        /// </summary>
        private MediaSideType mediaFront;
        /// <summary>
        /// The constructor shares this object with MediaFront.ScanRegion. SetTicketScanRegion fills
        /// its four parts in place rather than replacing it.
        /// </summary>
        private ScanRegionType scanRegion;
        /// <summary>
        /// Only SetTicketResolution writes this field, making a new pair on each call. The request
        /// sees it through mediaFront.Resolution.
        /// </summary>
        private ResolutionPairExtType resolution;

        /// <summary>
        /// Backing fields keep values exactly as given, so getters return the untrimmed text while
        /// the request holds the trimmed copy.
        /// </summary>
        private String ticketJobName; 
        private String jobOriginatingUserName; 
        private String jobInformation; 

        private String format;
        private String inputSource;
        private String content;
        private String color;

        private String scanIdentifier;
        private String destinationToken;

        public String TicketJobName
        {
            set
            {
                // A new wrapper is made on every set, so a repeated set replaces the earlier name.
                // A null value throws on the next line after the wrapper is assigned. That leaves
                // an empty JobName in the request and the old backing value unchanged.
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobName = new String255ExtType();
                // Example: setting " Batch 7 " puts "Batch 7" into the request, while the getter
                // still returns " Batch 7 ".
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobName.Value = value.ToString().Trim();

                ticketJobName = value;
            }
            get { return ticketJobName; }
        }

        public String JobOriginatingUserName
        {
             set
            {
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobOriginatingUserName = new String255ExtType();
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobOriginatingUserName.Value = value.ToString().Trim();

                jobOriginatingUserName = value;
            }
            get { return jobOriginatingUserName; }
        }

        public String JobInformation
        {
             set
            {
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobInformation = new String255ExtType();
                Message.CreateScanJobRequest1.ScanTicket.JobDescription.JobInformation.Value = value.ToString().Trim();

                jobInformation = value;
            }
            get { return jobInformation; }
        }

        public String Format
        {
             set
            {
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Format = new DocumentFormatType();
                // XmlSerializer writes MustHonor only when MustHonorSpecified is true, so both are
                // set. The same pair recurs on every MustHonor setting below.
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Format.MustHonorSpecified = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Format.MustHonor = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Format.Value = value.ToString().Trim();

                format = value;
            }
            get { return format; }
        }

        public String InputSource
        {
             set
            {
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSource = new DocumentInputSourceType();
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSource.MustHonorSpecified = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSource.MustHonor = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSource.Value = value.ToString().Trim();

                inputSource = value;
            }
            get { return inputSource; }
        }

        public String Content
        {
            set
            {
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ContentType = new ContentTypeTicketType();
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ContentType.MustHonorSpecified = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ContentType.MustHonor = true;
                Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ContentType.Value = value.ToString().Trim();

                content = value;
            }
            get { return content; }
        }

        public String Color
        {
            set
            {
                // Writes through the cached mediaFront, so it reaches the request only while
                // Message still holds the graph built by the constructor.
                mediaFront.ColorProcessing = new ColorJobType();
                mediaFront.ColorProcessing.MustHonorSpecified = true;
                mediaFront.ColorProcessing.MustHonor = true;
                mediaFront.ColorProcessing.Value = value.ToString().Trim();

                color = value;
            }
            get { return color; }
        }

        /// <summary>
        /// Assigning another request here leaves mediaFront and scanRegion pointing into the
        /// constructor's graph. The setters also expect CreateScanJobRequest1, ScanTicket,
        /// JobDescription and DocumentParameters to exist already.
        /// </summary>
        public CreateScanJobRequest Message
        {
            set { message = value; }
            get { return message; }
        }

        /// <summary>
        /// Set on CreateScanJobRequest1 itself, outside the scan ticket, with no MustHonor flag.
        /// DestinationToken below follows the same pattern.
        /// </summary>
        public String ScanIdentifier
        {
            set
            {
                message.CreateScanJobRequest1.ScanIdentifier = new String255ExtType();
                message.CreateScanJobRequest1.ScanIdentifier.Value = value.ToString().Trim();

                scanIdentifier = value;
            }
            get { return scanIdentifier; }
        }

        public String DestinationToken
        {
            set
            {
                message.CreateScanJobRequest1.DestinationToken = new String255ExtType();
                message.CreateScanJobRequest1.DestinationToken.Value = value.ToString().Trim();

                destinationToken = value;
            }
            get { return destinationToken; }
        }

        /// <summary>
        /// Every intermediate object must exist before any setter runs, because the setters
        /// dereference the full path without null checks.
        /// </summary>
        public ScanJobTicketCreator()
        {
            Message = new CreateScanJobRequest();
            Message.CreateScanJobRequest1 = new CreateScanJobRequestType();
            Message.CreateScanJobRequest1.ScanTicket = new ScanTicketType();
            Message.CreateScanJobRequest1.ScanTicket.JobDescription = new JobDescriptionType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters = new DocumentParametersType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.MediaSides = new MediaSidesType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront = new MediaSideType();

            // The front side is created again and stored in a field. This instance replaces the
            // one just assigned and is the one later calls modify.
            mediaFront = new MediaSideType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront = mediaFront;

            // The region is attached after the line above so it lands on mediaFront and not on the
            // replaced side.
            scanRegion = new ScanRegionType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.MediaSides.MediaFront.ScanRegion = scanRegion;
        }

        /// <summary>
        /// InputSize.Item holds either this flag or the DimensionsType from the other overload.
        /// Each call makes a new DocumentInputSizeType, so the overload called last decides.
        /// </summary>
        public void SetTicketInputSize(BoolExtType auto)
        {
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize = new DocumentInputSizeType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.MustHonorSpecified = true;
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.MustHonor = true;
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.Item = auto;
        }

        /// <summary>
        /// Width and height go in unchecked. MustHonor is set on InputSize as a whole, not on each
        /// dimension.
        /// </summary>
        public void SetTicketInputSize(int width, int height)
        {
            DimensionsType specified = new DimensionsType();
            specified.Width = new IntOneExtType();
            specified.Height = new IntOneExtType();

            specified.Width.Value = width;
            specified.Height.Value = height;

            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize = new DocumentInputSizeType();
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.MustHonorSpecified = true;
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.MustHonor = true;
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.InputSize.Item = specified;
        }
        
        /// <summary>
        /// Each of the four parts gets a fresh wrapper marked MustHonor, and the values are copied
        /// without checks.
        /// </summary>
        public void SetTicketScanRegion(int xoffset, int yoffset, int width, int height)
        {
            scanRegion.ScanRegionXOffset= new OffsetExtType();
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
        /// A new pair is built on each call and replaces any earlier resolution on mediaFront.
        /// MustHonor applies to the pair only.
        /// </summary>
        public void SetTicketResolution(int width, int height)
        {
            resolution = new ResolutionPairExtType();

            resolution.Width = new OkiScanService.IntOneExtType();
            resolution.Height = new OkiScanService.IntOneExtType();

            resolution.MustHonorSpecified = true;
            resolution.MustHonor = true;

            resolution.Width.Value = width;
            resolution.Height.Value = height;

            mediaFront.Resolution = resolution;
        }

        /// <summary>
        /// Contrast and brightness share one adjustment type and sharpness uses another. Values are
        /// stored without range checks, and the whole block goes in as Exposure.Item marked
        /// MustHonor.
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

            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Exposure = new ScanExposureType();
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Exposure.MustHonorSpecified = true;
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Exposure.MustHonor = true;
            Message.CreateScanJobRequest1.ScanTicket.DocumentParameters.Exposure.Item = exposure;
        }

        /// <summary>
        /// A new ImagesToTransferType replaces any earlier count, reached through the message field
        /// like ScanIdentifier.
        /// </summary>
        public void SetTicketImagesToTransfer(int imagesToTransfer)
        {
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ImagesToTransfer = new ImagesToTransferType();
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.MustHonorSpecified = true;
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.MustHonor = true;
            message.CreateScanJobRequest1.ScanTicket.DocumentParameters.ImagesToTransfer.Value = imagesToTransfer;
        }
    }
}
