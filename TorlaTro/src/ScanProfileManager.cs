/*
 * Keeps the ordered list of profile names in the application settings, and reads and writes
 * per-profile values whose settings key is the current profile name followed by the setting name.
 * Every typed getter and setter goes through one shared helper that first checks, via
 * SettingExists, whether that key is registered. An unregistered key is created at run time by
 * cloning a template property named "Dummy" plus a type suffix, after which the settings are
 * reloaded while values changed in memory are kept. Changing CurrentProfile redirects all later
 * lookups to that profile's keys.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Windows.Forms;


namespace TorlaTro
{
    public class ScanProfileManager
    {
        public const string DEFAULT_PROFILE = "Default";

        /// <summary>
        /// Type suffixes appended to "Dummy" to pick the template a new per-profile key is cloned
        /// from; TYPE_INT selects DummyInt.
        /// </summary>
        public const string TYPE_STRING = "String";
        public const string TYPE_INT = "Int";
        public const string TYPE_DECIMAL = "Decimal";
        public const string TYPE_BOOL = "Bool";
        public const string TYPE_STRING_COLLECTION = "SC";

        public string CurrentProfile;
        public StringCollection Profiles;

        public ScanProfileManager(string sProfileName = DEFAULT_PROFILE)
        {
            CurrentProfile = sProfileName;
            Profiles = new StringCollection();

            // With no stored list, the profile list starts as just Default and is saved at once;
            // otherwise the stored names are copied in order.
            if (Properties.Settings.Default.ProfilesList == null)
            {
                Profiles.Add(DEFAULT_PROFILE);
                Properties.Settings.Default.ProfilesList = Profiles;
                Properties.Settings.Default.Save();
            }
            else
            {
                foreach (string profile in Properties.Settings.Default.ProfilesList)
                {
                    Profiles.Add(profile);
                }
            }
        }

        public int CurrentProfileIndex()
        {
            // Gives -1 when CurrentProfile is not in Profiles, as StringCollection.IndexOf does
            // for a missing string.
            return Profiles.IndexOf(CurrentProfile);
        }

        public bool ChangeProfile(string sProfileName)
        {
            // Only a listed name is accepted; the switch is kept in memory and not saved.
            if (!Profiles.Contains(sProfileName))
            {
                return false;
            }
            else
            {
                CurrentProfile = sProfileName;
                return true;
            }
        }

        public bool CreateNewProfile(string sProfileName)
        {
            // A duplicate name is rejected with false; a new name is appended and saved but not
            // made current.
            if (Profiles.Contains(sProfileName))
            {
                return false;
            }
            else
            {
                Profiles.Add(sProfileName);
                Properties.Settings.Default.ProfilesList = Profiles;
                Properties.Settings.Default.Save();
                return true;
            }
        }

        public void UpdateProfileList(IEnumerator sProfiles)
        {
            // Replaces the whole list: each enumerated item is stored as its ToString in
            // enumeration order, then the list is saved.
            Profiles.Clear();
            while (sProfiles.MoveNext())
            {
                Profiles.Add(sProfiles.Current.ToString());
            }

            Properties.Settings.Default.ProfilesList = Profiles;
            Properties.Settings.Default.Save();
        }

        // Setting name is a combination of a profile name + setting name
        // eg. Default.ScanUiBeginMaximized
        public bool SettingExists(string sSettingName)
        {
            try
            {
                // The key is the two names joined with no separator: profile Default and setting
                // ScanUiBeginMaximized give DefaultScanUiBeginMaximized. The indexer throws
                // SettingsPropertyNotFoundException for an unregistered key.
                object i = Properties.Settings.Default[CurrentProfile + sSettingName];
            }
            catch (SettingsPropertyNotFoundException)
            {
                return false;
            }
            return true;
        }

        public void ReloadSetting(string sSettingType, string sSettingName)
        {
            // The clone takes the template's type and attributes, is renamed to the per-profile
            // key and registered; the reload then loads its value from the settings file if one is
            // stored.
            System.Configuration.SettingsProperty sp = new SettingsProperty(Properties.Settings.Default.Properties["Dummy" + sSettingType]);
            sp.Name = CurrentProfile + sSettingName;
            Properties.Settings.Default.Properties.Add(sp);
            ReloadKeepingUnsavedValues();
        }

        /// <summary>
        /// Reload reads every value from the settings file again, so values changed in memory and
        /// not saved yet are set again after it.
        /// </summary>
        private static void ReloadKeepingUnsavedValues()
        {
            var unsaved = new System.Collections.Generic.Dictionary<string, object>();
            foreach (SettingsPropertyValue value in Properties.Settings.Default.PropertyValues)
            {
                // Dirty values are those set since the last load; Reload would drop them.
                if (value.IsDirty) unsaved[value.Name] = value.PropertyValue;
            }
            Properties.Settings.Default.Reload();
            foreach (var value in unsaved)
            {
                // Setting through the indexer marks them changed again, so a later Save still
                // writes them.
                Properties.Settings.Default[value.Key] = value.Value;
            }
        }

        public void AddSetting(string sSettingType, string sSettingName, object oSettingValue = null)
        {
            var sp = new SettingsProperty(Properties.Settings.Default.Properties["Dummy" + sSettingType]);
            sp.Name = CurrentProfile + sSettingName;
            Properties.Settings.Default.Properties.Add(sp);
            ReloadKeepingUnsavedValues();
            // Assigned after the reload, which would otherwise replace it, and saved at once.
            Properties.Settings.Default[CurrentProfile + sSettingName] = oSettingValue;
            Properties.Settings.Default.Save();
        }

        private object _getSettingCommon(string sSettingType, string sSettingName)
        {
            // A key not yet registered in this run is first registered from its type template;
            // GetSettingValueInt on a missing name, for example, clones DummyInt.
            if (!SettingExists(sSettingName))
            {
                ReloadSetting(sSettingType, sSettingName);
            }
            return Properties.Settings.Default[CurrentProfile + sSettingName];
        }

        public string GetSettingValue(string sSettingName)
        {
            return _getSettingCommon(TYPE_STRING, sSettingName) as string;
        }

        public int GetSettingValueInt(string sSettingName)
        {
            return (int)_getSettingCommon(TYPE_INT, sSettingName);
        }

        public decimal GetSettingValueDecimal(string sSettingName)
        {
            return (decimal)_getSettingCommon(TYPE_DECIMAL, sSettingName);
        }

        public bool GetSettingValueBool(string sSettingName)
        {
            return (bool)_getSettingCommon(TYPE_BOOL, sSettingName);
        }

        public StringCollection GetSettingValueSC(string sSettingName)
        {
            StringCollection sc = _getSettingCommon(TYPE_STRING_COLLECTION, sSettingName) as StringCollection;
            // A missing or non-collection value becomes an empty collection, so callers never get
            // null.
            if (sc == null)
                sc = new StringCollection();
            return sc;
        }


        private void _setSettingCommon(string sSettingType, string sSettingName, object oSettingValue)
        {
            // A new key is registered, given the value and saved at once; an existing key changes
            // only in memory until some later call saves the settings.
            if (!SettingExists(sSettingName))
            {
                AddSetting(sSettingType, sSettingName, oSettingValue);
            }
            else {
                Properties.Settings.Default[CurrentProfile + sSettingName] = oSettingValue;
            }
        }

        public void SetSettingValue(string sSettingName, string sSettingValue)
        {
            _setSettingCommon(TYPE_STRING, sSettingName, sSettingValue);
        }

        public void SetSettingValue(string sSettingName, int iSettingValue)
        {
            _setSettingCommon(TYPE_INT, sSettingName, iSettingValue);
        }

        public void SetSettingValue(string sSettingName, decimal mSettingValue)
        {
            _setSettingCommon(TYPE_DECIMAL, sSettingName, mSettingValue);
        }

        public void SetSettingValue(string sSettingName, bool bSettingValue)
        {
            _setSettingCommon(TYPE_BOOL, sSettingName, bSettingValue);
        }

        public void SetSettingValue(string sSettingName, StringCollection scSettingValue)
        {
            _setSettingCommon(TYPE_STRING_COLLECTION, sSettingName, scSettingValue);
        }
    }
} 
