namespace TorlaTro
{
    /// <summary>
    /// Vendor-specific TWAIN capability codes for HP scanners, all in the custom range starting at
    /// 0x8000.
    /// </summary>
    class HPTwain
    {
        // More CAPS can be found in https://h20195.www2.hpe.com/v2/GetDocument.aspx?docname=c05350739
        public const string HP_CUSTOM_INTERFACE_GUID = @"{115BA2A2-48ED-4931-B3E7-93E8F2FC9250}";

        #region Contstants label HP TWAIN extensions
        // ENUM Label type HP TWIAN extensions
        public const int HP_EDGE_ERASE_FILL_WHITE = 0;
        /// <summary>
        /// Values for CAP_HP_EDGE_FILL_COLOR.
        /// </summary>
        public const int HP_EDGE_ERASE_FILL_BLACK = 1;
        public const int HP_EDGE_ERASE_FILL_PAGE_COLOR = 2;
        /// <summary>
        /// Values for CAP_HP_EDGE_FILL_UNITS and CAP_HP_MISFEED_UNITS.
        /// </summary>
        public const int HP_CUSTOM_UNITS_INCHES = 0;
        public const int HP_CUSTOM_UNITS_CENTIMETERS = 1;

        // CAPS  Label type HP TWIAN extensions
        public const int CAP_HP_ENHANCED_BW_CONTENT_ENABLED = 0x8001;  // Note: Hp scanner hangs at a received "Not Supported" setting toward this cap even though it was in the CAP_SUPPORTEDCAPS list
        /// <summary>
        /// Edge erase group: when CAP_HP_ALL_EDGES_SAME_ENABLED is set, the top value applies to
        /// every edge.
        /// </summary>
        public const int CAP_HP_EDGE_ERASE_ENABLED = 0x8010;
        public const int CAP_HP_ALL_EDGES_SAME_ENABLED = 0x8011;
        public const int CAP_HP_EDGE_TOP = 0x8012;
        public const int CAP_HP_EDGE_BOTTOM = 0x8013;
        public const int CAP_HP_EDGE_LEFT = 0x8014;
        public const int CAP_HP_EDGE_RIGHT = 0x8015;
        public const int CAP_HP_EDGE_FILL_COLOR = 0x8016;
        public const int CAP_HP_EDGE_FILL_UNITS = 0x8017;
        /// <summary>
        /// Misfeed detection group, with an excluded length measured in the chosen units.
        /// </summary>
        public const int CAP_HP_MISFEED_DETECT_ENABLED = 0x8020;
        public const int CAP_HP_MISFEED_EXCLUSION_ENABLED = 0x8021;
        public const int CAP_HP_MISFEED_EXCLUDE_LENGTH = 0x8022;
        public const int CAP_HP_MISFEED_UNITS = 0x8023;
        public const int CAP_HP_HOLE_REMOVAL_ENABLED = 0x8030;

        /// <summary>
        /// Job reservation group, set in order: enable, then PIN use, PIN and job name.
        /// </summary>
        public const int CAP_HP_JOB_ENABLE_RESERVATION = 0x8040;    // With this cap we set up unique users. Max. 255 simultaneous users.
        public const int CAP_HP_JOB_USE_PIN = 0x8041;
        public const int CAP_HP_JOB_PIN = 0x8042;                   // Gives a name to users,  ex: account name
        public const int CAP_HP_JOB_NAME = 0x8043;                  // Gives a name to jobs,   ex: Fast BW, with OCR, Content Detection, edge removal, etc...

        public const int CAP_HP_FAST_BW_ENABLED = 0x8050;
        /// <summary>
        /// Each drop-colour slot takes an enable flag, an RGB triple and a sensitivity; slots are
        /// spaced 5 apart from 0x8060 to 0x8074.
        /// </summary>
        public const int CAP_HP_ENABLE_DROPCOLOR1 = 0x8060;
        public const int CAP_HP_DROPCOLOR1_RED_VALUE = 0x8061;
        public const int CAP_HP_DROPCOLOR1_GREEN_VALUE = 0x8062;
        public const int CAP_HP_DROPCOLOR1_BLUE_VALUE = 0x8063;
        public const int CAP_HP_DROPCOLOR1_SENSITIVITY = 0x8064;
        public const int CAP_HP_ENABLE_DROPCOLOR2 = 0x8065;
        public const int CAP_HP_DROPCOLOR2_RED_VALUE = 0x8066;
        public const int CAP_HP_DROPCOLOR2_GREEN_VALUE = 0x8067;
        public const int CAP_HP_DROPCOLOR2_BLUE_VALUE = 0x8068;
        public const int CAP_HP_DROPCOLOR2_SENSITIVITY = 0x8069;
        public const int CAP_HP_ENABLE_DROPCOLOR3 = 0x8070;
        public const int CAP_HP_DROPCOLOR3_RED_VALUE = 0x8071;
        public const int CAP_HP_DROPCOLOR3_GREEN_VALUE = 0x8072;
        public const int CAP_HP_DROPCOLOR3_BLUE_VALUE = 0x8073;
        public const int CAP_HP_DROPCOLOR3_SENSITIVITY = 0x8074;
        public const int CAP_HP_DOCUMENT_LANGUAGE = 0x8080;
        public const int CAP_HP_CONTENT_DETECTION_ENABLED = 0x8090;
        public const int CAP_HP_AUTO_FEED = 0x80A0;
        /// <summary>
        /// Error indicator auto-close flag and how long the error stays on display.
        /// </summary>
        public const int CAP_HP_INICATOR_ERROR_AUTOCLOSE = 0x80B0;
        public const int CAP_HP_INICATOR_ERROR_DISPLAY_TIME = 0x80B1;

        /// <summary>
        /// Multistream group: enable first, then per-stream colour mode, resolution and tone
        /// settings.
        /// </summary>
        public const int CAP_HP_ENABLE_MULTISTREAM = 0x80C0;
        public const int CAP_HP_MULTISTREAM_COLORMODE = 0x80C1;
        public const int CAP_HP_MULTISTREAM_RESOLUTION = 0x80C2;
        public const int CAP_HP_MULTISTREAM_AUTOBRIGHT = 0x80C3;
        public const int CAP_HP_MULTISTREAM_BRIGHTNESS = 0x80C4;
        public const int CAP_HP_MULTISTREAM_CONTRAST = 0x80C5;
        public const int CAP_HP_MULTISTREAM_GAMMA = 0x80C6;
        public const int CAP_HP_MULTISTREAM_THRESHOLD = 0x80C7;
        #endregion
    }
}
