namespace ScanToSimsServer.Embedded.Oki
{
    /// <summary>
    /// Status of a device web service call (ResponseModel.status), as the Oki and Kodak scan
    /// services set it and the devices' JSON answers carry it.
    /// </summary>
    public enum StatusCode
    {
        Success,
        Failure,
        GenericError,
        DeviceConnected,
        DeviceNotConnected,
        DeviceNotAvailable,
        SettingsApplied,
        SettingsNotApplied,
        WebserviceIsAvailable
    }

    /// <summary>
    /// The device web service's requests; the name is the last part of the request URL.
    /// </summary>
    public enum RequestTags
    {
        Hello,
        NewSession,
        Connect,
        Scan,
        SaveConfig
    }
}
