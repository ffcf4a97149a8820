/*
 * Holds shared static state and fixed lookup tables in one static class. The state is a set of
 * fields of types Features, Pricing, ACCPassword and the extern track, car and DLC types, plus
 * version strings and a GlobalConnect instance. The tables are label/value lists meant for
 * dropdowns: most reuse Car as a pair of display text (model) and stored number (ID), and
 * StringAndString is used where the stored value is text. The nested CarSkins class downloads a
 * skin catalogue and joins each downloaded entry to carList by ID to add model, emblem and group
 * data. Every member is static, so all callers share one copy, and the field initializers fill
 * every list before any ACCData member is first used.
 */
using ACCWidgets;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Security;
using System.Security.Cryptography;

namespace ACCServerNamespace
{
    public static class ACCData
    {
        /// <summary>
        /// Starts as null, so any reader must handle null until some caller assigns a profile.
        /// </summary>
        static public ACCWidgets.WidgetProfile Profile = null;
        
        /// <summary>
        /// These fields and the ones below have no initializer, so each holds null until a caller
        /// assigns it. Code that reads them before then must check for null.
        /// </summary>
        public static Features GlobalFeatures;
        public static Pricing GlobalPricing;
        public static string VersionFromWebsite;
        public static string VersionFromDedServer;

        public static ACCPassword BackendPassword;
        public static ACCPassword KillCode;

        public static ACCTrackExtern ACCTracksExtern;
        public static ACCCarExtern ACCCarsExtern;
        public static ACCCarGroupExtern ACCCarGroupsExtern;

        public static ACCAddedDLCExtern OtherDLC1;
        public static ACCAddedDLCExtern OtherDLC2;
        public static ACCAddedDLCExtern OtherDLC3;
        public static ACCAddedDLCExtern OtherDLC4;

        public static string decryptPass = "DECRYPT_PASS_PLACEHOLDER";

        /// <summary>
        /// Only Website has an explicit value, and each later member counts up from it by one:
        /// Discord is 2, Twitter 3 and Twitch 8. A cast from 0 or from 9 gives a value with no
        /// named member.
        /// </summary>
        public enum SocialType
        {
            Website = 1,
            Discord,
            Twitter,
            Facebook,
            Youtube,
            GooglePlus,
            Instagram,
            Twitch
        }

        /// <summary>
        /// This is created by the static initializer, so one GlobalConnect instance exists before
        /// any ACCData member is used, and every caller shares it.
        /// </summary>
        public static GlobalConnect GlobalConnection = new GlobalConnect();
        public static SecureString secureString = null;

        /// <summary>
        /// Turns the downloaded skin catalogue into display-ready items. It reads ACCData.carList
        /// as the source of model names, emblems and groups.
        /// </summary>
        public static class CarSkins
        {            
            /// <summary>
            /// GetCarList returns its list and does not write it here, so a caller that wants this
            /// property filled must assign the result itself.
            /// </summary>
            public static List<CarItem> CarList { get; set; }

            /// <summary>
            /// Downloads the skin catalogue and fills in model, class and image URLs for each entry
            /// from carList; entries whose Id has no row in carList are left out. Returns the
            /// enriched list, or null when the download or the parse throws, so callers must handle null.
            /// </summary>
            public static List<CarItem> GetCarList()
            {                
                // The using block disposes the WebClient on every path, including the one where
                // the catch swallows an exception. DownloadData blocks the calling thread until
                // the whole response has arrived.
                using (WebClient wc = new WebClient())
                {
                    try
                    {
                        // The whole response is held in memory as one byte array, and a
                        // MemoryStream over it is passed to the parser. No partial download is
                        // ever parsed.
                        var temp = ACCFileFunctions.ReadAvailableCars(new System.IO.MemoryStream(
                            wc.DownloadData("https://www.skins-host.example/Widget/availableCars.xml")));
                        // Each downloaded entry is checked by a linear scan of carList. An entry
                        // with Id -1 survives this filter because carList contains the "All" row
                        // with ID -1. That entry then gets emblem "xxx" and group "None" below,
                        // and its button is hidden.
                        temp.RemoveAll(x => !ACCData.carList.Any(y => y.ID.Equals(x.Id)));
                        temp.ForEach(x => {
                            // The match is by ID alone and takes the first hit, so IDs in carList
                            // must stay unique or later rows with the same ID are never found.
                            // Entries with no row were removed above, so car is never null.
                            var car = ACCData.carList.Where(y => y.ID.Equals(x.Id)).FirstOrDefault();
                            // Only the file name comes from the catalogue; the host path is
                            // prepended here. Each call builds new item objects from a fresh
                            // download, so a second call does not add the prefix twice.
                            x.SkinImage = "https://www.skins-host.example/Widget/Skins/" + x.SkinImage;
                            x.Model = car.model;
                            // The emblem file name from carList becomes a URL. For example, emblem
                            // "audi.png" gives the base emblem path followed by "audi.png".
                            x.ManufImage = "https://www.skins-host.example/emblem/" + car.emblem;
                            x.CarGroup = car.cargroup;

                            // Id -1 is the only value that reaches this branch from the "All" row
                            // of carList. Every other surviving Id gets a visible button, and its
                            // Status is left as the parser set it.
                            if (x.Id == -1)
                            {
                                // In WPF, Hidden keeps the button's layout space while not drawing
                                // it, so rows stay aligned with the rows that show a button.
                                x.ButtonVisibility = System.Windows.Visibility.Hidden;
                                x.Status = 1;
                            }   
                            else
                            {
                                x.ButtonVisibility = System.Windows.Visibility.Visible;
                            }
                                
                        });
                        return temp;
                    }
                    catch (Exception)
                    {

                    }
                }

                // Reached only when the download, the parse or the join threw. The exception is
                // discarded, so the cause is lost and the caller sees only null.
                return null;
            }
        }

