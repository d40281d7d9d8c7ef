/*
 * Keeps a set of string values across app runs in the platform key-value store that
 * Plugin.Settings exposes. Each property maps to one fixed key. Its getter reads the stored value
 * through GetValueOrDefault and falls back to SettingsDefault. Its setter writes through
 * AddOrUpdateValue. The class keeps no state of its own, so a value written anywhere in the app is
 * what every later read returns. Reading before any write is allowed and returns the default.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace BrilaLin.Utility
{
    public static class Settings
    {
        /// <summary>
        /// Every getter returns this when its key has no stored value, so callers cannot tell an
        /// unset key from one explicitly set to this same value.
        /// </summary>
        private static readonly string SettingsDefault = string.Empty;

        #region Setting Constants

        /// <summary>
        /// These strings are the names under which values are persisted. Changing one leaves values
        /// saved under the old name unreadable, and the matching property then returns
        /// SettingsDefault.
        /// </summary>
        private const string LastUsedStudentIDSettingsKey = "last_parentid_key";
        private const string LastUsedStudentMaskSettingsKey = "last_mask_key";
        private const string LastUsedStudentEmailSettingsKey = "last_email_key";
        private const string LastUsedStudentNameSettingsKey = "last_parentname_key";
        private const string LastIsNewNotificationExistSettingsKey = "last_IsNotificationExist_key";
        private const string LastUsedIsVisitorSettingsKey = "last_IsVisitor_key";
		private const string LastUsedSwearSettingsKey = "last_IsSwear_key";
		private const string LastUsedHqualitySettingKey = "last_Hquality_key";
        private const string LastUsedDarkSettingsKey = "last_IsDark_key";
        private const string LastUsedAutoModeSettingsKey = "last_AutoMode_key";
		#endregion

		/// <summary>
		/// This is resolved on every access instead of being cached in a field, so all properties
		/// share whatever store CrossSettings.Current supplies at call time.
		/// </summary>
		private static ISettings AppSettings
		{
			get
			{
				return CrossSettings.Current;
			}
		}

		public static string LastUsedStudentID
        {
            get
            {
                // On first launch, before any assignment, the key is absent and this returns
                // SettingsDefault.
                return AppSettings.GetValueOrDefault(LastUsedStudentIDSettingsKey, SettingsDefault);
            }
            set
            {
                // This overwrites any earlier value under the key. Nothing checks the content, so
                // whatever text is assigned is what later reads return.
                AppSettings.AddOrUpdateValue(LastUsedStudentIDSettingsKey, value);
            }
        }
        public static string LastUsedStudentName
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedStudentNameSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedStudentNameSettingsKey, value);
            }
        }
        public static string LastUsedIsNotificationExist
        {
            get
            {
                // This flag-like value is held as text rather than as a bool, so readers and
                // writers must agree on the exact string they compare against.
                return AppSettings.GetValueOrDefault(LastIsNewNotificationExistSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastIsNewNotificationExistSettingsKey, value);
            }
        }

        public static string LastUsedStudentEmail
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedStudentEmailSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedStudentEmailSettingsKey, value);
            }
        }

        public static string LastUsedStudentMask
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedStudentMaskSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedStudentMaskSettingsKey, value);
            }
        }

        /// <summary>
        /// get or set value of LastUsedIsVisitor
        /// </summary>
        public static string LastUsedIsVisitor
        {
            get
            {
                // Like the other flags below, this yields SettingsDefault until some code assigns
                // a value, so a reader must treat that default as the not-yet-set case.
                return AppSettings.GetValueOrDefault(LastUsedIsVisitorSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedIsVisitorSettingsKey, value);
            }
        }

        /// <summary>
        /// get or set value of IsSwear
        /// </summary>
        public static string LastUsedSwear
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedSwearSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedSwearSettingsKey, value);
            }
        }

		/// <summary>
		/// get or set value of Hquality
		/// </summary>
		public static string LastUsedHquality
		{
			get
			{
				return AppSettings.GetValueOrDefault(LastUsedHqualitySettingKey, SettingsDefault);
			}
			set
			{
				// The stored text is kept as given and not parsed, so a value written here is
				// returned unchanged by the getter.
				AppSettings.AddOrUpdateValue(LastUsedHqualitySettingKey, value);
			}
		}

        /// <summary>
        /// get or set value of IsDark
        /// </summary>
        public static string LastUsedDark
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedDarkSettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LastUsedDarkSettingsKey, value);
            }
        }

        /// <summary>
        /// get or set value of IsAutoMode
        /// </summary>
        public static string LastAutoMode
        {
            get
            {
                return AppSettings.GetValueOrDefault(LastUsedAutoModeSettingsKey, SettingsDefault);
            }
            set
            {
                // The key string contains "Used" although the property name does not. Only the key
                // decides where the value is persisted.
                AppSettings.AddOrUpdateValue(LastUsedAutoModeSettingsKey, value);
            }
        }
    }

}
