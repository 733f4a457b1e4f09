using System;
using DRADANOR.Common;
using KONICAMINOLTA.OpenAPISDK.SequenceScanLibrary.Facade;

namespace ScanToSimsServer
{
    /// <summary>
    /// The web side of the Konica Minolta (and Develop) scan browser application. The panel's
    /// browser shows Embedded/KM|Develop/SelectAndScan.aspx inside an OpenAPI session; this class
    /// sends that session's requests to the device: the Start key on or off, and the scan job. The
    /// device sends the scan by FTP to the given folder, with the file name in the job's control
    /// file (DMSAFILENAME), which the service's KMScanBrowserService uses to rename the file.
    /// </summary>
    public class KMScanBrowserServiceWeb
    {
        public static KMScanBrowserServiceWeb serviceInstance = new KMScanBrowserServiceWeb();

        public void ChangeStartKeyforScanning(string ipAddress, string sessionID, bool enable)
        {
            StartKeyControlRequest request = new StartKeyControlRequest();
            request.SessionID = sessionID;
            request.Enable = enable;
            request.Send(ipAddress);
        }

        public void StartScanJob(string ipAddress, string sessionID, string fileName, string ftpAddress, string ftpPort, string folder,
            bool duplex, ScanToSIMSEnums.ColourMode colourMode, ScanToSIMSEnums.ResolutionsKM resolution, bool isMailMerge, bool rotate)
        {
            StartScanJobRequest request = new StartScanJobRequest();
            request.SessionID = sessionID;
            request.FtpAddress = ftpAddress;
            request.FtpPort = int.Parse(ftpPort);
            request.FtpFolder = folder;
            // Mail-merge pages go as TIFF, like the other makes' mail-merge scans.
            request.FileType = isMailMerge ? ScanFileType.TIFF : ScanFileType.PDF;
            request.Duplex = duplex;
            request.Colour = colourMode == ScanToSIMSEnums.ColourMode.Colour;
            request.Resolution = resolution.ToDescription();
            request.Rotate = rotate;
            request.ControlFileItems.Add("DMSAFILENAME", fileName);
            if (!request.Send(ipAddress))
            {
                throw new Exception("The device did not accept the scan job.");
            }
        }
    }
}
