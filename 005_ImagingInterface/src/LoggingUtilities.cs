using System.Diagnostics;

namespace LoggingUtilities
{
    public enum Source
    {
        Scanner
    }

    public enum MessageType
    {
        Error,
        Warning
    }

    /// <summary>
    /// Writes messages of the imaging functions to the trace listeners (the debugger, or what the
    /// program's config adds), marked with the device's MAC address and the source.
    /// </summary>
    public static class LogFunctions
    {
        public static void Log(string macAddress, Source source, MessageType type, string message)
        {
            string text = string.Format("{0} {1}: {2}", macAddress, source, message);
            if (type == MessageType.Error)
                Trace.TraceError(text);
            else
                Trace.TraceWarning(text);
        }
    }
}
