/*
 * Static helpers for the program's stored data: XML serialization of its settings types, a
 * password-based AES-GCM cipher for files and for streams from the web host, machine and ID
 * lookups, and FTP upload. Encrypt and Decrypt share one byte layout, and DeriveKey reads the salt
 * from that layout. A file written by EncryptToFileFeatures therefore opens only under the same
 * password. Decrypt(Stream) takes its password from the static ACCData.secureString, which must be
 * set first. UploadFile reads its host and login from ACCData.GlobalConnection.
 */
using ACCWidgets;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace ACCServerNamespace
{
    /// <summary>
    /// The program's files: XML data, its cipher, its IDs and the upload to the FTP host.
    /// </summary>
    public static class ACCFileFunctions
    {
        /// <summary>
        /// Byte lengths of the salt, GCM nonce, tag and AES-256 key, plus the PBKDF2 round count.
        /// Data written under other values cannot be read back.
        /// </summary>
        private const int SaltSize = 16;
        private const int NonceSize = 12;
        private const int TagSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 100000;

        public static SecureString ConvertToSecureString(string text)
        {
            SecureString secure = new SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            // A null text fails in the foreach before this line is reached.
            secure.MakeReadOnly();
            return secure;
        }

        /// <summary>
        /// Decrypts what the web host serves with the program's password, ACCData.secureString.
        /// </summary>
        public static Stream Decrypt(Stream input)
        {
            using (MemoryStream data = new MemoryStream())
            {
                // Reads the whole input into memory. The plain text comes back in a new stream
                // positioned at its start.
                input.CopyTo(data);
                return new MemoryStream(Decrypt(data.ToArray(), new NetworkCredential(string.Empty, ACCData.secureString).Password));
            }
        }

        public static void EncryptToFileFeatures(string inFile, string outFile, string key)
        {
            File.WriteAllBytes(outFile, Encrypt(File.ReadAllBytes(inFile), key));
        }

        public static void DecryptToFileFeatures(string inFile, string outFile, string key)
        {
            File.WriteAllBytes(outFile, Decrypt(File.ReadAllBytes(inFile), key));
        }

        // AES-GCM under a key derived from the password; the data is salt, nonce, tag, then the
        // cipher text. Under a wrong password the tag does not match and Decrypt throws.
        private static byte[] Encrypt(byte[] plain, string password)
        {
            // Example: 100 plain bytes give 16 + 12 + 16 + 100 = 144 bytes, as GCM cipher text is
            // as long as the plain text.
            byte[] data = new byte[SaltSize + NonceSize + TagSize + plain.Length];
            // Only the salt and nonce are random; aes.Encrypt fills the tag and cipher text
            // regions. A fresh salt and nonce each call make the same input encrypt differently
            // every time.
            RandomNumberGenerator.Fill(data.AsSpan(0, SaltSize + NonceSize));
            // DeriveKey reads the salt just written into data, so Fill must run first.
            using (AesGcm aes = new AesGcm(DeriveKey(password, data), TagSize))
            {
                aes.Encrypt(data.AsSpan(SaltSize, NonceSize), plain, data.AsSpan(SaltSize + NonceSize + TagSize), data.AsSpan(SaltSize + NonceSize, TagSize));
            }
            return data;
        }

        private static byte[] Decrypt(byte[] data, string password)
        {
            // Data shorter than 44 bytes gives a negative length and fails here, before any
            // decryption.
            byte[] plain = new byte[data.Length - SaltSize - NonceSize - TagSize];
            using (AesGcm aes = new AesGcm(DeriveKey(password, data), TagSize))
            {
                // Throws a CryptographicException when the tag does not match, whether from a
                // wrong password or altered data.
                aes.Decrypt(data.AsSpan(SaltSize, NonceSize), data.AsSpan(SaltSize + NonceSize + TagSize), data.AsSpan(SaltSize + NonceSize, TagSize), plain);
            }
            return plain;
        }

        private static byte[] DeriveKey(string password, byte[] data)
        {
            return Rfc2898DeriveBytes.Pbkdf2(password, data.AsSpan(0, SaltSize), Iterations, HashAlgorithmName.SHA256, KeySize);
        }

        public static T Read<T>(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return Deserialize<T>(stream);
            }
        }

        public static void Write<T>(T obj, string path)
        {
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }

        public static Features ReadFeaturesData(Stream stream)
        {
            return Deserialize<Features>(stream);
        }

        public static void WriteFeatureData(string path, Features features)
        {
            Write(features, path);
        }

        public static ACCServerManagerData ReadSMData(Stream stream)
        {
            return Deserialize<ACCServerManagerData>(stream);
        }

        public static Pricing ReadPricingData(Stream stream)
        {
            return Deserialize<Pricing>(stream);
        }

        public static List<CarItem> ReadAvailableCars(Stream stream)
        {
            return Deserialize<List<CarItem>>(stream);
        }

        private static T Deserialize<T>(Stream stream)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static T DeepClone<T>(T obj)
        {
            // Null gives default(T). Any other value is written to XML and read back, so only what
            // XmlSerializer writes (public settable properties and fields) is copied, into newly
            // built objects.
            if (obj == null) return default(T);
            using (MemoryStream stream = new MemoryStream())
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
                stream.Position = 0;
                return Deserialize<T>(stream);
            }
        }

        public static string GetGeneratedID()
        {
            return Guid.NewGuid().ToString();
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        public static string GetCPUID()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
            {
                foreach (ManagementBaseObject processor in searcher.Get())
                {
                    // Returns the first processor's ProcessorId. If no processor is found, the
                    // method returns an empty string.
                    return Convert.ToString(processor["ProcessorId"]);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A new user's features: not locked, and no paid car skin unlocked.
        /// </summary>
        public static Features GetDefaultFeatures(string machineName, string featureID, string version)
        {
            return new Features()
            {
                MachineName = machineName,
                FeatureID = featureID,
                Version = version,
                ChangedDateTime = DateTime.Now
            };
        }

        public static void UploadFile(string localFile, string remoteName, string remoteFolder)
        {
            using (WebClient client = new WebClient())
            {
                client.Credentials = new NetworkCredential(ACCData.GlobalConnection.FTPUser, ACCData.GlobalConnection.FTPPassword);
                // The target joins FTPFolder, remoteFolder and remoteName with nothing between
                // them, so each part must carry its own slashes.
                client.UploadFile(ACCData.GlobalConnection.FTPFolder + remoteFolder + remoteName, WebRequestMethods.Ftp.UploadFile, localFile);
            }
        }
    }
}