        #region Dropdown lists        

        /// <summary>
        /// Each entry holds a display name, an alias and a car slot count. The slot count is 50
        /// except Monza and Paul Ricard at 60, Spa at 80 and Suzuka at 105. The 19 entries are in
        /// alphabetical order by name, which matches the order Track.CompareTo gives when the list
        /// is sorted.
        /// </summary>
        public static List<Track> trackList = new List<Track>()
        {            
            {new Track("Barcelona", "barcelona", 50)},
            {new Track("Brands Hatch", "brands_hatch", 50)},
            {new Track("Donington Park", "donington", 50)},
            {new Track("Hungaroring", "hungaroring", 50)},            
            {new Track("Imola", "imola", 50 )},
            {new Track("Kyalami", "kyalami", 50)},
            {new Track("Laguna Seca", "laguna_seca", 50)},
            {new Track("Misano", "misano", 50)},
            {new Track("Monza", "monza", 60)},
            {new Track("Mount Panorama", "mount_panorama", 50)},
            {new Track("Nurburgring", "nurburgring", 50)},
            {new Track("Oulton Park", "oulton_park", 50)},
            {new Track("Paul Ricard", "paul_ricard", 60)},
            {new Track("Silverstone", "silverstone", 50)},
            {new Track("Snetterton", "snetterton", 50)},
            {new Track("Spa-Francorchamps", "spa", 80)},
            {new Track("Suzuka", "suzuka", 105)},
            {new Track("Zandvoort", "zandvoort", 50)},
            {new Track("Zolder", "zolder", 50)}
        };

        /// <summary>
        /// Built with the two-argument constructor, so carslots is 0 in every entry here and in the
        /// three lists below. Slot counts have to be taken from trackList. This list (11 entries)
        /// and the British (3), International (4) and World (1) lists together hold 19 aliases, the
        /// same 19 that trackList has.
        /// </summary>
        public static List<Track> standardTrackList = new List<Track>()
        {
                        
            {new Track("Barcelona", "barcelona")},
            {new Track("Brands Hatch", "brands_hatch")},            
            {new Track("Hungaroring", "hungaroring")},
            {new Track("Misano", "misano")},
            {new Track("Monza", "monza")},
            {new Track("Nurburgring", "nurburgring")},
            {new Track("Paul Ricard", "paul_ricard")},
            {new Track("Silverstone", "silverstone")},
            {new Track("Spa-Francorchamps", "spa")},
            {new Track("Zandvoort", "zandvoort")},
            {new Track("Zolder", "zolder")}
        };

        /// <summary>
        /// The display name "Donington" differs from "Donington Park" in trackList while the alias
        /// is the same. Any match between these lists must therefore use alias, not name.
        /// </summary>
        public static List<Track> britishGTTracks = new List<Track>()
        {
            {new Track("Donington", "donington")},
            {new Track("Oulton Park", "oulton_park")},
            {new Track("Snetterton", "snetterton")}
        };

        public static List<Track> internationalGTTracks = new List<Track>()
        {
            {new Track("Kyalami", "kyalami")},
            {new Track("Mount Panorama", "mount_panorama")},
            {new Track("Laguna Seca", "laguna_seca")},
            {new Track("Suzuka", "suzuka")}
        };

        public static List<Track> worldGTTracks = new List<Track>()
        {
 
            {new Track("Imola", "imola")}
        };

        /// <summary>
        /// The IDs GT3, GT4, GTC and TCX are the same strings used as cargroup in carList, so a
        /// selected group can be matched to cars by exact string. Nothing in carList has
        /// "FreeForAll", and the "All" row uses "None". The labels carry spaces, which take part in
        /// StringAndString.CompareTo.
        /// </summary>
        public static List<StringAndString> carGroupList = new List<StringAndString>()
        {            
            {new StringAndString(" FreeForAll    ", "FreeForAll")},
            {new StringAndString(" GT3 ", "GT3" )},
            {new StringAndString(" GT4 ", "GT4" )},
            {new StringAndString(" GTC ", "GTC" )},
            {new StringAndString(" TCX ", "TCX" )},
        };


