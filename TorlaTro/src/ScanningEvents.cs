/*
 * Holds the string names for scanning actions, a key-to-action mapper that ignores held keys, and
 * ScanSettings, the in-memory copy of one scan profile. ScanSettings reads and writes its values
 * through a ScanProfileManager. Its constructor upgrades the application settings if flagged,
 * opens the default profile, seeds it with defaults on first run, and then loads it. Changing
 * profile reloads the fields, while SaveSettings writes them back and persists the application
 * settings. KeyboardShortcutManager keeps its own last-key state, which the owner clears through
 * OnKeyUp.
 */
using System;
using System.Windows.Forms;

namespace TorlaTro
{
    /// <summary>
    /// These are plain string constants, each equal to its own name. which() only ever returns
    /// NONE, ROTATE_LEFT or ROTATE_RIGHT.
    /// </summary>
    public class ScanningEvents
    {
        public const string NONE = "NONE";
        public const string ROTATE_LEFT = "ROTATE_LEFT";
        public const string ROTATE_RIGHT = "ROTATE_RIGHT";
        public const string ROTATE_180 = "ROTATE_180";
        public const string SIZE_ZOOM = "SIZE_ZOOM";
        public const string SIZE_NORMAL = "SIZE_NORMAL";
    }

    /// <summary>
    /// Turns key-down events into rotation commands and suppresses repeats. A key fires once, then
    /// yields NONE until OnKeyUp clears lastKey or a different key arrives.
    /// </summary>
    class KeyboardShortcutManager
    {
        /// <summary>
        /// Holds the key from the previous call. Keys.None means the next key, whatever it is, is
        /// treated as new.
        /// </summary>
        private Keys lastKey;

        public KeyboardShortcutManager()
        {
            lastKey = Keys.None;
        }

        /// <summary>
        /// Example: pressing Left gives ROTATE_LEFT and its auto-repeats give NONE. Pressing Right
        /// while Left is held gives ROTATE_RIGHT, because only the immediately previous key is
        /// compared. After OnKeyUp, Left fires again.
        /// </summary>
        public string which(KeyEventArgs e)
        {
            string t = ScanningEvents.NONE;

            Keys ki = e.KeyCode;
            if (ki == lastKey)
                return t;
            // lastKey is recorded before the switch, so an unmapped key also becomes lastKey and
            // its own repeats are suppressed.
            lastKey = ki;

            switch (ki)
            {
                case Keys.Left:
                    t = ScanningEvents.ROTATE_LEFT;
                    break;
                case Keys.Right:
                    t = ScanningEvents.ROTATE_RIGHT;
                    break;
                default:
                    t = ScanningEvents.NONE;
                    break;
            }

            return t;
        }

        public void OnKeyUp()
        {
            // This clears on any key release, not only the release of the key that set lastKey.
            // Releasing some other key therefore re-arms a key still being held.
            lastKey = Keys.None;
        }
    }

    /// <summary>
    /// Each property mirrors one named profile setting. A new property is stored only if
    /// SaveSettings writes it, read back only if LoadFromProfile reads it, and seeded only if
    /// LoadFirstTimeDefaultsIfNeeded sets it.
    /// </summary>
    public class ScanSettings : ICloneable
    {
        public const string SCANCOLORDEPTH_COLOR = "Color";                    // Stored as 24-bit RGB
        public const string SCANCOLORDEPTH_RGB = "Red-Green-Blue";                    // Stored as 24-bit RGB
        public const string SCANCOLORDEPTH_GRAY = "Grayscale";                    // Stored as 8-bit RGB
        public const string SCANCOLORDEPTH_BW = "Black & White";                    // Stored as 1-bit RGB (Black and White)

        /// <summary>
        /// These bit depths pair with the colour modes above. TiffColorDepthValues lists them from
        /// deepest to shallowest.
        /// </summary>
        public const int TIFFCOLORDEPTH_COLOR = 24;
        public const int TIFFCOLORDEPTH_GRAY = 8;
        public const int TIFFCOLORDEPTH_BW = 1;

        /// <summary>
        /// Assigned once in the constructor and never replaced. Every load and save goes to
        /// whichever profile it currently points at.
        /// </summary>
        private ScanProfileManager spm = null;

        public string SelectedSourceName { get; set; }
        public bool UseDocumentFeeder { get; set; }
        public bool UseDuplex { get; set; }
        public string ColorMode { get; set; }
        public int Contrast { get; set; }
        public int Brightness { get; set; }
        public int Gamma { get; set; }
        /// <summary>
        /// Resolution and PaperRotation are kept as the strings stored in the profile, for example
        /// "300" and "0°".
        /// </summary>
        public string Resolution { get; set; }
        public string PaperRotation { get; set; }
        public string PaperSize { get; set; }

