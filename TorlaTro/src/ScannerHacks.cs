namespace TorlaTro
{
    /// <summary>
    /// These are a few annoying scanner hacks we need to keep until we no longer support older TWAIN 1 drivers
    /// </summary>
    class ScannerHacks
    {
        public bool HasOwnScanningProgressBar { get; set; }
        public bool MustShowUi { get; set; }

        string _scannerName;
        /// <summary>
        /// Setting the name applies the matching workarounds at once, so the flags always follow
        /// the latest name set.
        /// </summary>
        public string ScannerName
        {
            get
            {
                return _scannerName;
            }
            set
            {
                _scannerName = value;
                SetHackValues();
            }
        }

        /// <summary>
        /// These must match the names the drivers report exactly, because the switch compares whole
        /// strings.
        /// </summary>
        public const string DYNARITHMIC_VIRTUAL = "TWAIN2 FreeImage Software Scanner";
        public const string HP_7000_S3 = "HP TWAIN USB";
        public const string HP_OFFICEJETPRO_6970 = "HP OfficeJet Pro 6970 TWAIN";

        public ScannerHacks()
        {
            HasOwnScanningProgressBar = false;
            MustShowUi = false;
        }

        void SetHackValues()
        {
            // The flags of an earlier name are reset first, so only this name's workarounds apply.
            HasOwnScanningProgressBar = false;
            MustShowUi = false;
            switch (ScannerName)
            {
                case DYNARITHMIC_VIRTUAL: // cannot scan UI-free
                    MustShowUi = true;
                    break;
                case HP_7000_S3: // has own progress bar that does not obey presence of scanning dialog
                    HasOwnScanningProgressBar = true;
                    break;
                case HP_OFFICEJETPRO_6970: // has own progress bar that does not obey presence of scanning dialog
                    HasOwnScanningProgressBar = true;
                    break;
            }
        }
    }
}                
