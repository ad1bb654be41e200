/*
 * Applies the web labeling settings to user registry hives by running reg.exe. It also loads and
 * unloads other users' NTUSER.DAT files as temporary hives under HKLM. A typical sequence is
 * LoadUserTempHive, then ConfigureHive, then UnloadUserTempHive, while UnloadTempHives removes
 * leftover temporary hives by their name prefix. Every change goes through ExecuteProcess, and a
 * step counts as successful only when reg.exe exits with 0. The load, unload and write steps log
 * exceptions and return false instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace WebLabelingActiveXConfigurator
{
    internal class RegistryHelper
    {
        #region Static Members

        /// <summary>
        /// When false, ExecuteProcess starts nothing and returns 0, so every operation reports
        /// success without touching the registry.
        /// </summary>
        public static bool ProcessExecutionEnabled = true;

        /// <summary>
        /// Built once from the windir environment variable when the type is initialized, for
        /// example C:\Windows\System32\reg.exe.
        /// </summary>
        private static string RegAppPath = string.Format(@"{0}\{1}\{2}", Environment.GetEnvironmentVariable("windir"), "System32", "reg.exe");

        #endregion

        #region Static Methods

        public static void UnloadTempHives()
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> ResetRegistry");

            LogHelper.Instance.Indent();

            // Only direct subkeys of HKLM are examined, because that is where TempHive places the
            // hives of users other than the current one.
            string[] subKeyNames = Registry.LocalMachine.GetSubKeyNames();

            foreach (string subKeyName in subKeyNames)
            {
                LogHelper.Instance.Log(subKeyName);

                // Culture-sensitive, case-sensitive prefix match; HKLM keys without the prefix are
                // only logged.
                if (subKeyName.StartsWith(Data.User.BaseRegistrySubKeyName, StringComparison.CurrentCulture))
                {
                    // RegistryKey.ToString gives HKEY_LOCAL_MACHINE, so the key becomes
                    // HKEY_LOCAL_MACHINE\_WebLabelingActiveX_TempHive_ProfileA.
                    string key = string.Format(@"{0}\{1}", Registry.LocalMachine.ToString(), subKeyName);
                    // A failed unload is only logged, and the loop goes on with the remaining
                    // keys.
                    bool res = UnloadHive(key);

                    LogHelper.Instance.Log(string.Format("result: {0}", res));
                }
            }

            LogHelper.Instance.Unindent();
            LogHelper.Instance.Log("<-- ResetRegistry");
        }


        /// <summary>
        /// Reports whether subKey can be opened under registryKey, using the fact that OpenSubKey
        /// returns null for a missing key. Exceptions such as access denied are not caught here.
        /// </summary>
        public static bool KeyExists(RegistryKey registryKey, string subKey)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> RegistryKeyExists");

            LogHelper.Instance.Indent();

            LogHelper.Instance.Log(string.Format("registryKey: {0}", registryKey));
            LogHelper.Instance.Log(string.Format("subKey: {0}", subKey));

            bool res;

            // The key is disposed at once, so no handle stays open into a hive that is unloaded
            // later.
            using (RegistryKey userKey = registryKey.OpenSubKey(subKey))
            {
                res = userKey != null;
            }

            LogHelper.Instance.Log(string.Format("result: {0}", res));

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- RegistryKeyExists");

            return (res);
        }


        /// <summary>
        /// Mounts FolderPath\NTUSER.DAT at user.TempHive with reg LOAD. For a user who is not
        /// current, that location is HKLM\_WebLabelingActiveX_TempHive_ followed by Name.
        /// </summary>
        public static bool LoadUserTempHive(Data.User user)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> LoadUserTempHive");

            LogHelper.Instance.Indent();

            bool res;

            try
            {
                string path = Path.Combine(user.FolderPath, "NTUSER.DAT");
                string fileName = RegAppPath;
                // Each argument is wrapped in quotes, and any embedded quotes are escaped, so
                // paths containing spaces stay a single argument.
                string arguments = string.Format("{0} \"{1}\" \"{2}\"", "LOAD", EscapeArgument(user.TempHive), EscapeArgument(path));

                LogHelper.Instance.Log(string.Format("fileName: {0}", fileName));
                LogHelper.Instance.Log(string.Format("arguments: {0}", arguments));

                int exitCode = ExecuteProcess(fileName, arguments);

                LogHelper.Instance.Log(string.Format("exitCode: {0}", exitCode));

                res = exitCode == 0;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                res = false;
            }

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- LoadUserTempHive");

            return (res);
        }


        /// <summary>
        /// Unmounts user.TempHive with reg UNLOAD and returns whether reg.exe exited with 0.
        /// </summary>
        public static bool UnloadUserTempHive(Data.User user)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> UnloadUserTempHive");

            LogHelper.Instance.Indent();

            bool res;

            try
            {
                res = UnloadHive(user.TempHive);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                res = false;
            }

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- UnloadUserTempHive");

            return (res);
        }


        /// <summary>
        /// Writes three settings in order, and each step runs only if the previous one succeeded,
        /// so the first failure skips the rest and false is returned. Keys take the form
        /// BaseKeyName\TempSubHive plus a path, for example HKCU\Software\... for the current user
        /// or HKLM\_WebLabelingActiveX_TempHive_Name\Software\... for another user whose hive is
        /// already loaded.
        /// </summary>
        public static bool ConfigureHive(Data.User user)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> ConfigureTempHive");

            LogHelper.Instance.Indent();

            bool ret = false;
            string key;
            bool res;

            key = string.Format(@"{0}\{1}{2}", user.BaseKeyName, user.TempSubHive, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\carrier-portal.example");
            // The domain key is created on its own before any values are written under its
            // weblabeling subkey.
            res = CreateSubKey(key);
            ret = res;

            if (ret)
            {
                key = string.Format(@"{0}\{1}{2}", user.BaseKeyName, user.TempSubHive, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\carrier-portal.example\weblabeling");
                // {0:X8} formats 2 as 00000002, which is passed to reg.exe as the /d data; the
                // same value is set for https next.
                res = SetRegistryValue(key, "http", string.Format("{0:X8}", 2), "REG_DWORD");
                ret = res;
            }

            if (ret)
            {
                key = string.Format(@"{0}\{1}{2}", user.BaseKeyName, user.TempSubHive, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\carrier-portal.example\weblabeling");
                res = SetRegistryValue(key, "https", string.Format("{0:X8}", 2), "REG_DWORD");
                ret = res;
            }

            if (ret)
            {
                key = string.Format(@"{0}\{1}{2}", user.BaseKeyName, user.TempSubHive, @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2");
                // Sets value 1201 to 00000000 under the Zones\2 key of the chosen user's hive
                // only.
                res = SetRegistryValue(key, "1201", string.Format("{0:X8}", 0), "REG_DWORD");
                ret = res;
            }

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- ConfigureTempHive");

            return (ret);
        }



        #region Low Level Methods

        /// <summary>
        /// Runs reg ADD key /f, which creates the key without any value; /f skips the confirmation
        /// prompt, so the hidden process never waits for input.
        /// </summary>
        private static bool CreateSubKey(string key)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> CreateSubKey");

            LogHelper.Instance.Indent();

            LogHelper.Instance.Log(string.Format("key: {0}", key));

            bool res;

            try
            {
                string fileName = RegAppPath;
                string arguments = string.Format("{0} \"{1}\" /f", "ADD", EscapeArgument(key));
                int exitCode = ExecuteProcess(fileName, arguments);

                res = exitCode == 0;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                res = false;
            }

            LogHelper.Instance.Log(string.Format("result: {0}", res));

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- CreateSubKey");

            return (res);
        }


        /// <summary>
        /// Runs reg ADD with /v name, /t kind and /d value. Kind is inserted without quotes or
        /// escaping, so it needs to be a bare type name such as REG_DWORD, and /f overwrites an
        /// existing value without a prompt.
        /// </summary>
        private static bool SetRegistryValue(string key, string name, string value, string kind)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> SetRegistryValue");

            LogHelper.Instance.Indent();

            LogHelper.Instance.Log(string.Format("key: {0}", key));
            LogHelper.Instance.Log(string.Format("name: {0}", name));
            LogHelper.Instance.Log(string.Format("value: {0}", value));
            LogHelper.Instance.Log(string.Format("kind: {0}", kind));

            bool res;

            try
            {
                string fileName = RegAppPath;
                string arguments = string.Format("{0} \"{1}\" /v \"{2}\" /t {3} /d \"{4}\" /f", "ADD", EscapeArgument(key), EscapeArgument(name), kind, EscapeArgument(value));
                int exitCode = ExecuteProcess(fileName, arguments);

                res = exitCode == 0;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                res = false;
            }

            LogHelper.Instance.Log(string.Format("result: {0}",res));

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- SetRegistryValue");

            return (res);
        }


        /// <summary>
        /// Runs reg UNLOAD for key and returns true only for exit code 0; exceptions are logged and
        /// give false.
        /// </summary>
        private static bool UnloadHive(string key)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> UnloadHive");

            LogHelper.Instance.Indent();

            bool res;

            try
            {
                string fileName = RegAppPath;
                string arguments = string.Format("{0} \"{1}\"", "UNLOAD", EscapeArgument(key));
                int exitCode = ExecuteProcess(fileName, arguments);

                res = exitCode == 0;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                res = false;
            }

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- UnloadHive");

            return (res);
        }


        /// <summary>
        /// Puts a backslash before each double quote, so a"b becomes a\"b, and turns null into an
        /// empty string; backslashes already in the value are left unchanged.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            return ((value ?? string.Empty).Replace("\"", "\\\""));
        }


        /// <summary>
        /// Starts fileName hidden and without the shell, then blocks with no timeout until it exits
        /// and returns its exit code. It returns -1 if starting or waiting throws, and 0 without
        /// starting anything when ProcessExecutionEnabled is false.
        /// </summary>
        private static int ExecuteProcess(string fileName, string arguments)
        {
            LogHelper.Instance.Log();
            LogHelper.Instance.Log("--> ExecuteProcess");

            LogHelper.Instance.Indent();

            LogHelper.Instance.Log(string.Format("fileName: {0}", fileName));
            LogHelper.Instance.Log(string.Format("arguments: {0}", arguments));

            int exitCode;

            try
            {
                using (Process process = new Process())
                {
                    if (ProcessExecutionEnabled)
                    {
                        process.StartInfo.FileName = fileName;
                        process.StartInfo.Arguments = arguments;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();
                        // ExitCode can only be read after the process has ended, so this wait is
                        // needed before reading it.
                        process.WaitForExit();

                        LogHelper.Instance.Log(string.Format("process.ExitCode: {0}", process.ExitCode));

                        exitCode = process.ExitCode;
                    }
                    else
                    {
                        exitCode = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.Log("Eccezione");
                LogHelper.Instance.Log(ex.ToString());

                // -1 never equals 0, so callers treat a failure to start the process as a failed
                // step.
                exitCode = -1;
            }

            LogHelper.Instance.Unindent();

            LogHelper.Instance.Log("<-- ExecuteProcess");

            return (exitCode);
        }

        #endregion

        #endregion
    }
}
