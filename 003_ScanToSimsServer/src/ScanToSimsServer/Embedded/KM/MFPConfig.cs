/*
 * Describes one device: the address and admin password set by the caller, plus the port, SSL flag,
 * model names, MAC suffix and per-function version lists that QueryMFP fills from the device.
 * QueryMFP asks the SDK for the device description and copies its connection and model fields. It
 * then records every version reported under twelve known function names into the matching FuncVer.
 * Finally it checks the highest Setup version against the device and falls back to the newest
 * accepted one. Any exception inside QueryMFP is swallowed, leaving whatever was set so far.
 * FuncVer splits its decimal Highest into integer Major and Minor through static helpers that use
 * the separator captured by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ScanToSimsServer.Embedded.KM
{
    public class MFPConfig
    {
        /// <summary>
        /// Holds one FuncVer per device function; QueryMFP fills each from the entries whose
        /// function name it maps to that field.
        /// </summary>
        public class FV
        {
            /// <summary>
            /// Keeps each distinct version seen for one function as a decimal major.minor, plus the
            /// highest of them. For example, reports of 3.0, 4.1 and 3.0 leave List as [3.0, 4.1]
            /// and Highest as 4.1, so Major is 4 and Minor is 1.
            /// </summary>
            public class FuncVer
            {
                /// <summary>
                /// Starts at 0.0, which reads as Major 0 and Minor 0 until QueryMFP records a
                /// version.
                /// </summary>
                public decimal Highest;
                public List<decimal> List;

                /// <summary>
                /// Integer part of Highest, taken from its string form by GetMajor.
                /// </summary>
                public int Major
                {
                    get
                    {
                        return GetMajor(Highest);
                    }
                }

                /// <summary>
                /// Digits after the point in Highest's string form, so the decimal's scale matters:
                /// 4.1 gives 1, while a value parsed from "4.10" gives 10.
                /// </summary>
                public int Minor
                {
                    get
                    {
                        return GetMinor(Highest);
                    }
                }

                public FuncVer()
                {
                    Highest = 0.0M;
                    List = new List<decimal>();
                }
            }

            /// <summary>
            /// Each field is created here, so every FuncVer is non-null even when the device
            /// reports nothing for it.
            /// </summary>
            public FuncVer Setup = new FuncVer();
            public FuncVer PullPrint = new FuncVer();
            public FuncVer Scan = new FuncVer();
            public FuncVer Authentication = new FuncVer();
            public FuncVer OtherA = new FuncVer();
            public FuncVer ScreenSaver = new FuncVer();
            public FuncVer BrowserLauncher = new FuncVer();
            public FuncVer AuthenticationWithBrowser = new FuncVer();
            public FuncVer ScanWithBrowser = new FuncVer();
            public FuncVer PullPrintWithBrowser = new FuncVer();
            public FuncVer JobManagement = new FuncVer();
            public FuncVer GeneralBrowser = new FuncVer();
        }

        /// <summary>
        /// Set by the caller before QueryMFP; used both for the description query and to build the
        /// setup manager that checks the Setup version.
        /// </summary>
        public string Address;
        public string Password;
        public string OpenAPIUsername;
        public string OpenAPIPassword;
        public string Model;
        public string DisplayModel;
        public string MACAddress;
        public FV FunctionVersion;
        /// <summary>
        /// SSL and Port are overwritten from the device's OpenAPI configuration when the
        /// description query succeeds.
        /// </summary>
        public bool SSL;
        public int Port;
        public bool Checked;
        public int RequestTimeout;
        public int OpenAPIVersionMajor;
        public int OpenAPIVersionMinor;

        /// <summary>
        /// Static and assigned only in the constructor, so it holds the culture of the most
        /// recently constructed MFPConfig. Every FuncVer.Major and Minor read depends on at least
        /// one MFPConfig having been constructed first.
        /// </summary>
        private static string m_Separator;

        /// <summary>
        /// These defaults stand until QueryMFP succeeds: port 50003 with SSL on, "Unknown" for
        /// model, display model and MAC, empty OpenAPI credentials, and all function versions at
        /// 0.0.
        /// </summary>
        public MFPConfig()
        {
            Port = 50003;
            SSL = true;
            Model = "Unknown";
            DisplayModel = "Unknown";
            MACAddress = "Unknown";
            Password = "12345678";
            OpenAPIUsername = string.Empty;
            OpenAPIPassword = string.Empty;
            FunctionVersion = new FV();
            m_Separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            RequestTimeout = 30000;
            OpenAPIVersionMajor = 101;
            OpenAPIVersionMinor = 0;
        }

        /// <summary>
        /// Queries the device at Address for its description and updates the fields only when the
        /// result status string is "1". With any other status nothing changes. Every exception,
        /// including one from an unreachable device, is caught and ignored, so a failed query
        /// leaves the earlier values in place.
        /// </summary>
        public void QueryMFP()
        {
            KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager oddmanager
                = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.DeviceDescriptionManager();

            KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionSettingNS.
                DeviceDescriptionSetting ddsetting = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.
                DeviceDescriptionSettingNS.DeviceDescriptionSetting();

            // Only the IP address is set on the request; the port and SSL fields are read back
            // from the answer rather than supplied.
            ddsetting.IPAddress = Address;

            KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription odevicedescription
                = new KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.DeviceDescription();

            try
            {
                KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.ConnectionResult oconnection =
                    oddmanager.GetDeviceDescription(ddsetting, ref odevicedescription);

                if (oconnection.ResultStatusInfo == "1")
                {
                    // Port, SSL and Model are assigned before any parsing below, so they keep the
                    // device's values even if a later step throws.
                    Port = odevicedescription.Configuration.OpenApiConfiguration.PortNo;
                    SSL = odevicedescription.Configuration.OpenApiConfiguration.Ssl;
                    Model = odevicedescription.Configuration.DeviceConfiguration.ProductName;

                    // The MAC address is taken as the last hyphen-separated part of the UDN: for
                    // "a-b-c" it is "c". A UDN with no hyphen is kept whole.
                    string[] sarray = odevicedescription.device.UDN.Split('-');
                    MACAddress = sarray[sarray.Length - 1];

                    // DisplayModel drops the vendor prefix, with or without the space and compared
                    // in upper case, then trims. For example, "<prefix> ABC" becomes "ABC".
                    DisplayModel = Model;
                    if (DisplayModel.ToUpper().StartsWith("KONICA MINOLTA"))
                    {
                        DisplayModel = DisplayModel.Substring("KONICA MINOLTA".Length);
                    }
                    else if (DisplayModel.ToUpper().StartsWith("KONICAMINOLTA"))
                    {
                        DisplayModel = DisplayModel.Substring("KONICAMINOLTA".Length);
                    }
                    
                    DisplayModel = DisplayModel.Trim();

                    // ArraySize arrives as a string and is parsed. A null External section or a
                    // zero size skips the version scan. A non-numeric size throws, which abandons
                    // the rest of the query, including the Setup check.
                    if (odevicedescription.External != null && int.Parse(odevicedescription.External.FunctionInfoList.ArraySize) > 0)
                    {
                        // Each entry is matched to one FuncVer by exact, case-sensitive name, and
                        // unknown names are ignored. Every branch applies the same three-step
                        // update, commented here for Scan.
                        foreach (KONICAMINOLTA.OpenAPISDK.SequenceCommonLibrary.IF.DeviceDescriptionNS.FunctionInfo func in odevicedescription.External.FunctionInfoList.FunctionInfo)
                        {
                            if (func.FunctionName == "Scan to Application with JobTicket")
                            {
                                try
                                {
                                    // Builds "major.minor" from the two parts, parses it with the
                                    // invariant culture and rounds to two decimals; major 4 and
                                    // minor 1 give 4.1. A part that does not parse throws, and
                                    // only that entry is skipped by the inner catch.
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);

                                    // The first recorded version becomes Highest directly,
                                    // replacing the 0.0 default even when it is not greater.
                                    if (FunctionVersion.Scan.List.Count == 0)
                                    {
                                        FunctionVersion.Scan.Highest = d;
                                    }

                                    // List keeps each parsed value once, however many entries
                                    // report it.
                                    if (!FunctionVersion.Scan.List.Contains(d))
                                    {
                                        FunctionVersion.Scan.List.Add(d);
                                    }
                                    // After the first entry Highest can only rise, so it ends as
                                    // the largest value in List.
                                    if (d > FunctionVersion.Scan.Highest)
                                    {
                                        FunctionVersion.Scan.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "PullPrint")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.PullPrint.List.Count == 0)
                                    {
                                        FunctionVersion.PullPrint.Highest = d;
                                    }

                                    if (!FunctionVersion.PullPrint.List.Contains(d))
                                    {
                                        FunctionVersion.PullPrint.List.Add(d);
                                    }
                                    if (d > FunctionVersion.PullPrint.Highest)
                                    {
                                        FunctionVersion.PullPrint.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "Authentication")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.Authentication.List.Count == 0)
                                    {
                                        FunctionVersion.Authentication.Highest = d;
                                    }

                                    if (!FunctionVersion.Authentication.List.Contains(d))
                                    {
                                        FunctionVersion.Authentication.List.Add(d);
                                    }
                                    if (d > FunctionVersion.Authentication.Highest)
                                    {
                                        FunctionVersion.Authentication.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "OtherA")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.OtherA.List.Count == 0)
                                    {
                                        FunctionVersion.OtherA.Highest = d;
                                    }

                                    if (!FunctionVersion.OtherA.List.Contains(d))
                                    {
                                        FunctionVersion.OtherA.List.Add(d);
                                    }
                                    if (d > FunctionVersion.OtherA.Highest)
                                    {
                                        FunctionVersion.OtherA.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "Setup")
                            {
                                // Versions reported as "Setup" feed the device check after the
                                // loop, which may lower Setup.Highest again.
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.Setup.List.Count == 0)
                                    {
                                        FunctionVersion.Setup.Highest = d;
                                    }

                                    if (!FunctionVersion.Setup.List.Contains(d))
                                    {
                                        FunctionVersion.Setup.List.Add(d);
                                    }
                                    if (d > FunctionVersion.Setup.Highest)
                                    {
                                        FunctionVersion.Setup.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "Scan to Application with Browser")
                            {
                                // The browser variant is kept in ScanWithBrowser, separate from
                                // the job-ticket scan stored in Scan.
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.ScanWithBrowser.List.Count == 0)
                                    {
                                        FunctionVersion.ScanWithBrowser.Highest = d;
                                    }

                                    if (!FunctionVersion.ScanWithBrowser.List.Contains(d))
                                    {
                                        FunctionVersion.ScanWithBrowser.List.Add(d);
                                    }
                                    if (d > FunctionVersion.ScanWithBrowser.Highest)
                                    {
                                        FunctionVersion.ScanWithBrowser.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "PullPrint with Browser")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.PullPrintWithBrowser.List.Count == 0)
                                    {
                                        FunctionVersion.PullPrintWithBrowser.Highest = d;
                                    }

                                    if (!FunctionVersion.PullPrintWithBrowser.List.Contains(d))
                                    {
                                        FunctionVersion.PullPrintWithBrowser.List.Add(d);
                                    }
                                    if (d > FunctionVersion.PullPrintWithBrowser.Highest)
                                    {
                                        FunctionVersion.PullPrintWithBrowser.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                                
                            }
                            else if (func.FunctionName == "Authentication with Browser")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.AuthenticationWithBrowser.List.Count == 0)
                                    {
                                        FunctionVersion.AuthenticationWithBrowser.Highest = d;
                                    }

                                    if (!FunctionVersion.AuthenticationWithBrowser.List.Contains(d))
                                    {
                                        FunctionVersion.AuthenticationWithBrowser.List.Add(d);
                                    }
                                    if (d > FunctionVersion.AuthenticationWithBrowser.Highest)
                                    {
                                        FunctionVersion.AuthenticationWithBrowser.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "Browser Launcher")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.BrowserLauncher.List.Count == 0)
                                    {
                                        FunctionVersion.BrowserLauncher.Highest = d;
                                    }

                                    if (!FunctionVersion.BrowserLauncher.List.Contains(d))
                                    {
                                        FunctionVersion.BrowserLauncher.List.Add(d);
                                    }
                                    if (d > FunctionVersion.BrowserLauncher.Highest)
                                    {
                                        FunctionVersion.BrowserLauncher.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "ScreenSaver")
                            {
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.ScreenSaver.List.Count == 0)
                                    {
                                        FunctionVersion.ScreenSaver.Highest = d;
                                    }

                                    if (!FunctionVersion.ScreenSaver.List.Contains(d))
                                    {
                                        FunctionVersion.ScreenSaver.List.Add(d);
                                    }
                                    if (d > FunctionVersion.ScreenSaver.Highest)
                                    {
                                        FunctionVersion.ScreenSaver.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "JobManegement")
                            {
                                // Entries named exactly "JobManegement" fill the JobManagement
                                // field.
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.JobManagement.List.Count == 0)
                                    {
                                        FunctionVersion.JobManagement.Highest = d;
                                    }

                                    if (!FunctionVersion.JobManagement.List.Contains(d))
                                    {
                                        FunctionVersion.JobManagement.List.Add(d);
                                    }
                                    if (d > FunctionVersion.JobManagement.Highest)
                                    {
                                        FunctionVersion.JobManagement.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (func.FunctionName == "BrowserGeneral")
                            {
                                // BrowserGeneral is the last name checked. An entry matching none
                                // of the twelve names leaves every FuncVer untouched.
                                try
                                {
                                    decimal d = Math.Round(decimal.Parse(func.FunctionVersion.Major.ToString()
                                        + "." + func.FunctionVersion.Minor.ToString(), CultureInfo.InvariantCulture), 2);
                                    if (FunctionVersion.GeneralBrowser.List.Count == 0)
                                    {
                                        FunctionVersion.GeneralBrowser.Highest = d;
                                    }

                                    if (!FunctionVersion.GeneralBrowser.List.Contains(d))
                                    {
                                        FunctionVersion.GeneralBrowser.List.Add(d);
                                    }
                                    if (d > FunctionVersion.GeneralBrowser.Highest)
                                    {
                                        FunctionVersion.GeneralBrowser.Highest = d;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }


                    // The Setup version chosen above is now checked against the device through a
                    // setup manager built from Address.
                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManager mCM = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.MainControlManager(Address);

                    KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion functionVersion = new KONICAMINOLTA.OpenAPISDK.SequenceSetupLibrary.IF.Common.FunctionVersionNS.FunctionVersion();

                    // Major and Minor come from Setup.Highest, which reads as 0 and 0 when the
                    // device reported no Setup function. ApplicationType is a fixed "6".
                    functionVersion.Major = FunctionVersion.Setup.Major.ToString();
                    functionVersion.Minor = FunctionVersion.Setup.Minor.ToString();
                    functionVersion.Special = String.Empty;
                    functionVersion.ApplicationType = "6";

                    // If the highest Setup version is refused, the versions are tried in ascending
                    // order, and each accepted one overwrites Highest. Highest therefore ends at
                    // the largest accepted version, or keeps its value if none is accepted. For
                    // example, List [2.0, 3.1, 4.0] with 4.0 refused and the others accepted
                    // leaves Highest at 3.1.
                    if (!mCM.IsSupportedFunctionVersion(functionVersion))
                    {
                        // Sorting is in place, so Setup.List stays in ascending order for any
                        // later reader.
                        FunctionVersion.Setup.List.Sort();
                        foreach (decimal version in FunctionVersion.Setup.List)
                        {
                            // The "0.0" format writes one decimal in the current culture, so the
                            // split uses m_Separator. For example, 3.1 becomes "3.1" or "3,1",
                            // giving Major "3" and Minor "1".
                            string s = String.Format("{0:0.0}", version);

                            functionVersion.Major = s.Substring(0, s.IndexOf(m_Separator));
                            functionVersion.Minor = s.Substring(s.IndexOf(m_Separator) + 1);

                            if (mCM.IsSupportedFunctionVersion(functionVersion))
                            {
                                FunctionVersion.Setup.Highest = version;
                            }
                        }
                    }

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formats with the current culture, changes its separator to "." and returns the digits
        /// before it, or the whole value when there is no fraction. For example, 4.1 gives 4 and 5
        /// gives 5.
        /// </summary>
        private static int GetMajor(decimal val)
        {
            string s = val.ToString();

            if (s.Contains(m_Separator))
            {
                s = s.Replace(m_Separator, ".");
            }

            if (s.Contains("."))
            {
                return int.Parse(s.Substring(0, s.IndexOf(".")));
            }
            else
            {
                return int.Parse(s);
            }
        }

        /// <summary>
        /// Uses the same normalised string and returns the digits after the point as an integer, or
        /// 0 for a whole number. For example, 4.1 gives 1, 4.25 gives 25 and 5 gives 0.
        /// </summary>
        private static int GetMinor(decimal val)
        {
            string s = val.ToString();

            if (s.Contains(m_Separator))
            {
                s = s.Replace(m_Separator, ".");
            }

            if (s.Contains("."))
            {
                return int.Parse(s.Substring(s.IndexOf(".") + 1));
            }
            else
            {
                return 0;
            }
        }
    }
}