        /// <summary>
        /// Car is used here only as a label/number pair, and the stored values run from 0 to 3.
        /// </summary>
        public static List<Car> trackMedalsList = new List<Car>()
        {            
            {new Car(" No medals ", 0)},
            {new Car(" 1 medal  ", 1)},
            {new Car(" 2 medals  ", 2 )},
            {new Car(" 3 medals  ", 3 )}
        };



        /// <summary>
        /// The stored values are 0, 1, 3, 4 and 5, with no entry for 2. A lookup by ID with value 2
        /// finds nothing in this list.
        /// </summary>
        public static List<Car> formationLapTypeList = new List<Car>()
        {            
            {new Car("Old limiter lap", 0)},
            {new Car("Free, only usable for private servers", 1)},
            {new Car("Default formation lap UI", 3)},
            {new Car("Free formation lap + 1 ghosted cars lap" , 4)},
            {new Car("Short formation lap with UI + 1 ghosted cars lap", 5 )}
        };

        

        /// <summary>
        /// The values are seconds in steps of 30, from 0 to 450 (16 entries). For example, "1:30"
        /// stores 90 and "7:30" stores 450.
        /// </summary>
        public static List<Car> Time30SecStep = new List<Car>()
        {            
            {new Car("0", 0 )},
            {new Car("30 sec", 30)},
            {new Car("1 min", 60 )},
            {new Car("1:30", 90 )},
            {new Car("2 min", 120)},
            {new Car("2:30", 150)},
            {new Car("3 min", 180)},
            {new Car("3:30", 210)},
            {new Car("4 min", 240)},
            {new Car("4:30", 270)},
            {new Car("5 min", 300)},
            {new Car("5:30", 330)},
            {new Car("6 min", 360)},
            {new Car("6:30", 390)},
            {new Car("7 min", 420)},
            {new Car("7:30", 450)}
        };

        /// <summary>
        /// Holds the whole numbers 1 to 50 with matching labels. There is no entry for 0.
        /// </summary>
        public static List<Car> TyreSets = new List<Car>()
        {            
            {new Car("1", 1 )},
            {new Car("2", 2 )},
            {new Car("3", 3 )},
            {new Car("4", 4 )},
            {new Car("5", 5 )},
            {new Car("6", 6 )},
            {new Car("7", 7 )},
            {new Car("8", 8 )},
            {new Car("9", 9)},
            {new Car("10", 10 )},
            {new Car("11", 11 )},
            {new Car("12", 12 )},
            {new Car("13", 13 )},
            {new Car("14", 14 )},
            {new Car("15", 15 )},
            {new Car("16", 16 )},
            {new Car("17", 17 )},
            {new Car("18", 18 )},
            {new Car("19", 19)},
            {new Car("20", 20 )},
            {new Car("21", 21 )},
            {new Car("22", 22 )},
            {new Car("23", 23 )},
            {new Car("24", 24 )},
            {new Car("25", 25 )},
            {new Car("26", 26 )},
            {new Car("27", 27 )},
            {new Car("28", 28 )},
            {new Car("29", 29)},
            {new Car("30", 30 )},
            {new Car("31", 31 )},
            {new Car("32", 32 )},
            {new Car("33", 33 )},
            {new Car("34", 34 )},
            {new Car("35", 35 )},
            {new Car("36", 36 )},
            {new Car("37", 37 )},
            {new Car("38", 38)},
            {new Car("39", 39 )},
            {new Car("40", 40 )},
            {new Car("41", 41 )},
            {new Car("42", 42 )},
            {new Car("43", 43 )},
            {new Car("44", 44 )},
            {new Car("45", 45 )},
            {new Car("46", 46 )},
            {new Car("47", 47)},
            {new Car("48", 48 )},
            {new Car("49", 49 )},
            {new Car("50", 50 )}            
        };

        /// <summary>
        /// Off is stored as -1, so it stays distinct from a real 0. Above 0 the values go up in
        /// tens to 90 and then to 99.
        /// </summary>
        public static List<Car> OffTo99Steps = new List<Car>()
        {
            new Car(" Off   ", -1),
            new Car(" 0    ", 0),
            new Car(" 10   ", 10),
            new Car(" 20   ", 20),
            new Car(" 30   ", 30),
            new Car(" 40   ", 40),
            new Car(" 50   ", 50),
            new Car(" 60   ", 60),
            new Car(" 70   ", 70),
            new Car(" 80   ", 80),
            new Car(" 90   ", 90),
            new Car(" 99   ", 99)
        };