        // Blank page discard
        public bool DiscardBlankPages { get; set; }
        /// <summary>
        /// The first-run value is BLANKTHRESHOLD_DEFAULT, the highest entry in
        /// BlankThresholdValues.
        /// </summary>
        public decimal BlankPageThreshold { get; set; }

        // Scanner specific
        public bool ScannerAutoBorderDetect { get; set; }
        public bool ScannerAutoDeskew { get; set; }
        public bool ScannerShowUI { get; set; }
        public bool ScannerDTWAINLogging { get; set; }
        public decimal ScanAreaWidth { get; set; }
        public decimal ScanAreaHeight { get; set; }
        public decimal ScanAreaLeftOffset { get; set; }
        public decimal ScanAreaTopOffset { get; set; }
        public string ScanAreaUnit { get; set; }

        // Barcode reader specific
        public int BarcodeMinLength { get; set; }
        /// <summary>
        /// Stored in the profile as a string collection of the formats' integer values.
        /// LoadFromProfile and SaveSettings convert between the two forms.
        /// </summary>
        public ZXing.BarcodeFormat[] BarcodeSymbolList { get; set; }
        public bool BarcodeAlphaNumericOnly { get; set; }
        public bool BarcodeCheckCompanyIdentifier { get; set; }
        public bool BarcodeEntryReuseLastEntered { get; set; }
        public string LastBarcodeEntered { get; set; }

        // Post-processing
        public bool DeskewPage { get; set; }                                        // False during testing because it takes a long time
        public bool BlackBorderRemoval { get; set; }
        public bool Despeckle { get; set; }
        public int DespeckleLevel { get; set; }
        public bool DarkenPage { get; set; }

        // Color removal
        public string DropoutColor1 { get; set; }
        public string DropoutColor2 { get; set; }
        public int DropoutColor1Brightness { get; set; }
        public int DropoutColor2Brightness { get; set; }

        // Uploading
        public bool SignOutAfterUpload { get; set; }

        // Color conversion post-processing
        public int Dropout1Sensitivity { get; set; }
        public int Dropout2Sensitivity { get; set; }

        // Tiff creation
        public int TiffColorDepth { get; set; }
        public int TiffResolution { get; set; }

        // Threshold (0-100)
        public int Threshold { get; set; }

        public ScanSettings()
        {
            if (Properties.Settings.Default.NeedsUpgrade)
            {
                Properties.Settings.Default.Upgrade();
            }
            // The order matters. spm must exist before LoadFirstTimeDefaultsIfNeeded, because its
            // SaveSettings writes through it, and the load runs last so the fields come from the
            // stored profile.
            spm = new ScanProfileManager(ScanProfileManager.DEFAULT_PROFILE);
            LoadFirstTimeDefaultsIfNeeded();
            LoadFromProfile();
        }

        public bool isSourceEmpty()
        {
            // A null and an empty name both mean no source is selected. The first-run default sets
            // it to null.
            return SelectedSourceName == null || SelectedSourceName.Equals("");
        }

        public ScanProfileManager GetProfileManager()
        {
            return spm;
        }

        /*
         * Settings related methods
         */
        public void ChangeProfile(string sProfileName)
        {
            // A failed switch only logs a message. The fields are still reloaded, from whichever
            // profile spm is on afterwards.
            if (!spm.ChangeProfile(sProfileName))
                Logger.WriteLine("Could not find profile", Logger.INFO);
            LoadFromProfile();
        }

        public void CreateAndSwitchToNewProfile(string sProfileName)
        {
            // If creation reports failure, the method falls back to ChangeProfile with the same
            // name. Otherwise the new profile is filled with the current field values, so it
            // starts as a copy of the profile that was active.
            if (!spm.CreateNewProfile(sProfileName))
            {
                ChangeProfile(sProfileName);
                return;
            }
            // No reload follows, because the fields already hold exactly what SaveSettings then
            // writes.
            spm.ChangeProfile(sProfileName);
            SaveSettings();     // This will actually write out the settings to the profile
            return;
        }

        public int GetProfileIndex()
        {
            return spm.CurrentProfileIndex();
        }

        public System.Collections.Specialized.StringCollection GetAllProfiles()
        {
            return spm.Profiles;
        }

