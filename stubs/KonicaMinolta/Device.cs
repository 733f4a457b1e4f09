// Stands in for a Konica Minolta (or Develop) device that the OpenAPI SDK talks to. Plain stand-in: the device at
// each address is played here, in the host's process. It accepts every request, keeps the scan browser
// applications registered on it (in memory) and writes each request it takes, one line a request, to
// App_Data/Devices/KM <address>.txt under the host's folder, where the scan jobs can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.ApplicationInfoNS;

namespace KONICAMINOLTA.OpenAPISDK
{
    internal static class Device
    {
        private static readonly Dictionary<string, ApplicationInfoCollection> applications = new Dictionary<string, ApplicationInfoCollection>();

        // The applications registered on the device at this address.
        internal static ApplicationInfoCollection Applications(string address)
        {
            lock (applications)
            {
                if (!applications.ContainsKey(address))
                {
                    applications[address] = new ApplicationInfoCollection();
                }
                return applications[address];
            }
        }

        internal static void Keep(string address, string request)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Devices");
            Directory.CreateDirectory(folder);
            lock (applications)
            {
                File.AppendAllText(Path.Combine(folder, "KM " + address + ".txt"), DateTime.Now.ToString("s") + " " + request + Environment.NewLine);
            }
        }
    }
}