        /// <summary>
        /// The values are seconds, while the labels are minutes. For example, "10 min" is 10 × 60 =
        /// 600. Past Off (-1) and 0, the list runs in 10-minute steps up to 340 min = 20400.
        /// </summary>
        public static List<Car> OffTo300Steps = new List<Car>()
        {
            new Car(" Off   ", -1),
            new Car(" 0    ", 0),
            new Car(" 10 min  ", 600),
            new Car(" 20 min  ", 1200),
            new Car(" 30 min  ", 1800),
            new Car(" 40 min  ", 2400),
            new Car(" 50 min  ", 3000),
            new Car(" 60 min  ", 3600),
            new Car(" 70 min  ", 4200),
            new Car(" 80 min  ", 4800),
            new Car(" 90 min  ", 5400),
            new Car(" 100 min  ", 6000),
            new Car(" 110 min  ", 6600),
            new Car(" 120 min  ", 7200),
            new Car(" 130 min  ", 7800),
            new Car(" 140 min  ", 8400),
            new Car(" 150 min  ", 9000),
            new Car(" 160 min  ", 9600),
            new Car(" 170 min  ", 10200),
            new Car(" 180 min  ", 10800),
            new Car(" 190 min  ", 11400),
            new Car(" 200 min  ", 12000),
            new Car(" 210 min  ", 12600),
            new Car(" 220 min  ", 13200),
            new Car(" 230 min  ", 13800),
            new Car(" 240 min  ", 14400),
            new Car(" 250 min  ", 15000),
            new Car(" 260 min  ", 15600),
            new Car(" 270 min  ", 16200),
            new Car(" 280 min  ", 16800),
            new Car(" 290 min  ", 17400),
            new Car(" 300 min  ", 18000),
            new Car(" 310 min  ", 18600),
            new Car(" 320 min  ", 19200),
            new Car(" 330 min  ", 19800),
            new Car(" 340 min  ", 20400)            
        };

        /// <summary>
        /// The stored values are 1 for Friday, 2 for Saturday and 3 for Sunday. There is no 0.
        /// </summary>
        public static List<Car> Days = new List<Car>()
        {
            {new Car("Friday", 1)},
            {new Car("Saturday", 2)},
            {new Car("Sunday", 3)}
        };

        /// <summary>
        /// Holds the whole numbers 0 to 24 (25 entries), each labelled with an "x" suffix.
        /// </summary>
        public static List<Car> TimeFactor = new List<Car>()
        {
            {new Car("0x", 0)},
            {new Car("1x", 1)},
            {new Car("2x", 2)},
            {new Car("3x", 3)},
            {new Car("4x", 4)},
            {new Car("5x", 5)},
            {new Car("6x", 6)},
            {new Car("7x", 7)},
            {new Car("8x", 8)},
            {new Car("9x", 9)},
            {new Car("10x", 10)},
            {new Car("11x", 11)},
            {new Car("12x", 12)},
            {new Car("13x", 13)},
            {new Car("14x", 14)},
            {new Car("15x", 15)},
            {new Car("16x", 16)},
            {new Car("17x", 17)},
            {new Car("18x", 18)},
            {new Car("19x", 19)},
            {new Car("20x", 20)},
            {new Car("21x", 21)},
            {new Car("22x", 22)},
            {new Car("23x", 23)},
            {new Car("24x", 24)}
        };

        /// <summary>
        /// Holds the hours 0 to 23. The value is the hour alone, not seconds or minutes.
        /// </summary>
        public static List<Car> HourOfDay = new List<Car>()
        {
            {new Car("0:00", 0)},
            {new Car("1:00", 1)},
            {new Car("2:00", 2)},
            {new Car("3:00", 3)},
            {new Car("4:00", 4)},
            {new Car("5:00", 5)},
            {new Car("6:00", 6)},
            {new Car("7:00", 7)},
            {new Car("8:00", 8)},
            {new Car("9:00", 9)},
            {new Car("10:00", 10)},
            {new Car("11:00", 11)},
            {new Car("12:00", 12)},
            {new Car("13:00", 13)},
            {new Car("14:00", 14)},
            {new Car("15:00", 15)},
            {new Car("16:00", 16)},
            {new Car("17:00", 17)},
            {new Car("18:00", 18)},
            {new Car("19:00", 19)},
            {new Car("20:00", 20)},
            {new Car("21:00", 21)},
            {new Car("22:00", 22)},
            {new Car("23:00", 23)}
        };

        /// <summary>
        /// The stored value is a single letter, P, Q or R, not the full session name.
        /// </summary>
        public static List<StringAndString> SessionTypes = new List<StringAndString>()
        {
            {new StringAndString("Practice", "P")},
            {new StringAndString("Qualification", "Q")},
            {new StringAndString("Race", "R")}
        };


        /// <summary>
        /// Steps by 1 from 0 to 10, then by 10 up to 100, and ends with 105. The last entry lets
        /// Suzuka's 105 slots from trackList be chosen. A value such as 55 has no entry here.
        /// </summary>
        public static List<Car> CarSlots = new List<Car>()
        {
            {new Car(" 0   ", 0 )},
            {new Car(" 1   ", 1 )},
            {new Car(" 2   ", 2 )},
            {new Car(" 3   ", 3 )},
            {new Car(" 4   ", 4 )},
            {new Car(" 5   ", 5 )},
            {new Car(" 6   ", 6 )},
            {new Car(" 7   ", 7)},
            {new Car(" 8   ", 8 )},
            {new Car(" 9   ", 9 )},
            {new Car(" 10   ", 10 )},
            {new Car(" 20   ", 20 )},
            {new Car(" 30   ", 30 )},
            {new Car(" 40   ", 40)},
            {new Car(" 50   ", 50 )},
            {new Car(" 60   ", 60 )},
            {new Car(" 70   ", 70 )},
            {new Car(" 80   ", 80 )},
            {new Car(" 90   ", 90 )},
            {new Car(" 100   ", 100 )},
            { new Car(" 105   ", 105) }
        };

