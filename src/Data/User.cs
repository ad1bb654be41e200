/*
 * Describes one user profile whose registry settings are to be changed, and works out where that
 * user's settings are reached: the current user directly through HKCU, and any other user through
 * a hive loaded under HKLM with a prefixed name.
 */
using System;
using Microsoft.Win32;

namespace WebLabelingActiveXConfigurator.Data
{
    internal class User
    {
        #region Constants

        /// <summary>
        /// Prefix for the temporary hive key names under HKLM; the bulk unload in RegistryHelper
        /// finds leftover hives by matching this prefix.
        /// </summary>
        public const string BaseRegistrySubKeyName = "_WebLabelingActiveX_TempHive_";

        #endregion

        #region Properties

        public bool Selected { get; set; }

        public string Sid { get; set; }

        public string Name { get; set; }

        public string FolderPath { get; set; }

        public bool IsCurrent { get; set; }

        public string Result { get; set; }

        /// <summary>
        /// Compares Name ignoring case, so it throws if Name has been set to null.
        /// </summary>
        public bool IsDefaultTemplate { get { return (Name.Equals("Default", StringComparison.CurrentCultureIgnoreCase)); } }


        public string TempHive
        {
            get
            {
                string str;

                if (!IsCurrent)
                {
                    // For Name "ProfileA" this gives HKLM\_WebLabelingActiveX_TempHive_ProfileA.
                    str = string.Format(@"{0}\{1}{2}", BaseKeyName, BaseRegistrySubKeyName, Name);
                }
                else
                {
                    str = BaseKeyName;
                }

                return (str);
            }
        }


        public string TempSubHive
        {
            get
            {
                string str;

                if (!IsCurrent)
                {
                    // Ends in a backslash so callers can append a relative path directly; it is
                    // empty for the current user, whose paths start right after HKCU.
                    str = string.Format(@"{0}{1}\", BaseRegistrySubKeyName, Name);
                }
                else
                {
                    str = string.Empty;
                }

                return (str);
            }
        }


        public string BaseKeyName
        { 
            get 
            {
                string baseKeyName = (IsCurrent) ? "HKCU" : "HKLM";

                return (baseKeyName);
            } 
        }


        public RegistryKey BaseKey
        {
            get
            {
                RegistryKey baseKey = (IsCurrent) ? Registry.CurrentUser : Registry.LocalMachine;

                return (baseKey);
            }
        }

        #endregion

        #region Constructor

        public User()
        {
            Name = String.Empty;
            FolderPath = String.Empty;
            IsCurrent = false;
            Result = String.Empty;
        }

        #endregion
    }
}
