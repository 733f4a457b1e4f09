namespace ScanToSimsServer.Embedded.Kodak
{
    /// <summary>
    /// One Kodak scanner of the device list (DeviceSettings.xml).
    /// </summary>
    public class DeviceSettings
    {
        public string IpAddress { get; set; }
        public string DmsLink { get; set; }
        public string DeviceLocation { get; set; }
    }

    /// <summary>
    /// Field names of a SaveConfig request.
    /// </summary>
    public enum SettingsTags
    {
        DeviceLocation,
        DmsLink,
        IpAddress,
        SleepTime
    }

    /// <summary>
    /// Field names of the Hello and Scan requests.
    /// </summary>
    public enum NameValueTags
    {
        FtpAddress,
        FtpPort,
        VirtualDirectory,
        Filename,
        FileFormat,
        IsDoubleSided,
        ColorMode,
        Resolution
    }
}