        /// <summary>
        /// Has the same steps as CarSlots but stops at 100, giving 20 entries.
        /// </summary>
        public static List<Car> OTo100Steps = new List<Car>()
        {
            {new Car(" 0   ", 0 )},
            {new Car(" 1   ", 1 )},
            {new Car(" 2   ", 2 )},
            {new Car(" 3   ", 3 )},
            {new Car(" 4   ", 4 )},
            {new Car(" 5   ", 5 )},
            {new Car(" 6   ", 6 )},
            {new Car(" 7   ", 7)},
            {new Car(" 8   ", 8 )},
            {new Car(" 9   ", 9 )},
            {new Car(" 10   ", 10 )},
            {new Car(" 20   ", 20 )},
            {new Car(" 30   ", 30 )},
            {new Car(" 40   ", 40)},
            {new Car(" 50   ", 50 )},
            {new Car(" 60   ", 60 )},
            {new Car(" 70   ", 70 )},
            {new Car(" 80   ", 80 )},
            {new Car(" 90   ", 90 )},
            {new Car(" 100   ", 100 )}
        };

        /// <summary>
        /// Same as OTo100Steps without the 0 entry, giving 19 entries, so the smallest value that
        /// can be picked is 1.
        /// </summary>
        public static List<Car> OneTo100Steps = new List<Car>()
        {
            
            {new Car(" 1   ", 1 )},
            {new Car(" 2   ", 2 )},
            {new Car(" 3   ", 3 )},
            {new Car(" 4   ", 4 )},
            {new Car(" 5   ", 5 )},
            {new Car(" 6   ", 6 )},
            {new Car(" 7   ", 7)},
            {new Car(" 8   ", 8 )},
            {new Car(" 9   ", 9 )},
            {new Car(" 10   ", 10 )},
            {new Car(" 20   ", 20 )},
            {new Car(" 30   ", 30 )},
            {new Car(" 40   ", 40)},
            {new Car(" 50   ", 50 )},
            {new Car(" 60   ", 60 )},
            {new Car(" 70   ", 70 )},
            {new Car(" 80   ", 80 )},
            {new Car(" 90   ", 90 )},
            {new Car(" 100   ", 100 )}
        };

        /// <summary>
        /// The values are seconds, with -1 for Off. The steps are 5 minutes up to 100 min, 10
        /// minutes up to 300 min, then 100 minutes up to 600 min. For example, "45 min" is 2700 and
        /// "600 min" is 36000.
        /// </summary>
        public static List<Car> OffTo600Steps5 = new List<Car>()
        {
            new Car(" Off   ", -1),
            new Car(" 0   ", 0),
            new Car(" 5 min ", 300),
            new Car(" 10 min ", 600),
            new Car(" 15 min ", 900),
            new Car(" 20 min ", 1200),
            new Car(" 25 min ", 1500),
            new Car(" 30 min ", 1800),
            new Car(" 35 min ", 2100),
            new Car(" 40 min ", 2400),
            new Car(" 45 min ", 2700),
            new Car(" 50 min ", 3000),
            new Car(" 55 min ", 3300),
            new Car(" 60 min ", 3600),
            new Car(" 65 min ", 3900),
            new Car(" 70 min ", 4200),
            new Car(" 75 min ", 4500),
            new Car(" 80 min ", 4800),
            new Car(" 85 min ", 5100),
            new Car(" 90 min ", 5400),
            new Car(" 95 min ", 5700),
            new Car(" 100 min ", 6000),
            new Car(" 110 min ", 6600),
            new Car(" 120 min ", 7200),
            new Car(" 130 min ", 7800),
            new Car(" 140 min ", 8400),
            new Car(" 150 min ", 9000),
            new Car(" 160 min ", 9600),
            new Car(" 170 min ", 10200),
            new Car(" 180 min ", 10800),
            new Car(" 190 min ", 11400),
            new Car(" 200 min ", 12000),
            new Car(" 210 min ", 12600),
            new Car(" 220 min ", 13200),
            new Car(" 230 min ", 13800),
            new Car(" 240 min ", 14400),
            new Car(" 250 min ", 15000),
            new Car(" 260 min ", 15600),
            new Car(" 270 min ", 16200),
            new Car(" 280 min ", 16800),
            new Car(" 290 min ", 17400),
            new Car(" 300 min ", 18000),
            new Car(" 400 min ", 24000),
            new Car(" 500 min ", 30000),
            new Car(" 600 min ", 36000)
        };

