using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Win32;

namespace ACCServerNamespace
{
    /// <summary>
    /// What a user has unlocked, as the web host keeps it under the user's feature ID.
    /// </summary>
    public class Features
    {
        public string FeatureID { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// A locked user may not run the program.
        /// </summary>
        public bool LockUser { get; set; }
        public DateTime ChangedDateTime { get; set; }
        /// <summary>
        /// The skin numbers of the paid car skins this user has unlocked.
        /// </summary>
        public List<int> UnlockedCarItems { get; set; } = new List<int>();
    }

    /// <summary>
    /// The user's feature ID, kept in a local file encrypted under the machine's key.
    /// </summary>
    public class HiddenFeatureID
    {
        public string FeatureID { get; set; }
    }

    public enum LoginEnum
    {
        Uri,
        Username,
        Password,
        ClientID,
        ClientSecret
    }

    public class LoginEntry
    {
        public LoginEnum Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The login data the web host serves encrypted (tools_enc.xml, paypal_enc.xml).
    /// </summary>
    public class ACCServerManagerData
    {
        public List<LoginEntry> LoginData { get; set; } = new List<LoginEntry>();
    }

    public class GlobalConnect
    {
        private string hardwareKey;

        public string ApplicationFolder { get; set; }
        public string FTPFolder { get; set; }
        public string FTPUser { get; set; }
        public string FTPPassword { get; set; }
        public string ClientID { get; set; }
        public string ClientSecret { get; set; }
        public Window MainWindow { get; set; }

        /// <summary>
        /// This machine's GUID from the registry, read the first time it is asked for; it keys the
        /// local files.
        /// </summary>
        public string HardwareKey
        {
            get
            {
                if (hardwareKey == null)
                {
                    hardwareKey = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null) as string;
                }
                return hardwareKey;
            }
        }
    }

    public class Pricing
    {
    }

    public class ACCPassword
    {
    }

    public class ACCTrackExtern
    {
    }

    public class ACCCarExtern
    {
    }

    public class ACCCarGroupExtern
    {
    }

    public class ACCAddedDLCExtern
    {
    }
}
