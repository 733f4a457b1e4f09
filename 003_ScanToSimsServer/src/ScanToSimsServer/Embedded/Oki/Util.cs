/*
 * Keeps Oki device registrations in one XML file beside the application and drives a device's
 * screen lock through its web service client. The save, delete and read methods all load the file
 * named by filePath, which has a Devices root holding Device elements keyed by an IpAddress
 * attribute. Passwords pass through encrypt before they are written and through decrypt when they
 * are read, and both calls use the same key string, so the two must stay paired. Most methods
 * swallow exceptions: a failure before Save leaves the file as it was, and a failed read returns
 * empty or partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.ServiceModel;
using BRAVENOR.UniFlow.OKI.OKI.xSP2;
using xSP2 = BRAVENOR.UniFlow.OKI.OKI.xSP2;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace ScanToSimsServer.Embedded.Oki
{
    public class Util
    {
        /// <summary>
        /// Every method here uses this path, so all registrations for a deployment live in one file
        /// in the application's base directory.
        /// </summary>
        private static string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\OkiDeviceInfo.xml";

        public static void SaveDeviceInfoInXml(string ipAddress, string username, string password, string appURL, string isLocked)
        {
            try
            {
                // The password is encrypted before either branch runs, so both the update path and
                // the new-file path store only the Base64 cipher text.
                password = encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER");
                XElement root = XElement.Load(filePath);
                // Casting the attribute to string gives null when the attribute is missing, so a
                // Device without IpAddress never matches and does not throw.
                IEnumerable<XElement> devices =
                from dev in root.Elements("Device")
                where (string)dev.Attribute("IpAddress") == ipAddress
                select dev;
                if (devices.Count() > 0)
                {
                    // Only the first matching Device is updated because of the break. AdminUser is
                    // not rewritten, so a new user name for an existing IP is not stored.
                    foreach (XElement device in devices)
                    {
                        // If a child element is missing, Element returns null and ReplaceNodes
                        // throws. The general catch then swallows the exception and root.Save is
                        // never reached, so nothing changes on disk.
                        device.Element("Password").ReplaceNodes(password);
                        device.Element("ApplicationURL").ReplaceNodes(appURL);
                        device.Element("LockConfiguration").ReplaceNodes(isLocked);
                        break;
                    }
                }
                else
                {
                    root.Add(new XElement("Device",
                             new XAttribute("IpAddress", ipAddress),
                             new XElement("AdminUser", username),
                             new XElement("Password", password),
                             new XElement("ApplicationURL", appURL),
                             new XElement("LockConfiguration", isLocked)));
                }
                root.Save(filePath);
            }
            catch (FileNotFoundException e)  //xml file doesn't exist
            {
                try
                {
                    // A missing file is created from scratch with a Devices root that holds only
                    // this device; any failure here is ignored.
                    XElement root = new XElement("Devices",
                             new XElement("Device",
                             new XAttribute("IpAddress", ipAddress),
                             new XElement("AdminUser", username),
                             new XElement("Password", password),
                             new XElement("ApplicationURL", appURL),
                             new XElement("LockConfiguration", isLocked)));

                    File.WriteAllText(filePath, root.ToString());
                }
                catch { }
            }
            catch (Exception ex)
            {
            }
        }

        public static void DeleteDeviceInfo(string ipAddress)
        {
            try
            {
                XElement root = XElement.Load(filePath);
                // Every Device whose IpAddress matches is removed, not just the first. With no
                // match, the file is saved unchanged.
                root.Elements("Device").Where(dev => (string)dev.Attribute("IpAddress") == ipAddress).DescendantsAndSelf().Remove();
                root.Save(filePath);
            }
            catch (Exception ex)
            {
            }
        }

        public static string SetLockScreen(string ipAddress, string adminUsername, string password, string ServerURL, bool UseWebBrowser)
        {
            string errors = "";
            // The "\\n" in these literals is a backslash followed by n, not a line break, so the
            // returned text contains those two characters between entries.
            string log = "Starting SetLockScreen\\n";
            try
            {
                string sessionId;
                string SessionGUID;

                xSP2.UserIDType UserID = new xSP2.UserIDType();
                UserID.userName = adminUsername;
                UserID.userType = xSP2.UserType.Local;

                log += "Creating client\\n";
                ErrorReasonType? ErrorReason = null;

                xSP2.OutputManagementPortTypeClient oc = new xSP2.OutputManagementPortTypeClient();

                // This is the device's own endpoint. It differs from the ServerURL parameter only
                // by case; the parameter is the page the lock screen opens.
                string serverURL = "http://" + ipAddress + "/sXP2/OutputManagement";
                log += "Server URL - " + serverURL + "\\n";

                try
                {
                    // A failure creating the client or parsing the address is recorded in errors,
                    // which skips the login below.
                    oc = new xSP2.OutputManagementPortTypeClient();

                    oc.Endpoint.Address = new EndpointAddress(serverURL);
                    log += "Client created\\n";
                }
                catch (System.Exception ex)
                {
                    errors += "Error creating client\\n";
                    errors += "URL - " + serverURL + "\\n";
                    errors += ex.Message;
                }

                if (errors == "")
                {
                    // The same settings object is passed with both lock screen types below.
                    xSP2.WebBrowserSettingsType wbs = new xSP2.WebBrowserSettingsType();
                    wbs.name = "uniFLOW Secure Print";
                    wbs.url = ServerURL;
                    wbs.timeout = 1;

                    xSP2.DeviceParameterType[] deviceParameters = new xSP2.DeviceParameterType[1];
                    xSP2.DeviceParameterType dp1 = new xSP2.DeviceParameterType();
                    dp1.name = "/AccessControlEnabled";
                    dp1.boolValueSpecified = true;
                    deviceParameters[0] = dp1;

                    log += "Performing login\\n";

                    // A successful login provides the session id that setScreenLockSettings needs.
                    // On failure ErrorReason gives the cause, and the lock screen is not touched.
                    if (oc.login(UserID, password, out ErrorReason, out sessionId, out SessionGUID))
                    {
                        log += "Login OK. SessionID " + sessionId.ToString() + "\\n";

                        // When UseWebBrowser is true, the lock screen switches to the web page at
                        // ServerURL; when false, it returns to the device's login screen.
                        if (UseWebBrowser)
                        {
                            log += "Locking device\\n";

                            log += "Calling setScreenLockSettings\\n";
                            if (!oc.setScreenLockSettings(sessionId, LockScreenType.WebBrowser, wbs, out ErrorReason))
                            {
                                errors += "Error setting LockScreen to WebBrowser - " + ErrorReason.ToString();
                            }
                            log += "Locking device complete\\n";
                        }
                        else
                        {
                            log += "Unlocking device\\n";

                            log += "Calling setScreenLockSettings\\n";
                            if (!oc.setScreenLockSettings(sessionId, LockScreenType.LoginScreen, wbs, out ErrorReason))
                            {
                                errors += "Error setting LockScreen to LoginScreen - " + ErrorReason.ToString();
                            }

                            log += "Locking device complete\\n";
                        }
                    }
                    else
                    {
                        // This assigns rather than appends; errors is always empty at this point,
                        // because the block runs only when errors == "".
                        errors = "Error Logging in to device - " + ErrorReason.ToString();
                    }
                }
            }
            catch (System.Exception ex)
            {
                errors += "Error setting Screen Lock\\n";
                errors += ex.Message;
            }

            // On success errors is empty, so the result ends with the separator and no error text.
            // Nothing is thrown to the caller, so the outcome is known only from this text.
            return log + "\\n" + errors;
        }

        public static List<DeviceRegistrationInfo> GetAllDeviceInfoFromXml()
        {
            string ipAddress, username, password, appURL;
            string isDeviceLocked = "";
            List<DeviceRegistrationInfo> deviceInfoList = new List<DeviceRegistrationInfo>();
            try
            {
                XElement root = XElement.Load(filePath);
                foreach (XElement device in root.Elements("Device"))
                {
                    // These lookups assume every field exists. A missing field or a failed decrypt
                    // throws, and the catch then returns the devices read before that one.
                    ipAddress = device.Attribute("IpAddress").Value;
                    password = decrypt(device.Element("Password").Value, "ENCRYPTION_KEY_PLACEHOLDER");
                    username = device.Element("AdminUser").Value;
                    appURL = device.Element("ApplicationURL").Value;
                    isDeviceLocked = device.Element("LockConfiguration").Value;

                    deviceInfoList.Add(new DeviceRegistrationInfo(ipAddress, username, password, appURL, isDeviceLocked));
                }
                return deviceInfoList;

            }
            catch (Exception ex)
            {
                return deviceInfoList;
            }
        }

        public static void GetDeviceInfoFromXml(string ipAddress, out string adminUsername, out string password, out string appURL, out string isLocked)
        {
            // Every out value starts empty, so an unknown IP or a failed load returns four empty
            // strings.
            password = "";
            adminUsername = "";
            appURL = "";
            isLocked = "";
            try
            {
                XElement root = XElement.Load(filePath);
                IEnumerable<XElement> devices =
                      from dev in root.Elements("Device")
                      where (string)dev.Attribute("IpAddress") == ipAddress
                      select dev;

                foreach (XElement device in devices)
                {
                    // The fields are read in this order. If a later lookup throws, the earlier
                    // outs keep their values and the rest stay empty.
                    password = decrypt(device.Element("Password").Value, "ENCRYPTION_KEY_PLACEHOLDER");
                    adminUsername = device.Element("AdminUser").Value;
                    appURL = device.Element("ApplicationURL").Value;
                    isLocked = device.Element("LockConfiguration").Value;
                    break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static bool FileExists()
        {
            try
            {
                // File.Exists itself returns false for bad paths or missing permissions rather
                // than throwing.
                return File.Exists(filePath);
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public static string encrypt(string text, string encryptionKey)
        {
            // AES in CBC mode, with the padded buffered cipher's default PKCS7 padding; decrypt
            // reverses this only when given the same key string.
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()));
            var inputBytes = Encoding.UTF8.GetBytes(text);
            var keyBytes = Encoding.UTF8.GetBytes(encryptionKey);

            // The key is the first 16 UTF-8 bytes of encryptionKey, zero-padded if shorter. A
            // 5-byte key gets 11 zero bytes, and a 20-byte key loses its last 4, so keys sharing a
            // 16-byte prefix encrypt alike.
            var key = new byte[16];
            int length = keyBytes.Length;
            if (length > key.Length) { length = key.Length; }
            Array.Copy(keyBytes, key, length);
            var keyParameter = new KeyParameter(key);
            cipher.Init(true, keyParameter);
            // Padding rounds the output up to whole 16-byte blocks and adds a full block when the
            // input is already aligned: 5 bytes give 16, and 16 bytes give 32.
            var outputSize = cipher.GetOutputSize(inputBytes.Length);
            var cipherText = new byte[outputSize];
            var processLength = cipher.ProcessBytes(inputBytes, 0, inputBytes.Length, cipherText, 0);
            processLength += cipher.DoFinal(cipherText, processLength);
            // processLength counts the bytes actually written; the copy trims any unused tail so
            // the Base64 covers only cipher text.
            if (processLength < outputSize)
            {
                var truncatedCipherText = new byte[processLength];
                Array.Copy(cipherText, 0, truncatedCipherText, 0, processLength);
                cipherText = truncatedCipherText;
            }
            return Convert.ToBase64String(cipherText);
        }

        public static string decrypt(string text, string password)
        {
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()));
            // FromBase64String throws FormatException on text that is not Base64, and a wrong key
            // usually fails the padding check in DoFinal; the reading methods above catch both.
            var inputBytes = Convert.FromBase64String(text);
            var keyBytes = Encoding.UTF8.GetBytes(password);

            // The key is derived exactly as in encrypt. A change to one derivation must be made to
            // the other, or stored passwords can no longer be decrypted.
            var key = new byte[16];
            int length = keyBytes.Length;
            if (length > key.Length) { length = key.Length; }
            Array.Copy(keyBytes, key, length);
            var keyParameter = new KeyParameter(key);
            cipher.Init(false, keyParameter);
            // For decryption this size is only an upper bound, because padding is stripped. For
            // example, 32 cipher bytes from a 16-byte password give 16 bytes of plain text, and
            // the copy below trims the buffer to that length.
            var outputSize = cipher.GetOutputSize(inputBytes.Length);
            var plainText = new byte[outputSize];
            var processLength = cipher.ProcessBytes(inputBytes, 0, inputBytes.Length, plainText, 0);
            processLength += cipher.DoFinal(plainText, processLength);
            if (processLength < outputSize)
            {
                var truncatedPlainText = new byte[processLength];
                Array.Copy(plainText, 0, truncatedPlainText, 0, processLength);
                plainText = truncatedPlainText;
            }
            return Encoding.UTF8.GetString(plainText);
        }
    }
}