        /// <summary>
        /// The values are seconds, with no 0 entry. After Off (-1) the smallest choice is 2 min =
        /// 120, then 5 min = 300. From there the steps are 5 minutes up to 100 min and 10 minutes
        /// up to 120 min = 7200.
        /// </summary>
        public static List<Car> OffTo100Steps5 = new List<Car>()
        {
            new Car(" Off   ", -1),
            new Car(" 2 min   ", 120),
            new Car(" 5 min   ", 300),     
            new Car(" 10 min  ", 600),
            new Car(" 15 min  ", 900),
            new Car(" 20 min  ", 1200),
            new Car(" 25 min  ", 1500),
            new Car(" 30 min  ", 1800),
            new Car(" 35 min  ", 2100),
            new Car(" 40 min  ", 2400),
            new Car(" 45 min  ", 2700),
            new Car(" 50 min  ", 3000),
            new Car(" 55 min  ", 3300),
            new Car(" 60 min  ", 3600),
            new Car(" 65 min  ", 3900),
            new Car(" 70 min  ", 4200),
            new Car(" 75 min  ", 4500),
            new Car(" 80 min  ", 4800),
            new Car(" 85 min  ", 5100),
            new Car(" 90 min  ", 5400),
            new Car(" 95 min  ", 5700),
            new Car(" 100 min  ", 6000),
            new Car(" 110 min  ", 6600),
            new Car(" 120 min  ", 7200)
        };

        /// <summary>
        /// Unlike the Off… lists, these values are minutes, not seconds. For example, "1h 10 min"
        /// stores 70 and "24h" stores 1440. The step sizes grow from 5 minutes to 10, then 30, then
        /// 60.
        /// </summary>
        public static List<Car> Duration = new List<Car>()
        {
            {new Car(" 5 min  ", 5 )},
            {new Car(" 10 min  ", 10)},
            {new Car(" 15 min  ", 15 )},
            {new Car(" 20 min  ", 20 )},
            {new Car(" 25 min  ", 25)},
            {new Car(" 30 min  ", 30 )},
            {new Car(" 35 min  ", 35 )},
            {new Car(" 40 min  ", 40)},
            {new Car(" 45 min  ", 45 )},
            {new Car(" 50 min  ", 50 )},
            {new Car(" 55 min  ", 55 )},
            {new Car(" 1h  ", 60 )},
            {new Car(" 1h 10 min  ", 70)},
            {new Car(" 1h 20 min  ", 80 )},
            {new Car(" 1h 30 min  ", 90 )},
            {new Car(" 1h 40 min  ", 100)},
            {new Car(" 1h 50 min  ", 110 )},
            {new Car(" 2h  ", 120 )},
            {new Car(" 2h 10 min", 130)},
            {new Car(" 2h 20 min", 140 )},
            {new Car(" 2h 30 min", 150 )},
            {new Car(" 2h 40 min", 160)},
            {new Car(" 2h 50 min", 170 )},
            {new Car(" 3h  ", 180 )},
            {new Car(" 3h 30 min", 210)},
            {new Car(" 4h  ", 240 )},
            {new Car(" 4h 30 min", 270 )},
            {new Car(" 5h  ", 300)},
            {new Car(" 5h 30 min", 330 )},
            {new Car(" 6h  ", 360 )},
            {new Car(" 7h  ", 420 )},
            {new Car(" 8h  ", 480 )},
            {new Car(" 9h  ", 540)},
            {new Car(" 10h  ", 600 )},
            {new Car(" 11h  ", 660 )},
            {new Car(" 12h  ", 720 )},
            {new Car(" 13h  ", 780 )},
            {new Car(" 14h  ", 840 )},
            {new Car(" 15h  ", 900 )},
            {new Car(" 16h  ", 960 )},
            {new Car(" 17h  ", 1020 )},
            {new Car(" 18h  ", 1080 )},
            {new Car(" 19h  ", 1140 )},
            {new Car(" 20h  ", 1200 )},
            {new Car(" 21h  ", 1260 )},
            {new Car(" 22h  ", 1320 )},
            {new Car(" 23h  ", 1380 )},
            {new Car(" 24h  ", 1440 )}
        };

        /// <summary>
        /// Holds 0 to 100 in steps of 5, giving 21 entries.
        /// </summary>
        public static List<Car> OTo100Steps5 = new List<Car>()
        {
            {new Car(" 0   ", 0 )},
            {new Car(" 5   ", 5 )},
            {new Car(" 10   ", 10 )},
            {new Car(" 15   ", 15 )},
            {new Car(" 20   ", 20 )},
            {new Car(" 25   ", 25 )},
            {new Car(" 30   ", 30 )},
            {new Car(" 35   ", 35 )},
            {new Car(" 40   ", 40 )},
            {new Car(" 45   ", 45 )},
            {new Car(" 50   ", 50 )},
            {new Car(" 55   ", 55 )},
            {new Car(" 60   ", 60 )},
            {new Car(" 65   ", 65 )},
            {new Car(" 70   ", 70 )},
            {new Car(" 75   ", 75 )},
            {new Car(" 80   ", 80 )},
            {new Car(" 85   ", 85 )},
            {new Car(" 90   ", 90 )},
            {new Car(" 95   ", 95 )},
            {new Car(" 100   ", 100 )}
        };