        // If you're worried your settings are messed up, don't save on RUN, just delete the .conf
        // file(s) in the application's local settings folder, and on the next run,
        // FirstTimeDefaultsInitialized will be set to false, and we'll start over.
        private void LoadFromProfile(string sProfileName = null)
        {
            // Optionally change profiles first
            if (sProfileName != null)
                spm.ChangeProfile(sProfileName);

            //
            //  Load Settings from Profile
            //
            SelectedSourceName = spm.GetSettingValue("SelectedSourceName");
            UseDocumentFeeder = spm.GetSettingValueBool("UseDocumentFeeder");
            UseDuplex = spm.GetSettingValueBool("UseDuplex");
            ColorMode = spm.GetSettingValue("ColorMode");
            Contrast = spm.GetSettingValueInt("Contrast");
            Brightness = spm.GetSettingValueInt("Brightness");
            Resolution = spm.GetSettingValue("Resolution");
            PaperRotation = spm.GetSettingValue("PaperRotation");
            PaperSize = spm.GetSettingValue("PaperSize");

            // Scanner specific
            ScannerAutoBorderDetect = spm.GetSettingValueBool("ScannerAutoBorderDetect");
            ScannerAutoDeskew = spm.GetSettingValueBool("ScannerAutoDeskew");
            ScannerShowUI = spm.GetSettingValueBool("ScannerShowUI");

            ScanAreaUnit = spm.GetSettingValue("ScanAreaUnit");
            ScanAreaWidth = spm.GetSettingValueDecimal("ScanAreaWidth");
            ScanAreaHeight = spm.GetSettingValueDecimal("ScanAreaHeight");
            ScanAreaLeftOffset = spm.GetSettingValueDecimal("ScanAreaLeftOffset");
            ScanAreaTopOffset = spm.GetSettingValueDecimal("ScanAreaTopOffset");

            // Barcode reader specific
            BarcodeMinLength = spm.GetSettingValueInt("BarcodeMinLength");
            BarcodeAlphaNumericOnly = spm.GetSettingValueBool("BarcodeAlphaNumericOnly");
            BarcodeCheckCompanyIdentifier = spm.GetSettingValueBool("BarcodeCheckCompanyIdentifier");
            BarcodeEntryReuseLastEntered = spm.GetSettingValueBool("BarcodeEntryReuseLastEntered");

            // Each entry is parsed with Convert.ToInt32 and cast to the enum. A non-numeric entry
            // makes Convert.ToInt32 throw a FormatException, which aborts the whole load.
            System.Collections.Specialized.StringCollection tempcols = spm.GetSettingValueSC("BarcodeSymbolList");
            BarcodeSymbolList = new ZXing.BarcodeFormat[tempcols.Count];
            for (int i = 0; i < tempcols.Count; i++)
            {
                BarcodeSymbolList[i] = (ZXing.BarcodeFormat)Convert.ToInt32(tempcols[i]);
            }

            // Post-processing
            DeskewPage = spm.GetSettingValueBool("DeskewPage");
            BlackBorderRemoval = spm.GetSettingValueBool("BlackBorderRemoval");
            Despeckle = spm.GetSettingValueBool("Despeckle");
            DespeckleLevel = spm.GetSettingValueInt("DespeckleLevel");
            DarkenPage = spm.GetSettingValueBool("DarkenPage");
            DiscardBlankPages = spm.GetSettingValueBool("DiscardBlankPages");
            BlankPageThreshold = spm.GetSettingValueDecimal("BlankPageThreshold");

            // Color Removal
            DropoutColor1 = spm.GetSettingValue("DropoutColor1");
            DropoutColor2 = spm.GetSettingValue("DropoutColor2");
            DropoutColor1Brightness = spm.GetSettingValueInt("DropoutColor1Brightness");
            DropoutColor2Brightness = spm.GetSettingValueInt("DropoutColor2Brightness");

            // Uploading
            SignOutAfterUpload = spm.GetSettingValueBool("SignOutAfterUpload");

            // Color removal post-processing
            Dropout1Sensitivity = spm.GetSettingValueInt("Dropout1Sensitivity");
            Dropout2Sensitivity = spm.GetSettingValueInt("Dropout2Sensitivity");

            // For saving TIFFs
            TiffColorDepth = spm.GetSettingValueInt("TiffColorDepth");
            TiffResolution = spm.GetSettingValueInt("TiffResolution");

            // Gamma and Threshold
            Gamma = spm.GetSettingValueInt("Gamma");
            Threshold = spm.GetSettingValueInt("Threshold");
        }

