/*
 * Static game settings kept in two stores. UserId, ServerDeltaTime and the version numbers go
 * through an IPrefsDao set by the PrefsDao instance setter; Init loads them, and each getter
 * rereads its key while its cached value is zero. The other settings are read from Unity
 * PlayerPrefs when the type initializes, and each set writes the value back and saves. FirstRun
 * and IsNeighbourFarm live only in memory.
 */
using System;
using Commons.Daos.Prefs;
using UnityEngine;
using Commons.Locale;

namespace Commons.Preferences
{
    public class GamePrefs
    {
        /// <summary>
        /// Static although it is set through an instance property, so every GamePrefs instance
        /// shares the same dao. It must be set before Init, before any dao-backed getter whose
        /// cache is zero, and before any dao-backed setter other than UserId.
        /// </summary>
        private static IPrefsDao prefsDao;

        private static long userId;
        private static long serverDeltaTime;
        private static int version;
        private static int deprecatedVersion;
        private static int i18nVersion;
        private static int newsVersion;
        /// <summary>
        /// Read once when the type initializes; these settings and the ones below do not use the
        /// dao.
        /// </summary>
        private static int settingsVersion = PlayerPrefs.GetInt ("settingsVersion", 0);
        private static bool mergedAccount = PlayerPrefs.GetInt ("mergedAccount", 0) == 1;
        private static string skinType = PlayerPrefs.GetString ("skin", string.Empty);
        private static bool test = PlayerPrefs.GetInt ("test", 0) == 1;
        private static string performanceProfile = PlayerPrefs.GetString ("performanceProfile");

        /// <summary>
        /// Stored as UTC ticks in a string; the default "0" gives tick zero, and a non-numeric
        /// stored value makes long.Parse throw during type initialization.
        /// </summary>
        private static DateTime lastActivityTime = 
            new DateTime (long.Parse (PlayerPrefs.GetString ("lastActivityTime", "0")), DateTimeKind.Utc);

        public IPrefsDao PrefsDao {
            set {
                prefsDao = value;
            }
        }

        private static LangEnum language = Lang.GetLangById (PlayerPrefs.GetString ("language", "none"));

        public void Init ()
        {
            // TryParse leaves zero for a missing or unparsable value, which the getters treat as
            // not loaded yet.
            long.TryParse(prefsDao.GetValue ("userId"), out userId);
            long.TryParse(prefsDao.GetValue ("serverDeltaTime"), out serverDeltaTime);
            int.TryParse(prefsDao.GetValue ("version"), out version);
            int.TryParse(prefsDao.GetValue ("deprecatedVersion"), out deprecatedVersion);
            int.TryParse(prefsDao.GetValue ("i18nVersion"), out i18nVersion);
            int.TryParse(prefsDao.GetValue ("newsVersion"), out newsVersion);
        }

        public static long UserId {
            get {
                // Zero means not loaded, so a stored zero or a missing key is reread from the dao
                // on every access.
                if (userId == 0) {
                    long.TryParse(prefsDao.GetValue ("userId"), out userId);
                }
                return userId;
            }
            set {
                userId = value;
				// Only this setter checks for a missing dao; without one, the value is still
				// cached in memory.
				if (prefsDao != null) {
					prefsDao.Save ("userId", value.ToString ());
				}
            }
        }

        public static long ServerDeltaTime {
            get {
                if (serverDeltaTime == 0) {
                    long.TryParse(prefsDao.GetValue ("serverDeltaTime"), out serverDeltaTime);
                }
                return serverDeltaTime;
            }
            set {
                serverDeltaTime = value;
                prefsDao.Save ("serverDeltaTime", value.ToString ());
            }
        }

        public static int Version {
            get {
                if (version == 0) {
                    int.TryParse(prefsDao.GetValue ("version"), out version);
                }
                return version;
            }
            set {
                version = value;
                prefsDao.Save ("version", value.ToString ());
            }
        }

        public static int DeprecatedVersion {
            get {
                if (deprecatedVersion == 0) {
                    int.TryParse(prefsDao.GetValue ("deprecatedVersion"), out deprecatedVersion);
                }
                return deprecatedVersion;
            }
            set {
                deprecatedVersion = value;
                prefsDao.Save ("deprecatedVersion", value.ToString ());
            }
        }
        
        public static int I18nVersion {
            get {
                if (i18nVersion == 0) {
                    int.TryParse(prefsDao.GetValue ("i18nVersion"), out i18nVersion);
                }
                return i18nVersion;
            }
            set {
                i18nVersion = value;
                prefsDao.Save ("i18nVersion", value.ToString ());
            }
        }
        
        public static int NewsVersion {
            get {
                if (newsVersion == 0) {
                    int.TryParse(prefsDao.GetValue ("newsVersion"), out newsVersion);
                }
                return newsVersion;
            }
            set {
                newsVersion = value;
                prefsDao.Save ("newsVersion", value.ToString ());
            }
        }

        public static int SettingsVersion {
            get { return settingsVersion; }
            set {
                settingsVersion = value;
                PlayerPrefs.SetInt("settingsVersion", value);
                PlayerPrefs.Save ();
            }
        }

        public static bool MergedAccount { 
            get { return mergedAccount; }
            set { 
                mergedAccount = value;
                // Booleans are stored as 1 or 0, and only 1 reads back as true.
                PlayerPrefs.SetInt("mergedAccount", mergedAccount ? 1 : 0);
                PlayerPrefs.Save ();
            }
        }

        public static string SkinType {
            get { return skinType; }
            set { 
                skinType = value;
                PlayerPrefs.SetString ("skin", skinType);
                PlayerPrefs.Save ();
            }
        }

        public static bool Test { 
            get { return test; }
            set {
                test = value;
                PlayerPrefs.SetInt ("test", test ? 1 : 0);
                PlayerPrefs.Save ();
            }
        }
        
        public static bool FirstRun { get; set; }
        
        public static string PerformanceProfile {
            get { return GamePrefs.performanceProfile; }
            set {
                GamePrefs.performanceProfile = value;
                PlayerPrefs.SetString ("performanceProfile", value);
                PlayerPrefs.Save ();
            }
        }

        public static DateTime LastActivityTime {
            get { return GamePrefs.lastActivityTime; }
            set { 
                lastActivityTime = value;
                // The value is converted to UTC before its ticks are stored, so a local time of
                // 12:00 in UTC+2 is saved as the ticks of 10:00 UTC and read back with kind Utc.
                PlayerPrefs.SetString("lastActivityTime", value.ToUniversalTime().Ticks + "");
                PlayerPrefs.Save();
            }
        }
        
        public static bool IsNeighbourFarm { get; set; }

        public static LangEnum Language { 
            get {
                // An undefined language falls back to the system language; the result is cached in
                // memory but not saved to PlayerPrefs.
                if (language == LangEnum.UNDEFINED) {
                    language = Lang.GetLanguageBySystemLanguage ();
                    Debug.LogFormat ("Language selection. OS={0} -> current={1}", Application.systemLanguage, language);
                }
                return language;
            }
            set {
                language = value;
                PlayerPrefs.SetString ("language", language.GetId ());
                PlayerPrefs.Save ();
            }
        }
    }
}