        /// <summary>
        /// Steps by 5 up to 100, then by 10 up to 200, giving 31 entries.
        /// </summary>
        public static List<Car> OTo200Steps = new List<Car>()
        {
            { new Car(" 0   ", 0) },
            { new Car(" 5   ", 5) },
            { new Car(" 10   ", 10) },
            { new Car(" 15   ", 15) },
            { new Car(" 20   ", 20) },
            { new Car(" 25   ", 25) },
            { new Car(" 30   ", 30) },
            { new Car(" 35   ", 35) },
            { new Car(" 40   ", 40) },
            { new Car(" 45   ", 45) },
            { new Car(" 50   ", 50) },
            { new Car(" 55   ", 55) },
            { new Car(" 60   ", 60) },
            { new Car(" 65   ", 65) },
            { new Car(" 70   ", 70) },
            { new Car(" 75   ", 75) },
            { new Car(" 80   ", 80) },
            { new Car(" 85   ", 85) },
            { new Car(" 90   ", 90) },
            { new Car(" 95   ", 95) },
            { new Car(" 100   ", 100) },
            { new Car(" 110   ", 110) },
            { new Car(" 120   ", 120) },
            { new Car(" 130   ", 130) },
            { new Car(" 140   ", 140) },
            { new Car(" 150   ", 150) },
            { new Car(" 160   ", 160) },
            { new Car(" 170   ", 170) },
            { new Car(" 180   ", 180) },
            { new Car(" 190   ", 190) },
            { new Car(" 200   ", 200 ) }
        };

        /// <summary>
        /// The stored values are 0 for Bronze through 3 for Platinum.
        /// </summary>
        public static List<Car> driverCategory = new List<Car>()
        {
            {new Car("Bronze", 0)},
            {new Car("Silver", 1)},
            {new Car("Gold", 2)},
            {new Car("Platinum", 3)}
        };

        /// <summary>
        /// The parameterless constructor and settable properties let instances be made empty and
        /// filled afterwards. The two-argument constructor leaves carslots at 0.
        /// </summary>
        [System.Serializable]
        public class Track: IComparable<Track>
        {
            public Track() { }
            public Track(string name, string alias) { this.name = name; this.alias = alias; }

            public Track(string name, string alias, int carslots) { this.name = name; this.alias = alias; this.carslots = carslots; }

            public string name { get; set; }
            public string alias { get; set; }
            public int carslots { get; set; }

            /// <summary>
            /// Uses neither this instance nor its fields. It compares only its two arguments with
            /// string.CompareTo, which throws when name1 is null.
            /// </summary>
            public int SortByNameAscending(string name1, string name2)
            {
                return name1.CompareTo(name2);
            }
            // CompareTo method  
            public int CompareTo(Track other)
            {
                // A null other counts as smaller, so in an ascending sort null entries go first. A
                // null name on this instance throws. The string comparison is culture-sensitive:
                // "Imola" before "Kyalami" gives a negative result.
                if (other != null)
                    return this.name.CompareTo(other.name);
                else
                    return 1;
            }
        }

        /// <summary>
        /// Serves both as a car model record, through the four-argument constructor, and as a
        /// generic label/number pair for the lists above. The two-argument constructor leaves
        /// emblem and cargroup null.
        /// </summary>
        [System.Serializable]
        public class Car: IComparable<Car>
        {
            public Car() { }
            public Car(string model, int ID) { this.model = model; this.ID = ID; }
            public Car(string model, int ID, string emblem, string cargroup) { this.model = model; this.ID = ID; this.emblem = emblem; this.cargroup = cargroup; }
            public string model { get; set; }
            public int ID { get; set; }
            public string emblem { get; set; }
            public string cargroup { get; set; }

            public int SortByNameAscending(string name1, string name2)
            {
                return name1.CompareTo(name2);
            }
            // CompareTo method  
            public int CompareTo(Car other)
            {
                // Ordering is by the display text in model, not by ID. In carList, for example,
                // "Alpine A110 GT4" (50) sorts ahead of "Aston Martin Vantage GT4" (51) and ahead
                // of "Audi R8 LMS" (3). A null other counts as smaller.
                if (other != null)
                    return this.model.CompareTo(other.model);
                else
                    return 1;
            }
        }

        /// <summary>
        /// The same label/value pair as Car, except that ID is a string. Two instances can share an
        /// ID; CompareTo looks only at model.
        /// </summary>
        [System.Serializable]
        public class StringAndString : IComparable<StringAndString>
        {
            public StringAndString() { }
            public StringAndString(string model, string ID) { this.model = model; this.ID = ID; }
            public string model { get; set; }
            public string ID { get; set; }

