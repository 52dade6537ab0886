/*
 * Defines shared data types, COM contracts and two small static helpers, with no state shared
 * between them. An MSSession record nests an optional MSSessionAction and MSLocationInfo, and its
 * read-only text properties turn those into display strings, with fallbacks when they are null.
 * The attributes here (Newtonsoft.Json on MSSessionAction.Data, COM GUIDs and DispIds on the
 * interfaces) fix the serialized and COM-facing shapes. Every RegistryHelper lookup goes through
 * GetRegistryValue, which returns an empty string instead of throwing. EncryptionHelper converts
 * text to and from Base64 of its UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using QRCoder;

namespace Pelrino.CP.QR.Helper
{
    /// <summary>
    /// The status codes have explicit values from 0 to 5, so callers that compare raw integers stay
    /// in step with these names.
    /// </summary>
    public enum FIDO_ERROR
    {
        SUCCESS = 0,
        ERROR = 1,
        NO_KEY_FOUND = 2,
        KEY_TIMEOUT = 3,
        PIN_REQUIRED = 4,
        NO_CRED_FOUND = 5
    }

    public class MSSession
    {
        public Guid SessionId { get; set; }
        public Guid UserId { get; set; }
        public Guid ApplicationUserId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public Guid ApplicationId { get; set; }
        public DateTime ExpirationDate { get; set; }
        public bool IsLocked { get; set; }
        public string LockMessage { get; set; }
        public string LogoutUrl { get; set; }
        public bool IsMfaVerified { get; set; }
        public bool IsExpired { get; set; }
        public string BrowserName { get; set; }
        public string BrowserVersion { get; set; }
        public string OperatingSystem { get; set; }
        public MSDeviceTypes DeviceType { get; set; }
        public string DeviceBrand { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceName { get; set; }
        public string Device { get; set; }
        public MSLocationInfo Location { get; set; }
        public bool IsTwoFactorVerified { get; set; }
        public bool IsTwoFactorRequired { get; set; }
        public string LocationInfo { get; set; }
        public string UserIp { get; set; }
        public MSSessionAction Action { get; set; }

        /// <summary>
        /// Returns an empty string when no action is attached. Otherwise it joins the two enum
        /// names, so Type Lock with State Pending gives "Lock - Pending". A numeric value with no
        /// matching name prints as its number.
        /// </summary>
        public string ActionText
        {
            get
            {
                if (Action == null)
                {
                    return "";
                }
                return string.Format("{0} - {1}", Action.Type, Action.State);
            }
        }

        /// <summary>
        /// Returns "N/A" when there is no location. A null City, Region or CountryCode becomes an
        /// empty part, so only Region null gives "City, , CountryCode".
        /// </summary>
        public string LocationText
        {
            get
            {
                if (Location == null)
                {
                    return "N/A";
                }
                return Location.City + ", " + Location.Region + ", " + Location.CountryCode;
            }
        }
    }

    public class MSLocationInfo
    {
        public string City { get; set; }
        public string Region { get; set; }
        public string CountryCode { get; set; }
    }

    public class MSSessionAction
    {
        public Guid SessionActionId { get; set; }
        public Guid SessionId { get; set; }

        public MSSessionActionTypes Type { get; set; }

        public MSSessionActionStates State { get; set; }

        public string Reason { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// On serialization a null Data is left out of the JSON. On deserialization a JSON null is
        /// skipped, so the property keeps its default.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, object> Data { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime UpdatedDate { get; set; }

        public DateTime ExpirationDate { get; set; }
    }

    /// <summary>
    /// Backed by short with implicit values Unknown 0, Computer 1 and Mobile 2.
    /// </summary>
    public enum MSDeviceTypes : short
    {
        Unknown,
        Computer,
        Mobile
    }

    /// <summary>
    /// Codes are grouped by tens: 2x for locking and 3x for termination. Stored numbers depend on
    /// these exact values.
    /// </summary>
    public enum MSSessionActionTypes : short
    {
        // Kilitleme işlemleri
        Unknown = 0,
        Lock = 20,        // Oturumu Kilitlemek
        LockRequest = 21, // Oturumu Kilitle isteyen kullanıcı
        LockForce = 22,   // Zorunlu bir şekilde oturumu kilitlemek

        // Sonlandırma işlemleri
        Terminate = 30,        // Oturumu sonlandırmak
        TerminateRequest = 31, // Oturumu sonlandırmak isteyen kullanıcı
        TerminateForce = 32,   // Zorunlu bir şekilde oturumu sonlandırmak
    }

    /// <summary>
    /// States use spaced values 0, 10, 20, 30, 40 and 50, so a persisted number maps to a state
    /// only through these constants.
    /// </summary>
    public enum MSSessionActionStates : short
    {
        // Talep durumları (10)
        Unknown = 0,
        Pending = 10,     // Beklemede

        // Onay/Red durumları (20-30)
        Accepted = 20,    // Kabul edildi
        Rejected = 30,    // Reddedildi

        // Sonlandırma durumları (40-50)
        Expired = 40,     // Süresi doldu
        Completed = 50    // Tamamlandı
    }

    public class RegistryHelper
    {
        public RegistryHelper()
        {
        }

        // Kuruluum Dizinini Almak için Metod

        public string GetInstallationPath()
        {
            return GetRegistryValue(@"SOFTWARE\Ixratro\Identity Client", "BaseDirectory");
        }



        public static string GetSoftwareValue(string valueName)
        {
            return GetRegistryValue(@"SOFTWARE\Ixratro\Identity Client", valueName);
        }


        /// <summary>
        /// Opens the key under HKEY_LOCAL_MACHINE. OpenSubKey gives null for a missing key, and
        /// that path falls through to an empty string.
        /// </summary>
        public static string GetRegistryValue(string keyPath, string valueName)
        {
            try
            {
                // Registry üzerinde yolu aç
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    if (key != null)
                    {
                        // Key içindeki değeri al

                        object value = key.GetValue(valueName);
                        // A missing value name makes GetValue return null, which also becomes an
                        // empty string, so callers can't tell "absent" from "empty".
                        return value?.ToString() ?? string.Empty;


                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any registry exception, for example from access rights, is logged and swallowed,
                // so this method does not throw.
                LogHelper.WriteLog($"Error accessing registry: {ex.Message}");
                return string.Empty;
            }
        }
    }

    internal class Utils
    {
        public Utils()
        {
        }
    }

    [Guid("0133CABD-42B6-4216-BC32-0000000003F5")]
    [ComVisible(true)]
    public interface IPelriNoCPManaged_Interface
    {
        /// <summary>
        /// The interface GUID and DispIds are what late-bound COM clients bind to. Changing them
        /// breaks existing callers.
        /// </summary>
        [DispId(1)]
        int authenticate(string userid, string password);

        [DispId(2)]
        string GetQRCodeBase64String(string strURL);

        [DispId(3)]
        void ShowQRCode(string qrAsBase64);

        [DispId(4)]
        void ShowSessions(string userId);
    }

    /// <summary>
    /// Dispatch-only event interface with no members.
    /// </summary>
    [Guid("0133CABD-42B6-4216-BC32-0000000003F6")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPelriNoCPManaged_Events
    {
    }

    /// <summary>
    /// Encryption Helper
    /// </summary>

    public static class EncryptionHelper
    {
        public static string Encrypt(string plainText)
        {
            // A null argument throws ArgumentNullException from GetBytes. An empty string yields
            // an empty result.
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainBytes);
        }

        public static string Decrypt(string base64EncodedData)
        {
            // Input that is not valid Base64 throws FormatException. Nothing is caught here.
            byte[] base64Bytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64Bytes);
        }
    }
}
