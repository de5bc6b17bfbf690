/*
 * Provides one shared settings object over IsolatedStorageSettings.ApplicationSettings for the
 * game pages, generators and bindings. Each persisted property reads with GetValueOrDefault, which
 * leaves the store untouched when the key is missing. Writes go through AddOrUpdateValue and call
 * Save only when it reports a change. Setters then raise PropertyChanged so bound views update;
 * colour and photo toggles raise it even when nothing changed. IsDarkTheme, Hint, TitleText,
 * PageBackground and ColorNames live only in memory or are derived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using MVVMHelpers;
using System.Reflection;
using System.IO.IsolatedStorage;

namespace MathOps
{
    public class SettingsModel : NotificationObject
    {
        #region Private Data

        private const string FinalResultSettingName = "FinalResult";
        private const string IncludeNumberSettingName = "IncludeNumber";
        private const string ForegroundSettingName = "Foreground";
        private const string BackgroundSettingName = "Background";
        private const string ShowPhotosSettingName = "ShowPhotos";
        private const string PlaySongsSettingName = "PlaySongs";
        private const string ShowHidePhotoConfirmationSettingName = "ShowHidePhotosConfirmation";
        private const string AllTimeEasyResultsSettingName = "EasyResults";
        private const string AllTimeHardResultsSettingName = "HardResults";
        private const string AllTimeAdvancedResultsSettingName = "AdvancedResults";
        private const string DeletedPhotoHashCodesSettingName = "DeletedPhotoHashCodes";
        private const string DeletedSongHashCodesSettingName = "DeletedSongHashCodes";

        /// <summary>
        /// Used while no FinalResult is stored; it sets the target shown in TitleText and checked
        /// when a solution is complete.
        /// </summary>
        private const int FinalResultDefault = 24;
        private const string IncludeNumberDefault = "";

        /// <summary>
        /// The app-wide key/value store, written to disk only through Save.
        /// </summary>
        private IsolatedStorageSettings settings;

        private static SettingsModel _theInstance;

        private bool _isDarkTheme;

        private IEnumerable<string> _colorNames;

        #endregion

        #region Public Methods

        public static SettingsModel GetInstance()
        {
            // Created on first call and reused afterwards; the private constructor leaves this as
            // the only way to get an instance.
            return _theInstance ?? (_theInstance = new SettingsModel());
        }

        #endregion


        SettingsModel()
        {

            settings = IsolatedStorageSettings.ApplicationSettings;
        }

        /// <summary>
        /// Returns true when the store was written, which callers use to decide whether to Save.
        /// Equals compares boxed values, so storing 24 over a stored 24 returns false.
        /// </summary>
        public bool AddOrUpdateValue(string Key, Object value)
        {
            var valueChanged = false;

            // If the key exists
            if (settings.Contains(Key))
            {
                // If the value has changed; a list may have been changed in place, so it always
                // counts as changed.
                if (!Equals(settings[Key], value) || value is System.Collections.ICollection)
                {
                    // Store the new value
                    settings[Key] = value;
                    valueChanged = true;
                }
            }
            // Otherwise create the key.
            else
            {
                settings.Add(Key, value);
                valueChanged = true;
            }

            return valueChanged;
        }

        /// <summary>
        /// A missing key returns defaultValue without storing it. A stored value is cast to T, so a
        /// key must always hold the same type or the cast throws.
        /// </summary>
        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            T value;

            // If the key exists, retrieve the value.
            if (settings.Contains(key))
            {
                value = (T)settings[key];
            }
            // Otherwise, use the default value.
            else
            {
                value = defaultValue;
            }

            return value;
        }

        public void Save()
        {
            settings.Save();
        }

        public int FinalResult
        {
            get { return GetValueOrDefault(FinalResultSettingName, FinalResultDefault); }
            set 
            {
                if (AddOrUpdateValue(FinalResultSettingName, value))
                {
                    Save();
                    RaisePropertyChanged(() => FinalResult);
                    // TitleText is derived from FinalResult, so its binding is notified here as
                    // well.
                    RaisePropertyChanged(() => TitleText);
                }
            }
        }

        public List<int> DeletedPhotoHashCodes
        {
            // With no stored list this returns a new empty list each time, so changes to it are
            // kept only after it is assigned back.
            get { return GetValueOrDefault(DeletedPhotoHashCodesSettingName, new List<int>()); }
            set
            {
                // Trims from the front in place and keeps the newest 1000: 1005 entries lose the
                // first 5. The caller's list is the same object, so it shrinks too.
                if (value.Count > 1000)
                {
                    var length = value.Count - 1000;
                    value.RemoveRange(0, length);
                }

                if (AddOrUpdateValue(DeletedPhotoHashCodesSettingName, value))
                {
                    Save();
                }
            }
        }

        public List<int> DeletedSongHashCodes
        {
            // Same rules as the photo list: a stored list or a new unstored empty one.
            get { return GetValueOrDefault(DeletedSongHashCodesSettingName, new List<int>()); }
            set
            {
                // In-place trimming keeps the last 1000 song hash codes, changing the caller's
                // list as well.
                if (value.Count > 1000)
                {
                    var length = value.Count - 1000;
                    value.RemoveRange(0, length);
                }

                if (AddOrUpdateValue(DeletedSongHashCodesSettingName, value))
                {
                    Save();
                }
            }
        }

        public string IncludeNumber
        {
            get
            {
                return GetValueOrDefault(IncludeNumberSettingName, IncludeNumberDefault);
            }
            set
            {
                if (AddOrUpdateValue(IncludeNumberSettingName, value))
                {
                    Save();
                }
            }
        }

        public string AllTimeEasyResults
        {
            // The default holds four comma-separated zeros, used until a result string is first
            // stored.
            get { return GetValueOrDefault(AllTimeEasyResultsSettingName, "0,0,0,0"); }
            set
            {
                if (AddOrUpdateValue(AllTimeEasyResultsSettingName, value))
                {
                    Save();
                }
            }
        }

        public string AllTimeHardResults
        {
            get { return GetValueOrDefault(AllTimeHardResultsSettingName, "0,0,0,0"); }
            set
            {
                if (AddOrUpdateValue(AllTimeHardResultsSettingName, value))
                {
                    Save();
                }
            }
        }

        public string AllTimeAdvancedResults
        {
            get { return GetValueOrDefault(AllTimeAdvancedResultsSettingName, "0,0,0,0"); }
            set
            {
                if (AddOrUpdateValue(AllTimeAdvancedResultsSettingName, value))
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// In memory only and never saved; change notification fires only when the value actually
        /// differs.
        /// </summary>
        public bool IsDarkTheme
        {
            get
            {
                return _isDarkTheme;
            }
            set
            {
                if (_isDarkTheme == value) return;

                _isDarkTheme = value;
                RaisePropertyChanged(() => IsDarkTheme);
            }
        }

        public string Hint { get; set; }

        public string Foreground
        {
            get
            {
                return GetValueOrDefault(ForegroundSettingName, "Purple");
            }
            set
            {
                if (AddOrUpdateValue(ForegroundSettingName, value))
                {
                    Save();
                }

                // Raised even when the value is unchanged and nothing was saved.
                RaisePropertyChanged(() => Foreground);
            }
        }

        public bool? ShowPhotos
        {
            get
            {
                // Stored as bool?, so the cast in GetValueOrDefault matches; a missing key gives
                // true.
                return GetValueOrDefault<bool?>(ShowPhotosSettingName, true);
            }
            set
            {
                if (AddOrUpdateValue(ShowPhotosSettingName, value))
                {
                    Save();
                }

                RaisePropertyChanged(() => ShowPhotos);
            }
        }

        public bool? PlaySongs
        {
            get
            {
                return GetValueOrDefault<bool?>(PlaySongsSettingName, true);
            }
            set
            {
                if (AddOrUpdateValue(PlaySongsSettingName, value))
                {
                    Save();
                }

                RaisePropertyChanged(() => PlaySongs);
            }
        }

        public bool? ShowHidePhotoConfirmation
        {
            get
            {
                return GetValueOrDefault<bool?>(ShowHidePhotoConfirmationSettingName, true);
            }
            set
            {
                if (AddOrUpdateValue(ShowHidePhotoConfirmationSettingName, value))
                {
                    Save();
                }

                RaisePropertyChanged(() => ShowHidePhotoConfirmation);
            }
        }

        public string Background
        {
            get
            {
                return GetValueOrDefault(BackgroundSettingName, "Orange");
            }
            set
            {
                if (AddOrUpdateValue(BackgroundSettingName, value))
                {
                    Save();
                }

                RaisePropertyChanged(() => Background);
            }
        }

        public string TitleText
        {
            get
            {
                // Built from the current FinalResult: with the default 24 this reads "FUN MATH -
                // MAKE 24".
                return string.Format("FUN MATH - MAKE {0}", GetInstance().FinalResult);
            }
        }

        public SolidColorBrush PageBackground
        {
            get
            {
                // Reads the phone's theme brush; the as cast yields null if that resource is not a
                // SolidColorBrush.
                return Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;
            }
        }

        public IEnumerable<string> ColorNames
        {
            get
            {
                // Built once by reflection over the public properties of Colors, leaving out
                // Transparent, then cached for later calls.
                if (_colorNames == null)
                {  
                    var properties = typeof(System.Windows.Media.Colors).GetProperties();
    
                    var names = new List<string>();

                    foreach(var p in properties)
                    {
                        if (p.Name.CompareTo("Transparent") != 0)
                            names.Add(p.Name);
                    }

                    _colorNames = names;
                }

                return _colorNames;
            }
        }

    }
}
