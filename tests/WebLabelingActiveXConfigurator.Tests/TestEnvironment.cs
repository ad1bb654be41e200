using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebLabelingActiveXConfigurator.Tests
{
    /// <summary>
    /// Points the run at a fresh temporary Mono registry and windir at the reg.exe stand-in. HKCU
    /// lies under HOME, which Mono reads once at start, so the test command gives the test host a
    /// new temporary HOME; HKLM goes beside it through MONO_REGISTRY_PATH, set before first use.
    /// </summary>
    internal static class TestEnvironment
    {
        public const string ProfileListSubKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";

        public static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public static readonly string Windir = typeof(TestEnvironment).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(attribute => attribute.Key == "windir").Value;

        static TestEnvironment()
        {
            // Never the machine's own registry.
            Assert.StartsWith(Path.GetTempPath(), Home);

            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Home, "registry"));
            Environment.SetEnvironmentVariable("windir", Windir);
        }

        /// <summary>
        /// Writes a new ProfileList with one S-1-5-21 profile per name, each in its own folder
        /// with an empty NTUSER.DAT; returns the folder that holds the profiles.
        /// </summary>
        public static string SeedProfiles(params string[] names)
        {
            string profilesFolder = Path.Combine(Home, "profiles-" + Guid.NewGuid().ToString("N"));

            Registry.LocalMachine.DeleteSubKeyTree(ProfileListSubKeyName, false);

            using (RegistryKey profileList = Registry.LocalMachine.CreateSubKey(ProfileListSubKeyName))
            {
                for (int i = 0; i < names.Length; i++)
                {
                    string folder = Path.Combine(profilesFolder, names[i]);

                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, "NTUSER.DAT"), string.Empty);

                    using (RegistryKey profile = profileList.CreateSubKey("S-1-5-21-100-" + (1001 + i)))
                    {
                        profile.SetValue("ProfileImagePath", folder, RegistryValueKind.ExpandString);
                    }
                }
            }

            return (profilesFolder);
        }

        public static int RunReg(string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(Path.Combine(Windir, "System32", "reg.exe"), arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();

                return (process.ExitCode);
            }
        }

        public static DataGridView UsersGrid(MainForm form)
        {
            return ((DataGridView)form.Controls.Find("UsersGrid", true).Single());
        }

        public static DataGridViewRow UserRow(MainForm form, string name)
        {
            return (UsersGrid(form).Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["UserName"].Value == name));
        }
    }
}
