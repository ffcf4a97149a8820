/*
 * Checks ACCFileFunctions end to end through files in a temporary folder. It covers the cipher
 * round trip and its failure under another key, decryption of host data with the program's
 * password, the XML round trip of default features, and DeepClone. xUnit builds a new instance per
 * test, so each test gets its own folder, which Dispose deletes with its contents.
 */
using ACCServerNamespace;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Xunit;

namespace ACCWidgets.Tests
{
    public class ACCFileFunctionsTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("accwidgets").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string PathOf(string name) => Path.Combine(folder, name);

        [Fact]
        public void FeatureIdIsKeptUnderTheMachineKey()
        {
            // The steps of App.UpdateFeatures: write, encrypt, then decrypt and read back.
            ACCFileFunctions.Write(new HiddenFeatureID() { FeatureID = "feature-42" }, PathOf("widget.xml"));
            ACCFileFunctions.EncryptToFileFeatures(PathOf("widget.xml"), PathOf("widget_enc.xml"), "machine-key");
            // Reading the cipher text as text shows that the plain ID does not appear in it.
            Assert.DoesNotContain("feature-42", File.ReadAllText(PathOf("widget_enc.xml")));

            ACCFileFunctions.DecryptToFileFeatures(PathOf("widget_enc.xml"), PathOf("widget_decrypted.xml"), "machine-key");
            Assert.Equal("feature-42", ACCFileFunctions.Read<HiddenFeatureID>(PathOf("widget_decrypted.xml")).FeatureID);

            // Another key derives another AES key, so the GCM tag check fails. ThrowsAny also
            // accepts exception types derived from CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() =>
                ACCFileFunctions.DecryptToFileFeatures(PathOf("widget_enc.xml"), PathOf("widget_other.xml"), "other-machine-key"));
        }

        [Fact]
        public void HostLoginDataDecryptsWithTheProgramsPassword()
        {
            ACCServerManagerData served = new ACCServerManagerData();
            served.LoginData.Add(new LoginEntry() { Key = LoginEnum.Uri, Value = "ftp://ftp.widget-host.example" });
            served.LoginData.Add(new LoginEntry() { Key = LoginEnum.Username, Value = "widget" });
            ACCFileFunctions.Write(served, PathOf("tools.xml"));
            // Uses the same password that the next line puts into the static ACCData.secureString,
            // which Decrypt(Stream) reads. That static stays set after the test ends.
            ACCFileFunctions.EncryptToFileFeatures(PathOf("tools.xml"), PathOf("tools_enc.xml"), ACCData.decryptPass);

            ACCData.secureString = ACCFileFunctions.ConvertToSecureString(ACCData.decryptPass);
            ACCServerManagerData read = ACCFileFunctions.ReadSMData(ACCFileFunctions.Decrypt(new MemoryStream(File.ReadAllBytes(PathOf("tools_enc.xml")))));

            // Assert.Collection checks count and order, so the entries must come back in the order
            // they were added.
            Assert.Collection(read.LoginData,
                x => { Assert.Equal(LoginEnum.Uri, x.Key); Assert.Equal("ftp://ftp.widget-host.example", x.Value); },
                x => { Assert.Equal(LoginEnum.Username, x.Key); Assert.Equal("widget", x.Value); });
        }

        [Fact]
        public void NewUserFeaturesUnlockNothing()
        {
            Features created = ACCFileFunctions.GetDefaultFeatures("PC-CPU-KEY", "feature-42", "1.0.0.0");
            ACCFileFunctions.WriteFeatureData(PathOf("feature-42.xml"), created);
            Features read = ACCFileFunctions.ReadFeaturesData(new MemoryStream(File.ReadAllBytes(PathOf("feature-42.xml"))));

            Assert.Equal("PC-CPU-KEY", read.MachineName);
            Assert.Equal("feature-42", read.FeatureID);
            Assert.Equal("1.0.0.0", read.Version);
            Assert.Equal(created.ChangedDateTime, read.ChangedDateTime);
            Assert.False(read.LockUser);
            // GetDefaultFeatures sets neither LockUser nor UnlockedCarItems, so these two asserts
            // check the defaults that Features itself gives.
            Assert.Empty(read.UnlockedCarItems);
        }

        [Fact]
        public void DeepCloneCopiesAValueAndKeepsNull()
        {
            Assert.Null(ACCFileFunctions.DeepClone<Features>(null));

            Features features = new Features() { FeatureID = "feature-42", ChangedDateTime = DateTime.Now, UnlockedCarItems = new List<int>() { 7 } };
            Features clone = ACCFileFunctions.DeepClone(features);
            // Changing the source list after cloning must not reach the clone, which keeps only 7.
            features.UnlockedCarItems.Add(8);

            Assert.Equal("feature-42", clone.FeatureID);
            Assert.Equal(features.ChangedDateTime, clone.ChangedDateTime);
            Assert.Equal(new List<int>() { 7 }, clone.UnlockedCarItems);
        }
    }
}
