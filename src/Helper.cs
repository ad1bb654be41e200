using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using WebLabelingActiveXConfigurator.Data;

namespace WebLabelingActiveXConfigurator
{
    internal static class Helper
    {
        #region Constants

        private const string ProfileListSubKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";

        /// <summary>
        /// User accounts; the system profiles S-1-5-18, S-1-5-19 and S-1-5-20 do not start with it.
        /// </summary>
        private const string UserSidPrefix = "S-1-5-21-";

        #endregion

        #region Static Methods

        public static OsInfo GetOsInfo()
        {
            OsInfo osInfo = new OsInfo
            {
                OperatingSystem = Environment.OSVersion,
                Is64Bit = Environment.Is64BitOperatingSystem
            };

            return (osInfo);
        }

        /// <summary>
        /// The profiles listed under ProfileList, followed by the default profile where the key
        /// names one; an empty list when the key is missing.
        /// </summary>
        public static List<User> GetUsers()
        {
            List<User> users = new List<User>();

            using (RegistryKey profileListKey = Registry.LocalMachine.OpenSubKey(ProfileListSubKeyName))
            {
                if (profileListKey == null)
                {
                    return (users);
                }

                foreach (string sid in profileListKey.GetSubKeyNames())
                {
                    // Case ignored: Mono's registry keeps key names in lower case.
                    if (!sid.StartsWith(UserSidPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    using (RegistryKey profileKey = profileListKey.OpenSubKey(sid))
                    {
                        string folderPath = Convert.ToString(profileKey.GetValue("ProfileImagePath"));
                        string name = Path.GetFileName(folderPath);

                        users.Add(new User
                        {
                            Sid = sid,
                            FolderPath = folderPath,
                            Name = name,
                            // The name is compared, since Mono gives the current identity no SID.
                            IsCurrent = string.Equals(name, Environment.UserName, StringComparison.OrdinalIgnoreCase)
                        });
                    }
                }

                string defaultFolderPath = profileListKey.GetValue("Default") as string;

                if (defaultFolderPath != null)
                {
                    users.Add(new User
                    {
                        Name = "Default",
                        FolderPath = defaultFolderPath
                    });
                }
            }

            return (users);
        }

        #endregion
    }
}