        /// <summary>
        /// These values rise in steps of 0.20, from LAX3 at 98.60 to DEFAULT at 99.80, the highest
        /// value listed.
        /// </summary>
        public const decimal BLANKTHRESHOLD_LAX3 = 98.60M;
        public const decimal BLANKTHRESHOLD_LAX2 = 98.80M;
        public const decimal BLANKTHRESHOLD_LAX1 = 99.00M;
        public const decimal BLANKTHRESHOLD_STRICT1 = 99.20M;
        public const decimal BLANKTHRESHOLD_STRICT2 = 99.40M;
        public const decimal BLANKTHRESHOLD_STRICT3 = 99.60M;
        public const decimal BLANKTHRESHOLD_DEFAULT = 99.80M;

        /// <summary>
        /// The read-only wrapper keeps callers from changing or reordering the choices. The order
        /// is ascending.
        /// </summary>
        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<decimal> BlankThresholdValues = new System.Collections.ObjectModel.ReadOnlyCollection<decimal>(new decimal[]
        {
            BLANKTHRESHOLD_LAX3,
            BLANKTHRESHOLD_LAX2,
            BLANKTHRESHOLD_LAX1,
            BLANKTHRESHOLD_STRICT1,
            BLANKTHRESHOLD_STRICT2,
            BLANKTHRESHOLD_STRICT3,
            BLANKTHRESHOLD_DEFAULT
        });

        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<int> TiffColorDepthValues = new System.Collections.ObjectModel.ReadOnlyCollection<int>(new int[]
        {
            TIFFCOLORDEPTH_COLOR,
            TIFFCOLORDEPTH_GRAY,
            TIFFCOLORDEPTH_BW
        });

