using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace TorlaTro.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.3" +
        ".0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public override void Upgrade() {
            UpgradeFromPreviousVersion();
            NeedsUpgrade = false;
            Save();
        }

        static readonly Version CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;

        void UpgradeFromPreviousVersion()
        {
            try
            {
                var currentUserConfig = new FileInfo(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);

                var thisUserAppRootDir = currentUserConfig.Directory;

                if (thisUserAppRootDir == null)
                    throw new Exception("Failed to determine the location of the settings file.");

                if (!thisUserAppRootDir.Exists)
                    thisUserAppRootDir.Create();

                var oldVersionFolder = thisUserAppRootDir.Parent.GetDirectories().Select(dir => new { dir, ver = new Version(dir.Name) }).Where(e => e.ver < CurrentVersion).OrderByDescending(e => e.ver).FirstOrDefault();

                if (oldVersionFolder == null) return;

                var oldSettings = ReadUserSettings(oldVersionFolder.dir.GetFiles("user.config", SearchOption.TopDirectoryOnly).Single().FullName);

                oldSettings = SettingsUpgrader.Upgrade(oldSettings, oldVersionFolder.ver);

                WriteUserSettings(oldSettings, thisUserAppRootDir.FullName + "\\user.config");

                Reload();
            }
            catch (Exception e)
            {
                Console.WriteLine("There was an error upgrading the the user settings from the previous version. The user settings will be reset.\n\n" + e.Message);

                Default.Reset();
            }
        }

        static class SettingsUpgrader
        {

            public static XmlElement Upgrade(XmlElement userSettings, Version oldSettingsVersion)
            {
                AddBarcodeCompanyIDCheckSetting(oldSettingsVersion, userSettings);
                AddDropoutColorBrightness(oldSettingsVersion, userSettings);
                AddSignOutAfterUploadSetting(oldSettingsVersion, userSettings);

                return userSettings;
            }

            static void LiveconnectToHttps(Version oldVersion,  XmlElement settings)
            {
                if (oldVersion > new Version(4, 0, 0, 4))
                    return;

                // Update the hard-coded LiveConnect URL in the config to automatically
                // switch from HTTP to HTTPS.

                var liveconnectUrlSetting = settings.SelectSingleNode("//setting[@name='LiveconnectUrl']");
                var liveconnectUrlValue = liveconnectUrlSetting.InnerXml;

                liveconnectUrlValue = liveconnectUrlValue.Replace("http://", "https://");

                liveconnectUrlSetting.InnerXml = liveconnectUrlValue;

            }

            static void AddBarcodeCompanyIDCheckSetting(Version oldVersion, XmlElement settings)
            {
                if (settings.SelectSingleNode("//setting[@name='DefaultBarcodeCheckCompanyIdentifier']") == null)
                {
                    var configElement = settings.AppendNewElement("setting");

                    configElement.AppendNewAttribute("name", "DefaultBarcodeCheckCompanyIdentifier");
                    configElement.AppendNewAttribute("serializeAs", "String");

                    var valueElement = settings.OwnerDocument.CreateElement("value");
                    valueElement.InnerText = "True";
                    configElement.AppendChild(valueElement);
                }
            }

            static void AddDropoutColorBrightness(Version oldVersion, XmlElement settings)
            {
                if (settings.SelectSingleNode("//setting[@name='DefaultDropoutColor1Brightness']") == null)
                {
                    var configElement = settings.AppendNewElement("setting");

                    configElement.AppendNewAttribute("name", "DefaultDropoutColor1Brightness");
                    configElement.AppendNewAttribute("serializeAs", "String");

                    var valueElement = settings.OwnerDocument.CreateElement("value");
                    valueElement.InnerText = "192";
                    configElement.AppendChild(valueElement);
                }

                if (settings.SelectSingleNode("//setting[@name='DefaultDropoutColor2Brightness']") == null)
                {
                    var configElement = settings.AppendNewElement("setting");

                    configElement.AppendNewAttribute("name", "DefaultDropoutColor2Brightness");
                    configElement.AppendNewAttribute("serializeAs", "String");

                    var valueElement = settings.OwnerDocument.CreateElement("value");
                    valueElement.InnerText = "192";
                    configElement.AppendChild(valueElement);
                }
            }

            static void AddSignOutAfterUploadSetting(Version oldVersion, XmlElement settings)
            {
                if (settings.SelectSingleNode("//setting[@name='DefaultSignOutAfterUpload']") == null)
                {
                    var configElement = settings.AppendNewElement("setting");

                    configElement.AppendNewAttribute("name", "DefaultSignOutAfterUpload");
                    configElement.AppendNewAttribute("serializeAs", "String");

                    var valueElement = settings.OwnerDocument.CreateElement("value");
                    valueElement.InnerText = "True";
                    configElement.AppendChild(valueElement);
                }
            }
        }

        static XmlElement ReadUserSettings(string configFile)
        {
            var xml = new XmlDocument { PreserveWhitespace = false };

            xml.Load(configFile);

            var userSettings = xml.SelectSingleNode("configuration/userSettings/" + typeof(Settings).FullName) as XmlElement;

            return userSettings;
        }

        static void WriteUserSettings(XmlElement settingsNode, string configFile)
        {
            var doc = settingsNode.OwnerDocument;
            var settingsElement = settingsNode;

            doc.RemoveAll();

            var root = (XmlElement)doc.AppendNewElement("configuration");
            var sectionElements = root.AppendNewElement("userSettings");

            sectionElements.AppendChild(settingsElement);

            using (var xmlTextWriter = new XmlTextWriter(configFile, Encoding.UTF8))
            {
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 4;
                doc.Save(xmlTextWriter);
            }
        }

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LiveconnectURL {
            get {
                return ((string)(this["LiveconnectURL"]));
            }
            set {
                this["LiveconnectURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection ProfilesList {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ProfilesList"]));
            }
            set {
                this["ProfilesList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DummyString {
            get {
                return ((string)(this["DummyString"]));
            }
            set {
                this["DummyString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DummyInt {
            get {
                return ((int)(this["DummyInt"]));
            }
            set {
                this["DummyInt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection DummySC {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["DummySC"]));
            }
            set {
                this["DummySC"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DummyBool {
            get {
                return ((bool)(this["DummyBool"]));
            }
            set {
                this["DummyBool"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public decimal DummyDecimal {
            get {
                return ((decimal)(this["DummyDecimal"]));
            }
            set {
                this["DummyDecimal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DefaultProfileInitialized {
            get {
                return ((bool)(this["DefaultProfileInitialized"]));
            }
            set {
                this["DefaultProfileInitialized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool NeedsUpgrade {
            get {
                return ((bool)(this["NeedsUpgrade"]));
            }
            set {
                this["NeedsUpgrade"] = value;
            }
        }
    }
}
