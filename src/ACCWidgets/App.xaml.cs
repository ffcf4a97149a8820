/*
 * Runs the application's startup: it starts the game telemetry reader, keeps the latest physics,
 * graphics and status snapshots it reports, and rebroadcasts them to widgets on fixed timers along
 * with the process's memory use. The constructor then prepares the data folder under the user's
 * documents and loads the car list. It then fetches remote configuration: connection settings
 * first, then features, pricing and the stored profile in that order, with each step changing
 * shared ACCData state that the next one reads. Encrypted XML files in the data folder hold the
 * feature ID and the profile; each is decrypted to a temporary file, read, and the plaintext copy
 * deleted. Most network and file failures are swallowed or replaced by defaults.
 */
using ACCLib.ACCSharedMemory;
using ACCServerNamespace;
using ACCWidgets.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace ACCWidgets
{
    public partial class App : Application
    {
        /// <summary>
        /// Raised from the 20 ms physics timer with whatever snapshot Game_PhysicsUpdated stored
        /// last. Like the other timer events, it fires on a thread-pool thread, so UI subscribers
        /// must marshal to their own dispatcher.
        /// </summary>
        public event EventHandler<PhysicsEventArgs> ACCPhysics;
        public event EventHandler<StaticInfoEventArgs> ACCStaticInfo;
        public event EventHandler<GraphicsEventArgs> ACCGraphics;
        public event EventHandler<GameStatusEventArgs> ACCGameStatus;
        /// <summary>
        /// Raised every 10 seconds with the process's private memory in whole megabytes.
        /// </summary>
        public event EventHandler<RAMEventArgs> RAMStatus;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public string Version;

        private System.Threading.Thread accGameThread;
        ACCGame game;
        /// <summary>
        /// Maps each telemetry channel to its short display label; SetTexts fills it once in the
        /// constructor.
        /// </summary>
        public Dictionary<ACCPhysics, string> TextsDict;
        private Physics _physics;
        public Physics Physics
        {
            get { return _physics; }
            set { _physics = value; }
        }
        private AC_STATUS gameStatus;
        public AC_STATUS GameStatus
        {
            get { return gameStatus; }
            set { gameStatus = value; }
        }

        private StaticInfo staticInfo;
        public StaticInfo StaticInfo
        {
            get { return staticInfo; }
            set { staticInfo = value; }
        }
        private Graphics graphics;
        public Graphics Graphics
        {
            get { return graphics; }
            set { graphics = value; }
        }
        private long _ram;
        public long RAM
        {
            get { return _ram; }
            set { _ram = value; }
        }

        /// <summary>
        /// Identifies this install to the features server. It is read from the encrypted widget
        /// file, or generated and stored there when that file cannot be read.
        /// </summary>
        public string FeatureID { get; private set; }
        public string machineName { get; private set; }

        public System.Timers.Timer _physicsTimer;
        public System.Timers.Timer _graphicsTimer;
        public System.Timers.Timer _ramTimer;

        public static ACCNewFeatures newFeaturesWindow;
        public static ACCServerNamespace.ACCFeatures featuresWindow;
        /// <summary>
        /// Order matters here. The game reader is started and awaited before the timers run. The
        /// data folder must exist before DownloadingData reads and writes files in it. The car list
        /// must be loaded before UpdateFeatures and UpdateProfile flag its entries.
        /// </summary>
        public App()
        {
            LoadCompleted += new LoadCompletedEventHandler(App_LoadCompleted);

            SetTexts();

            // Blocks until game.Start returns, because ACCGameStart joins the thread it starts.
            ACCGameStart();
            StartPhysicsTimer();
            StartGraphicsTimer();
            StartRAMTimer();

            // The folder sits under the user's documents folder, and every profile, widget and
            // features file below is a path inside it.
            ACCData.GlobalConnection.ApplicationFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ACC Widget";
            if (!System.IO.Directory.Exists(ACCData.GlobalConnection.ApplicationFolder)) System.IO.Directory.CreateDirectory(ACCData.GlobalConnection.ApplicationFolder);

            Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            ACCData.CarSkins.CarList = ACCData.CarSkins.GetCarList();

            ACCData.secureString = ACCFileFunctions.ConvertToSecureString(ACCData.decryptPass);

            // Both downloads run synchronously on the constructing thread, so startup waits for
            // them; their failures are swallowed.
            DownloadingData();
            DownloadingPaypalInfo();
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
        }
        public void StartPhysicsTimer()
        {
            // Fires every 20 ms, about 50 times a second, and rebroadcasts the latest stored
            // physics snapshot, whether or not the game reader has replaced it since the last
            // tick.
            _physicsTimer = new System.Timers.Timer(20);
            _physicsTimer.AutoReset = true;
            _physicsTimer.Enabled = true;
            _physicsTimer.Elapsed += _physicsTimer_Elapsed;
            _physicsTimer.Start();
        }
        public void StartRAMTimer()
        {
            // 10000 ms, so memory is sampled every 10 seconds.
            _ramTimer = new System.Timers.Timer(10000);
            _ramTimer.AutoReset = true;
            _ramTimer.Enabled = true;
            _ramTimer.Elapsed += _ramTimer_Elapsed;
            _ramTimer.Start();
        }
        public void StartGraphicsTimer()
        {
            // Graphics are rebroadcast once a second, far less often than physics.
            _graphicsTimer = new System.Timers.Timer(1000);
            _graphicsTimer.AutoReset = true;
            _graphicsTimer.Enabled = true;
            _graphicsTimer.Elapsed += _graphicsTimer_Elapsed;
            _graphicsTimer.Start();
        }

        private void _physicsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The null check avoids building event args when no widget is listening.
            if (ACCPhysics != null)
            {
                ACCPhysics(this, new PhysicsEventArgs(this.Physics));
            }
        }
        private void _graphicsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (ACCGraphics != null)
            {
                ACCGraphics(this, new GraphicsEventArgs(this.Graphics));
            }
        }
        private void _ramTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            using (Process proc = Process.GetCurrentProcess())
            {
                // Integer division by 1,048,576 turns bytes into whole megabytes, rounding down.
                // For example, 157,810,688 bytes gives 150.
                RAM = proc.PrivateMemorySize64 / (1024 * 1024);
            }
            if (RAMStatus != null)
            {
                RAMStatus(this, new RAMEventArgs(RAM));
            }
        }

        private void App_LoadCompleted(object sender, NavigationEventArgs e)
        {
        }

        /// <summary>
        /// Loads the stored profile and flags its default skins in the global car list. Every path
        /// assigns ACCData.Profile, so it is not null afterwards.
        /// </summary>
        public void UpdateProfile()
        {
            try
            {
                // Decrypts with the hardware key into a plaintext copy, which is read and then
                // deleted straight away.
                ACCFileFunctions.DecryptToFileFeatures(ACCData.GlobalConnection.ApplicationFolder + "\\profile_enc.xml", ACCData.GlobalConnection.ApplicationFolder + "\\profile_decrypted.xml", ACCData.GlobalConnection.HardwareKey);
                ACCData.Profile = ACCFileFunctions.Read<WidgetProfile>(ACCData.GlobalConnection.ApplicationFolder + "\\profile_decrypted.xml");
                File.Delete(ACCData.GlobalConnection.ApplicationFolder + "\\profile_decrypted.xml");
                // A read that yields nothing gets an empty profile instead of failing.
                if (ACCData.Profile == null)
                {
                    ACCData.Profile = new WidgetProfile();
                    ACCData.Profile.DefaultCarSkins = new List<CarItem>();
                }
            }
            catch (Exception ex)
            {
                ACCData.Profile = new WidgetProfile();
                ACCData.Profile.DefaultCarSkins = new List<CarItem>();
                // A stored profile that failed to read is kept, so its skins are not lost.
                if (!File.Exists(ACCData.GlobalConnection.ApplicationFolder + "\\profile_enc.xml"))
                {
                    // Writes the empty profile in plaintext, encrypts it with the hardware key,
                    // then removes the plaintext, so only the encrypted copy stays on disk.
                    ACCFileFunctions.Write<WidgetProfile>(ACCData.Profile, ACCData.GlobalConnection.ApplicationFolder + "\\profile.xml");
                    ACCFileFunctions.EncryptToFileFeatures(ACCData.GlobalConnection.ApplicationFolder + "\\profile.xml", ACCData.GlobalConnection.ApplicationFolder + "\\profile_enc.xml", ACCData.GlobalConnection.HardwareKey);
                    File.Delete(ACCData.GlobalConnection.ApplicationFolder + "\\profile.xml");
                }
            }

            foreach (var skin in ACCData.Profile.DefaultCarSkins)
            {
                // Only skins with Status 1 are flagged. UpdateAll runs UpdateFeatures first so
                // that skins unlocked there count. A saved default whose skin is not unlocked is
                // skipped but stays in the profile.
                var itemGlobal = ACCData.CarSkins.CarList.Where(x => x.Id == skin.Id && x.SkinNumber == skin.SkinNumber && x.Status == 1).FirstOrDefault();
                if (itemGlobal != null) itemGlobal.Default = true;
            }
        }

        /// <summary>
        /// Builds machineName from the machine name, CPU ID and hardware key joined by hyphens, so
        /// parts a, b and c give "a-b-c". It returns true whenever those calls do not throw.
        /// </summary>
        public bool ReadSettingsAndFeaturesData()
        {
            string mName = ACCFileFunctions.GetMachineName();
            string cpuId = ACCFileFunctions.GetCPUID();
            machineName = mName + "-" + cpuId + "-" + ACCData.GlobalConnection.HardwareKey;
            return true;
        }

        private void UpdateFeatures()
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    if (ReadSettingsAndFeaturesData())
                    {
                        // This copy, taken before the download, lets the ChangedDateTime
                        // comparison below detect that the server changed the features.
                        Features gf_before = ACCFileFunctions.DeepClone<Features>(ACCData.GlobalFeatures);
                        try
                        {
                            ACCFileFunctions.DecryptToFileFeatures(ACCData.GlobalConnection.ApplicationFolder + "\\widget_enc.xml", ACCData.GlobalConnection.ApplicationFolder + "\\widget_decrypted.xml", ACCData.GlobalConnection.HardwareKey);
                            HiddenFeatureID hfi = ACCFileFunctions.Read<HiddenFeatureID>(ACCData.GlobalConnection.ApplicationFolder + "\\widget_decrypted.xml");
                            File.Delete(ACCData.GlobalConnection.ApplicationFolder + "\\widget_decrypted.xml");
                            FeatureID = hfi.FeatureID;
                        }
                        catch (Exception ex)
                        {
                            // Any failure reading the stored ID, including a missing file, creates
                            // a fresh ID. That ID is saved encrypted so later runs reuse it.
                            HiddenFeatureID hfi = new HiddenFeatureID() { FeatureID = ACCFileFunctions.GetGeneratedID() };
                            FeatureID = hfi.FeatureID;
                            ACCFileFunctions.Write<HiddenFeatureID>(hfi, ACCData.GlobalConnection.ApplicationFolder + "\\widget.xml");
                            ACCFileFunctions.EncryptToFileFeatures(ACCData.GlobalConnection.ApplicationFolder + "\\widget.xml", ACCData.GlobalConnection.ApplicationFolder + "\\widget_enc.xml", ACCData.GlobalConnection.HardwareKey);
                            File.Delete(ACCData.GlobalConnection.ApplicationFolder + "\\widget.xml");
                        }

                        // The features file is fetched by FeatureID, so one of the two branches
                        // above must have set the ID first.
                        ACCData.GlobalFeatures = ACCFileFunctions.ReadFeaturesData(new MemoryStream(client.DownloadData("https://www.widget-host.example/Widget/Features/" + FeatureID + ".xml")));

                        // A locked install shows the notice and shuts down. Both run through the
                        // dispatcher because they touch WPF objects.
                        if (ACCData.GlobalFeatures.LockUser)
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                OpenNewFeaturesWindow("Attention", "Contact support over website. Host is locked. Code/ID: " + ACCData.GlobalFeatures.FeatureID);
                                Shutdown();
                            });
                        }

                        // The notice appears only when a previous feature set existed, its
                        // timestamp differs from the new one, and the install is not locked.
                        if (gf_before != null && gf_before.ChangedDateTime != ACCData.GlobalFeatures.ChangedDateTime && !ACCData.GlobalFeatures.LockUser)
                        {
                            this.Dispatcher.Invoke(() =>
                            {
                                OpenNewFeaturesWindow("New features", "New features are changed/unlocked. Have fun.");
                            });
                        }
                    }
                    else
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            OpenNewFeaturesWindow("Error", "Reason: No generated id or virtual machines are not supported.");
                            Shutdown();
                        });
                    }

                    foreach (var item in ACCData.GlobalFeatures.UnlockedCarItems)
                    {
                        // Unlocking matches on skin number only and sets Status 1 on the first
                        // matching car; UpdateProfile relies on that status.
                        var carItem = ACCData.CarSkins.CarList.Where(x => x.SkinNumber == item).FirstOrDefault();
                        if (carItem != null)
                        {
                            carItem.Status = 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure above, including a download or parse error, replaces the
                    // features with defaults for this machine and ID. The defaults are written to
                    // a temporary file named after the ID, uploaded, and the local copy is
                    // deleted.
                    string tempFile = ACCData.GlobalConnection.ApplicationFolder + "\\" + FeatureID + ".xml";
                    Features newFeatures = ACCFileFunctions.GetDefaultFeatures(machineName, FeatureID, Version);
                    ACCData.GlobalFeatures = newFeatures;
                    ACCFileFunctions.WriteFeatureData(tempFile, newFeatures);
                    ACCFileFunctions.UploadFile(tempFile, FeatureID + ".xml", "/new/Widget/Features/");
                    File.Delete(tempFile);
                }
            }
        }

        /// <summary>
        /// Fetches and decrypts the connection settings, copies the FTP folder, user and password
        /// into ACCData.GlobalConnection, then runs UpdateAll. If the settings download or
        /// decryption throws, UpdateAll is never reached, and features, pricing and profile stay
        /// unloaded.
        /// </summary>
        private void DownloadingData()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    ACCServerManagerData loginReply = null;
                    try
                    {
                        loginReply = ACCFileFunctions.ReadSMData(ACCFileFunctions.Decrypt(new MemoryStream(client.DownloadData("https://www.widget-host.example/ACCClientData/tools_enc.xml"))));
                        foreach (var item in loginReply.LoginData)
                        {
                            // Keys other than these three are ignored.
                            switch (item.Key)
                            {
                                case LoginEnum.Uri:
                                    ACCData.GlobalConnection.FTPFolder = item.Value;
                                    break;
                                case LoginEnum.Username:
                                    ACCData.GlobalConnection.FTPUser = item.Value;
                                    break;
                                case LoginEnum.Password:
                                    ACCData.GlobalConnection.FTPPassword = item.Value;
                                    break;
                            }
                        }
                        if (loginReply == null)
                        {
                            loginReply = new ACCServerManagerData();
                        }
                        try
                        {
                            // Errors from UpdateAll are swallowed here, so startup continues even
                            // if features or the profile fail.
                            UpdateAll();
                        }
                        catch (Exception ex)
                        {
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Reads the same encrypted key-value format as the connection settings but keeps only the
        /// client ID and client secret entries. Any failure leaves them unset and is ignored.
        /// </summary>
        private void DownloadingPaypalInfo()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    ACCServerManagerData loginReply = ACCFileFunctions.ReadSMData(ACCFileFunctions.Decrypt(new MemoryStream(client.DownloadData("https://www.widget-host.example/ACCClientData/paypal_enc.xml"))));
                    foreach (var item in loginReply.LoginData)
                    {
                        switch (item.Key)
                        {
                            case LoginEnum.ClientID:
                                ACCData.GlobalConnection.ClientID = item.Value;
                                break;
                            case LoginEnum.ClientSecret:
                                ACCData.GlobalConnection.ClientSecret = item.Value;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        public void UpdateAll()
        {
            // Pricing and profile load even when the features step throws.
            try
            {
                UpdateFeatures();
            }
            finally
            {
                UpdatePricing();
                UpdateProfile();
            }
        }
        /// <summary>
        /// Replaces ACCData.GlobalPricing from the downloaded XML; if that fails, the previous
        /// value is kept.
        /// </summary>
        private void UpdatePricing()
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    ACCData.GlobalPricing = ACCFileFunctions.ReadPricingData(new MemoryStream(client.DownloadData("https://www.widget-host.example/widget_pricing.xml")));
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Starts the game reader on its own thread and waits on it with Join, so the caller is
        /// blocked until game.Start returns. The result is always true.
        /// </summary>
        private bool ACCGameStart()
        {
            accGameThread = new System.Threading.Thread(ThreadProc);
            accGameThread.SetApartmentState(ApartmentState.STA);
            accGameThread.TrySetApartmentState(ApartmentState.MTA);

            accGameThread.Start();
            accGameThread.Join();
            return true;
        }
        /// <summary>
        /// Handlers are attached before game.Start so no update is missed. Each handler stores the
        /// newest snapshot on this App, where the timers pick it up.
        /// </summary>
        public void ThreadProc()
        {
            game = new ACCGame();
            game.StaticInfoUpdated += new StaticInfoUpdatedHandler(Game_StaticInfoUpdated);
            game.PhysicsUpdated += new PhysicsUpdatedHandler(Game_PhysicsUpdated);
            game.GraphicsUpdated += new GraphicsUpdatedHandler(Game_GraphicsUpdated);
            game.GameStatusChanged += new GameStatusChangedHandler(Game_GameStatusChanged);
            game.Start();
        }

        /// <summary>
        /// Writes the backing field directly, which is what the GameStatus setter would do.
        /// </summary>
        void Game_GameStatusChanged(object sender, GameStatusEventArgs e)
        {
            this.gameStatus = e.GameStatus;
        }

        void Game_GraphicsUpdated(object sender, GraphicsEventArgs e)
        {
            this.Graphics = e.Graphics;
        }

        void Game_PhysicsUpdated(object sender, PhysicsEventArgs e)
        {
            this.Physics = e.Physics;
        }

        void Game_StaticInfoUpdated(object sender, StaticInfoEventArgs e)
        {
        }

        /// <summary>
        /// ThreadProc assigns game before ACCGameStart's Join returns, so game is set whenever
        /// accGameThread is.
        /// </summary>
        public bool ACCGameStop()
        {
            if (accGameThread != null)
            {
                game.Stop();
                // The thread ended once game.Start returned; Abort throws on this runtime.
                accGameThread.Join();
            }
            return true;
        }
        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each channel may appear only once.
        /// </summary>
        private void SetTexts()
        {
            TextsDict = new Dictionary<ACCPhysics, string>();
            TextsDict.Add(Models.ACCPhysics.gForce, "GForce");
            TextsDict.Add(Models.ACCPhysics.wheelSlip, "W-Slip");
            TextsDict.Add(Models.ACCPhysics.gas, "Throttle");
            TextsDict.Add(Models.ACCPhysics.brake, "Brake");
            TextsDict.Add(Models.ACCPhysics.tyreCoreTemp, "T-Temp");
            TextsDict.Add(Models.ACCPhysics.suspension, "Suspen.");
            TextsDict.Add(Models.ACCPhysics.damage, "Damage");
            TextsDict.Add(Models.ACCPhysics.speed, "Speed");
            TextsDict.Add(Models.ACCPhysics.rpm, "RPM");
            TextsDict.Add(Models.ACCPhysics.padLife, "PadLife");
            TextsDict.Add(Models.ACCPhysics.discLife, "DiscLife");
            TextsDict.Add(Models.ACCPhysics.heading, "Heading");
            TextsDict.Add(Models.ACCPhysics.pitch, "Pitch");
            TextsDict.Add(Models.ACCPhysics.roll, "Roll");
            TextsDict.Add(Models.ACCPhysics.turboBoost, "Turbo");
            TextsDict.Add(Models.ACCPhysics.BrakePadCompoundFront, "Brake Front");
            TextsDict.Add(Models.ACCPhysics.BrakePadCompoundRear, "Brake Rear");
            TextsDict.Add(Models.ACCPhysics.velocity, "V-Vector");
            TextsDict.Add(Models.ACCPhysics.localvelocity, "L-V-Vektor");
            TextsDict.Add(Models.ACCPhysics.localangularvelocity, "L-Angle-Vector");
        }
        /// <summary>
        /// Only one notice window exists at a time. A call made while one is open is dropped, and
        /// its header and text are never shown.
        /// </summary>
        public static void OpenNewFeaturesWindow(string header, string text)
        {
            if (newFeaturesWindow == null)
            {
                newFeaturesWindow = new ACCNewFeatures(header, text);
                newFeaturesWindow.Closed += NewFeaturesWindow_Closed;
                newFeaturesWindow.Show();
            }
        }

        /// <summary>
        /// Clearing the static reference lets the next call open a new window.
        /// </summary>
        private static void NewFeaturesWindow_Closed(object sender, EventArgs e)
        {
            newFeaturesWindow = null;
        }
    }
}