        /// <summary>
        /// Runs only while DefaultProfileInitialized is false. Later starts skip straight to
        /// loading the stored profile.
        /// </summary>
        private void LoadFirstTimeDefaultsIfNeeded()
        {
            // This only happens once (unless you manually amend the settings file in the %APPDATA% folder)
            if (!Properties.Settings.Default.DefaultProfileInitialized)
            {
                //
                // Defaults
                //
                // Global / Connectivity settings
                SelectedSourceName = null;      // Will be set on form load

                // TWAIN Settings
                UseDocumentFeeder = true;
                UseDuplex = false;
                ColorMode = SCANCOLORDEPTH_GRAY;
                Contrast = 0;
                Brightness = 0;
                Gamma = 1;
                Threshold = 0;
                Resolution = "300";
                PaperRotation = "0°";
                PaperSize = "US Letter (8.5\" x 11\")";

                // Scanner Specific Settings
                ScannerAutoBorderDetect = false;        // Yields "noisy" images
                ScannerAutoDeskew = true;
                ScannerShowUI = false;
                ScannerDTWAINLogging = false;
                ScanAreaWidth = 8.5M; ScanAreaHeight = 11M; ScanAreaLeftOffset = 0M; ScanAreaTopOffset = 0M;
                ScanAreaUnit = "Inches";

                //Barcode Reader Specific Settings
                BarcodeMinLength = 19;             // Used to be 17
                // QR_CODE goes through the same string-and-parse round trip that LoadFromProfile
                // uses, which gives a one-element list.
                System.Collections.Specialized.StringCollection tempcols = new System.Collections.Specialized.StringCollection();
                tempcols.Add(((int)ZXing.BarcodeFormat.QR_CODE).ToString());
                BarcodeSymbolList = new ZXing.BarcodeFormat[tempcols.Count];
                for (int i = 0; i < tempcols.Count; i++)
                {
                    BarcodeSymbolList[i] = (ZXing.BarcodeFormat)Convert.ToInt32(tempcols[i]);
                }
                BarcodeAlphaNumericOnly = false;
                BarcodeCheckCompanyIdentifier = true;
                BarcodeEntryReuseLastEntered = false;

                // TIFF Create Settings
                TiffColorDepth = TIFFCOLORDEPTH_BW;
                // On first run, TIFFs are written 1-bit at 240, while scanning defaults to
                // grayscale at "300".
                TiffResolution = 240;

                // Postprocessing
                BlackBorderRemoval = true;
                DeskewPage = false;
                Despeckle = false;
                DespeckleLevel = 0;
                DarkenPage = false;
                DiscardBlankPages = true; BlankPageThreshold = BLANKTHRESHOLD_DEFAULT;
                DropoutColor1 = ""; DropoutColor2 = ""; DropoutColor1Brightness = 192; DropoutColor2Brightness = 192;
                SignOutAfterUpload = true;

                Dropout1Sensitivity = 25; Dropout2Sensitivity = 25;

                // Writes these defaults into the current profile, which the constructor has just
                // set to the default one. The constructor's LoadFromProfile then reads them back.
                SaveSettings();
                // The flag is set only after SaveSettings returns. If writing throws, the flag
                // stays false and the defaults are written again on the next start.
                Properties.Settings.Default.DefaultProfileInitialized = true;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Writes the fields into the profile spm currently points at. CreateAndSwitchToNewProfile
        /// relies on this to seed a new profile with the active values.
        /// </summary>
        public void SaveSettings()
        {
            // Single Profile Setting writes
            spm.SetSettingValue("SelectedSourceName", SelectedSourceName);

            spm.SetSettingValue("UseDocumentFeeder", UseDocumentFeeder);
            spm.SetSettingValue("UseDuplex", UseDuplex);
            spm.SetSettingValue("ColorMode", ColorMode);
            spm.SetSettingValue("Contrast", Contrast);
            spm.SetSettingValue("Brightness", Brightness);
            spm.SetSettingValue("Resolution", Resolution);
            spm.SetSettingValue("Gamma", Gamma);
            spm.SetSettingValue("PaperRotation", PaperRotation);
            spm.SetSettingValue("PaperSize", PaperSize);

            // Scanner Specific Settings
            spm.SetSettingValue("ScannerAutoBorderDetect", ScannerAutoBorderDetect);
            spm.SetSettingValue("ScannerAutoDeskew", ScannerAutoDeskew);
            spm.SetSettingValue("ScannerShowUI", ScannerShowUI);
            spm.SetSettingValue("ScanAreaUnit", ScanAreaUnit);
            spm.SetSettingValue("ScanAreaWidth", ScanAreaWidth);
            spm.SetSettingValue("ScanAreaHeight", ScanAreaHeight);
            spm.SetSettingValue("ScanAreaLeftOffset", ScanAreaLeftOffset);
            spm.SetSettingValue("ScanAreaTopOffset", ScanAreaTopOffset);

            //Barcode Reader Specific Settings

            spm.SetSettingValue("BarcodeCheckCompanyIdentifier", BarcodeCheckCompanyIdentifier);
            spm.SetSettingValue("BarcodeAlphaNumericOnly", BarcodeAlphaNumericOnly);
            spm.SetSettingValue("BarcodeEntryReuseLastEntered", BarcodeEntryReuseLastEntered);

            spm.SetSettingValue("BarcodeMinLength", BarcodeMinLength);
            System.Collections.Specialized.StringCollection tempcols = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < BarcodeSymbolList.Length; i++)
            {
                // GetHashCode of an int-backed enum equals its numeric value. This therefore
                // writes the same integers that LoadFromProfile parses back with Convert.ToInt32.
                tempcols.Add(Convert.ToString(BarcodeSymbolList[i].GetHashCode()));
            }
            spm.SetSettingValue("BarcodeSymbolList", tempcols);

            // PostProcessing Tools
            spm.SetSettingValue("DeskewPage", DeskewPage);
            spm.SetSettingValue("BlackBorderRemoval", BlackBorderRemoval);
            spm.SetSettingValue("Despeckle", Despeckle);
            spm.SetSettingValue("DespeckleLevel", DespeckleLevel);
            spm.SetSettingValue("DarkenPage", DarkenPage);
            spm.SetSettingValue("DiscardBlankPages", DiscardBlankPages);
            spm.SetSettingValue("BlankPageThreshold", BlankPageThreshold);

            // Color Removal
            spm.SetSettingValue("DropoutColor1", DropoutColor1);
            spm.SetSettingValue("DropoutColor2", DropoutColor2);
            spm.SetSettingValue("DropoutColor1Brightness", DropoutColor1Brightness);
            spm.SetSettingValue("DropoutColor2Brightness", DropoutColor2Brightness);

            // Uploading
            spm.SetSettingValue("SignOutAfterUpload", SignOutAfterUpload);

            // Color removal post-processing 
            spm.SetSettingValue("Dropout1Sensitivity", Dropout1Sensitivity);
            spm.SetSettingValue("Dropout2Sensitivity", Dropout2Sensitivity);

            // For saving TIFFs
            spm.SetSettingValue("TiffColorDepth", TiffColorDepth);
            spm.SetSettingValue("TiffResolution", TiffResolution);

            // Threshold
            spm.SetSettingValue("Threshold", Threshold);

            // Persists the application settings store after all the profile writes.
            Properties.Settings.Default.Save();
        }

        /*
         * ICloneable methods
         */
        public object Clone()
        {
            // MemberwiseClone is shallow. The copy shares spm and the BarcodeSymbolList array with
            // the original, so profile switches, saves or array edits made through either object
            // act on the same instances.
            return this.MemberwiseClone();
        }
    }
}