            public int SortByNameAscending(string name1, string name2)
            {
                return name1.CompareTo(name2);
            }
            // CompareTo method  
            public int CompareTo(StringAndString other)
            {
                // Compares model only, with a culture-sensitive string comparison, so labels that
                // start with a space sort by their spaces too. A null other counts as smaller.
                if (other != null)
                    return this.model.CompareTo(other.model);
                else
                    return 1;
            }
        }

        /// <summary>
        /// GetCarList matches downloaded Ids against ID here and takes the first hit, so each ID
        /// must appear once. IDs 0 to 31 are all used, along with 50 to 61 except 54. The "All" row
        /// uses -1. The emblem file name is appended to the emblem URL, and cargroup uses the same
        /// strings as the IDs in carGroupList. The entries are not in model order; Car.CompareTo
        /// sorts them by model.
        /// </summary>
        public static List<Car> carList = new List<Car>()
        {
            { new Car("All", -1, "xxx", "None" )},
            { new Car("Ferrari 488 Challenge Evo", 26, "ferrari.png", "GTC") },
            { new Car("BMW M2 CS Racing" , 27, "bmw.png", "TCX" )},
            { new Car( "Porsche 911 GT3 Cup (Type 992)" , 28, "porsche.png", "GTC" )},
            { new Car( "Lamborghini Huracan Super Trofeo EVO2" , 29, "lamborghini.png", "GTC" )},
            { new Car( "Audi R8 LMS GT3 EVO II" , 31, "audi.png", "GT3" )},
            { new Car("Aston Martin Vantage V8 GT3", 20, "aston_martin.png", "GT3") },
            { new Car("Aston Martin Vantage V12 GT3", 12, "aston_martin.png", "GT3") },
            { new Car("Audi R8 LMS", 3, "audi.png", "GT3") },
            { new Car("Audi R8 LMS Evo (2019)", 19, "audi.png", "GT3") },
            { new Car("Bentley Continental GT3 (2016)", 11, "bentley.png", "GT3") },
            { new Car("Bentley Continental GT3 (2018)", 8, "bentley.png", "GT3") },
            { new Car("BMW M6 GT3", 7, "bmw.png", "GT3") },
            { new Car("BMW M4 GT3 (2022)", 30, "bmw.png", "GT3")},
            { new Car("Ferrari 488 GT3", 2, "ferrari.png", "GT3") },
            { new Car("Ferrari 488 GT3 Evo (2020)", 24, "ferrari.png", "GT3") },
            { new Car("Honda NSX Evo (2019)", 21, "honda.png", "GT3") },
            { new Car("Honda NSX GT3", 17, "honda.png", "GT3") },
            { new Car("Jaguar G3", 14, "jaguar.png", "GT3") },
            { new Car("Lamborghini Gallardo R-EX", 13, "lamborghini.png", "GT3") },
            { new Car("Lamborghini Huracan Evo (2019)", 16, "lamborghini.png", "GT3") },
            { new Car("Lamborghini Huracan GT3", 4, "lamborghini.png", "GT3") },
            { new Car("Lamborghini Huracan SuperTrofeo", 18, "lamborghini.png", "GTC") },
            { new Car("Lexus RC F GT3", 15, "lexus.png", "GT3") },
            { new Car("McLaren 650S GT3", 5, "mclaren.png", "GT3") },
            { new Car("McLaren 720S GT3", 22, "mclaren.png", "GT3") },
            { new Car("Mercedes AMG GT3", 1, "mercedes.png", "GT3") },
            { new Car("Mercedes AMG GT3 (2020)", 25, "mercedes.png", "GT3") },
            { new Car("Nissan GT-R Nismo GT3 (2017)", 10, "nissan.png", "GT3") },
            { new Car("Nissan GT-R Nismo GT3 (2018)", 6, "nissan.png", "GT3") },
            { new Car("Porsche 911 II GT3 R (2019)", 23, "porsche.png", "GT3") },
            { new Car("Porsche 991 GT3 R", 0, "porsche.png", "GT3") },
            { new Car("Porsche 991 II GT3 Cup", 9, "porsche.png", "GTC") },
            { new Car("Alpine A110 GT4", 50, "alpine.png", "GT4") },
            { new Car("Aston Martin Vantage GT4", 51, "aston_martin.png", "GT4") },
            { new Car("Audi R8 LMS GT4", 52, "audi.png", "GT4") },
            { new Car("BMW M4 GT4", 53, "bmw.png", "GT4") },
            { new Car("Chevrolet Camaro GT4", 55, "chevrolet.png", "GT4") },
            { new Car("Ginetta G55 GT4", 56, "ginetta.png", "GT4") },
            { new Car("KTM X-Bow GT4", 57, "ktm.png", "GT4") },
            { new Car("Maserati MC GT4", 58, "maserati.png", "GT4") },
            { new Car("McLaren 570S GT4", 59, "mclaren.png", "GT4") },
            { new Car("Mercedes AMG GT4", 60, "mercedes.png", "GT4") },
            { new Car("Porsche 718 Cayman GT4", 61, "porsche.png", "GT4")}            
        };
        #endregion
    }
}
