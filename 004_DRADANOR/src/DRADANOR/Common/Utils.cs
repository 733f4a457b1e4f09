/*
 * Static helpers used across the application: lenient string parsing, reading and writing
 * name/value rows in a Params table, AES text encryption and decryption, enum listing and
 * description lookup, reading a database list from an INI file, a license check and sending email
 * over SMTP. The license check reads its expiry values from the same Params table and turns them
 * into dates through decrypt, so the values stored there must be text that decrypt can recover.
 * Most methods catch every exception and fall back to a default, empty or false result instead of
 * throwing, so callers can only detect failure from the return value. ReadConnectIniForMultipleDBs
 * builds SIMSDBInfo objects, and the email method reports failure through its out parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Data.SqlClient;

using Chilkat;

namespace DRADANOR.Common
{
    /// <summary>
    /// Holds no state; every member is static, and SafeStrToBoolean and ToDescription are extension
    /// methods, on string and Enum.
    /// </summary>
    public static class Utils
    {
        public const string DMSASIMSDBDefault = "DMSASIMSDBDefault";

        #region SafEchanche Conversion

        /// <summary>
        /// int.Parse uses the current culture and throws on null, empty, non-numeric or
        /// out-of-range text, and every such case returns DefaultValue: "12a" or "2147483648" both
        /// give DefaultValue.
        /// </summary>
        public static int SafeStrToInt32(string value, int DefaultValue)
        {
            try
            {
                return int.Parse(value);
            }
            catch
            {
                return DefaultValue;
            }
        }

        /// <summary>
        /// bool.Parse accepts only "true" or "false", ignoring case and surrounding whitespace;
        /// anything else, including null, "1" or "yes", yields false.
        /// </summary>
        public static bool SafeStrToBoolean(this string value)
        {
            try
            {
                return bool.Parse(value);
            }
            catch
            {
                return false;
            }
        }

        #endregion


        #region SQL Parameters Handling

        /// <summary>
        /// Opens a new connection on each call and returns the first column of the first matching
        /// row; a bad connection string, a missing table or any other error silently returns
        /// defaultValue.
        /// </summary>
        public static string GetParam(string Name, string defaultValue, string connectionString)
        {
            //
            // gets a single param value from DB Params table
            //
            
            string ret = defaultValue;

            SqlConnection myConn = new SqlConnection(connectionString);
            try
            {
                using (myConn)
                {
                    myConn.Open();

                    SqlCommand comm = new SqlCommand("SELECT Value FROM Params WHERE Name = @Name", myConn);
                    comm.Parameters.Add("@Name", SqlDbType.NVarChar).Value = Name;

                    // ExecuteScalar returns null when no row matches, which keeps the default, but
                    // a row whose Value is NULL returns DBNull, whose ToString gives an empty
                    // string rather than defaultValue.
                    object retValue = comm.ExecuteScalar();

                    if (retValue != null)
                    {
                        ret = retValue.ToString();
                    }
                }

            }
            catch (Exception) { }
            finally { myConn.Close(); }
            return ret;
        }

        /// <summary>
        /// Inserts the row if Name is absent and updates it otherwise; every error is swallowed, so
        /// the caller cannot tell whether the value was stored.
        /// </summary>
        public static void SetParam(string Name, string Value, string connectionString)
        {
            //
            // Sets a single param value in DB Params table
            //
            SqlConnection myConn = new SqlConnection(connectionString);
            try
            {
                using (myConn)
                {
                    myConn.Open();

                    // MERGE does not work in SQL2000 databases

                    SqlCommand comm = new SqlCommand("IF EXISTS (SELECT Name FROM Params WHERE Name=@ParamName) " +
                        " UPDATE Params SET Value = @Value WHERE Name = @ParamName " +
                        " ELSE INSERT INTO Params (Name,Value,Description) VALUES (@ParamName,@Value,'') ", myConn);
                    comm.Parameters.Add("@ParamName", SqlDbType.NVarChar).Value = Name;
                    comm.Parameters.Add("@Value", SqlDbType.NVarChar).Value = Value;

                    // The IF/UPDATE/INSERT batch runs in one round trip, and rows created by it
                    // get an empty Description.
                    comm.ExecuteNonQuery();
                    
                }
            }
            catch (Exception) { }
            finally { myConn.Close(); }
        }

        #endregion

        #region Encryption/Decryption functions

        /// <summary>
        /// Encrypts the UTF-8 bytes of text with AES in CBC mode with block padding and returns the
        /// ciphertext as Base64; decrypt reverses it only when given a key whose first 16 UTF-8
        /// bytes are the same.
        /// </summary>
        public static string encrypt(string text, string encryptionKey)
        {
            try
            {
                Org.BouncyCastle.Crypto.BufferedBlockCipher cipher = new Org.BouncyCastle.Crypto.Paddings.PaddedBufferedBlockCipher(new Org.BouncyCastle.Crypto.Modes.CbcBlockCipher(new Org.BouncyCastle.Crypto.Engines.AesEngine()));
                byte[] clearbytes = System.Text.Encoding.UTF8.GetBytes(text);
                byte[] key = System.Text.Encoding.UTF8.GetBytes(encryptionKey);

                // The key is cut or padded to exactly 16 bytes, which selects AES-128: "abc" gives
                // its 3 bytes followed by 13 zero bytes, and any two keys sharing their first 16
                // UTF-8 bytes produce the same ciphertext. Multi-byte characters count as several
                // bytes.
                byte[] keyBytes = new byte[16];
                int len = key.Length;
                if (len > keyBytes.Length)
                    len = keyBytes.Length;
                System.Array.Copy(key, keyBytes, len);
                Org.BouncyCastle.Crypto.Parameters.KeyParameter parameters = new Org.BouncyCastle.Crypto.Parameters.KeyParameter(keyBytes);

                cipher.Init(true, parameters);

                // GetOutputSize includes the padding: a 5-byte text needs 16 bytes, and a 16-byte
                // text needs 32 because a full block of padding is added.
                int BlockSize = cipher.GetOutputSize(clearbytes.Length);
                byte[] encryptedBytes = new byte[BlockSize];
                int processLength = cipher.ProcessBytes(clearbytes, 0, clearbytes.Length, encryptedBytes, 0);
                processLength += cipher.DoFinal(encryptedBytes, processLength);

                // Trims the buffer only if DoFinal wrote fewer bytes than were reserved, so the
                // Base64 never carries trailing zero bytes.
                if (processLength < BlockSize)
                {
                    byte[] tempArray = new byte[processLength];
                    System.Array.Copy(encryptedBytes, 0, tempArray, 0, processLength);
                    encryptedBytes = tempArray;
                }

                return Convert.ToBase64String(encryptedBytes);
            }
            catch (Exception)
            {
                // Any failure, such as a null text or key making GetBytes throw, returns an empty
                // string instead of an exception.
                return "";
            }
        }

        /// <summary>
        /// Undoes encrypt: decodes the Base64, derives the key in the same 16-byte way, and returns
        /// the recovered text as UTF-8.
        /// </summary>
        public static string decrypt(string text, string password)
        {
            try
            {
                //
                // Implemented using the Bouncy Castle Crypto Library
                //
                Org.BouncyCastle.Crypto.BufferedBlockCipher cipher = new Org.BouncyCastle.Crypto.Paddings.PaddedBufferedBlockCipher(new Org.BouncyCastle.Crypto.Modes.CbcBlockCipher(new Org.BouncyCastle.Crypto.Engines.AesEngine()));
                // Text that is not valid Base64 throws a FormatException here, which ends in the
                // empty-string result.
                byte[] decryptedBytes = Convert.FromBase64String(text);
                byte[] key = System.Text.Encoding.UTF8.GetBytes(password);

                byte[] keyBytes = new byte[16];
                int len = key.Length;
                if (len > keyBytes.Length)
                    len = keyBytes.Length;
                System.Array.Copy(key, keyBytes, len);
                Org.BouncyCastle.Crypto.Parameters.KeyParameter parameters = new Org.BouncyCastle.Crypto.Parameters.KeyParameter(keyBytes);

                cipher.Init(false, parameters);
                // The buffer is sized for the padded ciphertext, while DoFinal strips the padding,
                // so the real length is smaller: 32 ciphertext bytes from a 16-byte text reserve
                // 32 bytes, write 16, and the trim below keeps 16.
                int BlockSize = cipher.GetOutputSize(decryptedBytes.Length);
                byte[] encryptedBytes = new byte[BlockSize];
                int processLength = cipher.ProcessBytes(decryptedBytes, 0, decryptedBytes.Length, encryptedBytes, 0);
                processLength += cipher.DoFinal(encryptedBytes, processLength);

                if (processLength < BlockSize)
                {
                    byte[] tempArray = new byte[processLength];
                    Array.Copy(encryptedBytes, 0, tempArray, 0, processLength);
                    encryptedBytes = tempArray;
                }
                return System.Text.Encoding.UTF8.GetString(encryptedBytes);
            }
            catch (Exception)
            {
                // A wrong key or damaged ciphertext that fails the padding check also ends here
                // with an empty string.
                return "";
            }
        }

        #endregion


        #region Enum functions

        /// <summary>
        /// Checks at run time that T is an enum, then returns one T for each value in the order
        /// Enum.GetValues gives them.
        /// </summary>
        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // Can't use type constraints on value types, so have to do check like this
            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            foreach (int val in enumValArray)
            {
                // Each numeric value is written as decimal text and parsed back into the enum:
                // value 2 becomes "2" and then the member whose value is 2.
                enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
            }

            return enumValList;
        }

        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member
        /// name when there is none. A combined flags value such as "Read, Write" matches no single
        /// member, so its ToString text is returned as is.
        /// </summary>
        public static string ToDescription(this Enum en)
        {
            MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }

            return en.ToString();
        }

        #endregion


        #region Common file reading functions

        // use kernel32.dll to read SIMS.ini connections
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Returns entries keyed by friendly name; a missing file or a file without a
        /// [SIMSDatabases] header gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, SIMSDBInfo> ReadConnectIniForMultipleDBs(string iniPath)
        {
            Dictionary<string, SIMSDBInfo> dictionaryDB = new Dictionary<string, SIMSDBInfo>();
            try
            {
                // Upper-casing the whole file makes the section-header test case-insensitive.
                if (File.Exists(iniPath) && File.ReadAllText(iniPath).ToUpper().Contains("[SIMSDATABASES]"))
                {
                    // Find number of entries in SIMSDatabases section by finding the isntances FriendlyNameXX in the file
                    int count = File.ReadLines(iniPath).Select(line => Regex.Matches(line, "(?i)FriendlyName").Count).Sum();

                    // count is every case-insensitive "FriendlyName" occurrence anywhere in the
                    // file, in any section or comment, and keys are then read by index from 0 to
                    // count-1: three occurrences read FriendlyName0, FriendlyName1 and
                    // FriendlyName2.
                    if (count > 0)
                    {
                        string Section = "SIMSDatabases";

                        for (int i = 0; i < count; i++)
                        {
                            string FriendlyNameKey = "FriendlyName" + i.ToString();
                            string DBServerKey = "Server" + i.ToString();
                            string DBNameKey = "DatabaseName" + i.ToString();

                            StringBuilder sbFriendlyName = new StringBuilder(1024);
                            StringBuilder sbDBServer = new StringBuilder(1024);
                            StringBuilder sbDBName = new StringBuilder(1024);

                            // GetPrivateProfileString copies at most 1024 characters, terminator
                            // included, into the builder and falls back to the empty default when
                            // the key is missing.
                            GetPrivateProfileString(Section, FriendlyNameKey, "", sbFriendlyName, 1024, iniPath);
                            GetPrivateProfileString(Section, DBServerKey, "", sbDBServer, 1024, iniPath);
                            GetPrivateProfileString(Section, DBNameKey, "", sbDBName, 1024, iniPath);

                            // Indexes without a friendly name are skipped, while an entry may
                            // still have an empty server or database name.
                            if (sbFriendlyName.Length > 0)
                            {
                                SIMSDBInfo db = new SIMSDBInfo();

                                db.FriendlyName = sbFriendlyName.ToString();
                                db.Server = sbDBServer.ToString();
                                db.DatabaseName = sbDBName.ToString();

                                // A repeated friendly name makes Add throw; the catch below ends
                                // the loop, and the dictionary keeps only the entries added before
                                // it.
                                dictionaryDB.Add(sbFriendlyName.ToString(), db);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

            return dictionaryDB;
        }

        #endregion

        #region License related functions

        /// <summary>
        /// Both out values start at 0. The SIMS values are checked first, and any failing condition
        /// there returns false at once; otherwise the DRADANOR values decide the result in the same
        /// way. A failure to open the connection returns false with both days at 0.
        /// </summary>
        public static bool CheckLicense(string connectionString, out int dradanorLicRemainingDays, out int simsLicRemainingDays)
        {
            //
            // both must return true for full License
            //

            bool retVal = false;

            dradanorLicRemainingDays = 0;
            simsLicRemainingDays = 0;

            SqlConnection myConn = new SqlConnection(connectionString);
            try
            {
                using (myConn)
                {
                    myConn.Open();

                    #region SIMS
                    try
                    {
                        // A NULL Value comes back as DBNull, whose text is empty, so it fails the
                        // same way as an empty auth code.
                        object current = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSAuthCode'", myConn).ExecuteScalar();
                        if (current != null)
                        {
                            if (string.IsNullOrEmpty(current.ToString()))
                            {
                                retVal = false;
                                return retVal;
                            }

                            current = new SqlCommand("SELECT Value FROM Params WHERE Name='SIMSExpiryDate'", myConn).ExecuteScalar();
                            if (current != null)
                            {
                                // The stored expiry is encrypted text; if decryption or date
                                // parsing fails, the exception is caught after this block and the
                                // check moves on.
                                DateTime expDate = DateTime.Parse(decrypt(current.ToString(), ""));

                                // TimeSpan.Days truncates toward zero: an expiry 2.7 days ahead
                                // reports 2, and one half a day past reports 0 even though the
                                // check below fails.
                                simsLicRemainingDays = (expDate - DateTime.Now).Days;

                                if (expDate < DateTime.Now)
                                {
                                    // An expiry equal to this exact date and midnight time is
                                    // accepted even though it is in the past, and the reported
                                    // remaining days are set to 100.
                                    if (expDate.Equals(new DateTime(2008, 1, 1)))
                                    {
                                        retVal = true;
                                        simsLicRemainingDays = 100;
                                    }
                                    else
                                    {
                                        retVal = false;
                                        return retVal;
                                    }
                                }
                                else
                                {
                                    retVal = true;
                                }
                            }
                            else
                            {
                                retVal = false;
                                return retVal;
                            }
                        }
                        else
                        {
                            retVal = false;
                            return retVal;
                        }
                    }
                    catch (Exception) { }
                    #endregion

                    #region DRADANOR License
                    // Reached only when the SIMS block did not return; it checks ServerAuthCode
                    // and ServerExpiryDate with the same rules and fills dradanorLicRemainingDays.
                    try
                    {
                        object current = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerAuthCode'", myConn).ExecuteScalar();
                        if (current != null)
                        {
                            if (string.IsNullOrEmpty(current.ToString()))
                            {
                                retVal = false;
                                return retVal;
                            }

                            current = new SqlCommand("SELECT Value FROM Params WHERE Name='ServerExpiryDate'", myConn).ExecuteScalar();
                            if (current != null)
                            {
                                DateTime expDate = DateTime.Parse(decrypt(current.ToString(), ""));

                                dradanorLicRemainingDays = (expDate - DateTime.Now).Days;

                                if (expDate < DateTime.Now)
                                {
                                    if (expDate.Equals(new DateTime(2008, 1, 1)))
                                    {
                                        retVal = true;
                                        dradanorLicRemainingDays = 100;
                                    }
                                    else
                                    {
                                        retVal = false;
                                        return retVal;
                                    }
                                }
                                else
                                {
                                    retVal = true;
                                }
                            }
                            else
                            {
                                retVal = false;
                                return retVal;
                            }
                        }
                        else
                        {
                            retVal = false;
                            return retVal;
                        }
                    }
                    catch (Exception) { }
                    #endregion


                }
            }
            catch (Exception) { }
            finally { myConn.Close(); }
            // Returns true when the last license block that ran passed all its checks.
            return retVal;
        }

        #endregion


        #region SMTP Server and Email Address fucntions

        /// <summary>
        /// Sends one message through the Chilkat MailMan component and returns its send result;
        /// errorMessage collects the failure details and stays empty on success.
        /// </summary>
        public static bool SendEmailSMTP(bool useSSL, string smtpHost, int smtpPort, string emailUser, string emailPassword, string subject, string body, string fromAddress, List<string> addresses, string attachmentFileName, out string errorMessage)
        {
            bool retVal = false;
            errorMessage = "";

            MailMan mailman = new MailMan();
            try
            {
                // The component must be unlocked before any send; a failed unlock throws into the
                // catch, which returns false with the message filled in.
                if (mailman.UnlockComponent("CHILKAT_UNLOCK_CODE") == false)
                {
                    throw new Exception("Component unlock failed");
                }

                mailman.SmtpHost = smtpHost;

                // A zero or negative port falls back to 25.
                if (smtpPort < 1)
                    smtpPort = 25;

                mailman.SmtpPort = smtpPort;
                mailman.SmtpSsl = useSSL;

                // Port 587 always uses StartTLS and turns implicit SSL off, whatever useSSL asked
                // for.
                if (smtpPort == 587)
                {
                    // For gmail we need to use StartTLS
                    mailman.StartTLS = true;
                    mailman.SmtpSsl = false;
                }

                // If admin credentials required
                if (!string.IsNullOrEmpty(emailUser) && !string.IsNullOrEmpty(emailPassword))
                {
                    // Credentials are set only when both user name and password are non-empty;
                    // otherwise none are given to the mailer.
                    mailman.SmtpUsername = emailUser;
                    mailman.SmtpPassword = emailPassword;
                }

                Email mailMessage = new Email();
                mailMessage.Subject = subject;
                mailMessage.Body = body;
                mailMessage.From = fromAddress;

                // File.Exists is false for a null, empty or missing path, so the message is then
                // sent without an attachment and without an error.
                if (File.Exists(attachmentFileName))
                {
                    mailMessage.AddFileAttachment(attachmentFileName);
                }

                foreach (string emailAddress in addresses)
                {
                    // Each recipient is added with an empty display name; a null list throws here
                    // and is reported through the catch.
                    mailMessage.AddTo("", emailAddress);
                }

                retVal = mailman.SendEmail(mailMessage);

                if (retVal == false)
                {
                    // On a refused send the message records the component's last error text and
                    // last SMTP status code.
                    errorMessage += "Email send failure (" + subject + "): " + mailman.LastErrorText + Environment.NewLine;
                    errorMessage += "LastSMPTStatus = " + mailman.LastSmtpStatus.ToString() + Environment.NewLine;
                }
            }
            catch (Exception ex)
            {
                errorMessage += "SendEmailSMTP: Error - " + ex.Message;
            }
            finally
            {
                // The SMTP connection is closed in every case, including after an exception.
                mailman.CloseSmtpConnection();
            }

            return retVal;
        }

        #endregion
    }

    /// <summary>
    /// Holds one database entry read from the SIMSDatabases section: its friendly name, server and
    /// database name.
    /// </summary>
    public class SIMSDBInfo
    {
        public string FriendlyName { get; set; }
        public string Server { get; set; }
        public string DatabaseName { get; set; }
    }
}
