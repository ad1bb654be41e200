/*
 * Exercises MainForm on a seeded profile list. ShowData must fill the system list, the library
 * list and the users grid. Execute must write zone settings for the chosen users, into HKCU for
 * the current user and into NTUSER.DAT for the others. ResetRegistry must unload leftover
 * temporary hives. Each test reseeds the profiles first, so no test depends on the state an
 * earlier one left.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using WebLabelingActiveXConfigurator.Data;
using Xunit;

namespace WebLabelingActiveXConfigurator.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// HKCU-relative path where Execute's values are read back, both in HKCU and in the hive
        /// files.
        /// </summary>
        private const string Settings = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        /// <summary>
        /// Library file expected beside the program's assembly; tests delete or create it to steer
        /// what DllListBox shows.
        /// </summary>
        private static readonly string LibraryPath = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "BrirodorLabelManager.dll");

        /// <summary>
        /// Finds a list box by name anywhere in the form and returns its items as strings; Single
        /// fails the test if the name is missing or appears twice.
        /// </summary>
        private static string[] Items(MainForm form, string listBoxName)
        {
            return (((ListBox)form.Controls.Find(listBoxName, true).Single()).Items.Cast<string>().ToArray());
        }

        [Fact]
        public void ShowData_lists_the_system_the_library_path_and_the_profiles()
        {
            TestEnvironment.SeedProfiles(Environment.UserName, "alice");
            // With no library file, DllListBox holds only the path and no version line.
            File.Delete(LibraryPath);

            using (MainForm form = new MainForm())
            {
                form.ShowData();

                string[] osLines = Items(form, "OperatingSystemListBox");
                // Only the first of the five lines is pinned down: the OS version string followed
                // by its bitness.
                Assert.Equal(5, osLines.Length);
                Assert.Equal(Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " [64 bit]" : " [32 bit]"), osLines[0]);
                Assert.Equal(new[] { LibraryPath }, Items(form, "DllListBox"));

                // Two rows for the two seeded profiles; there is no Default row, because the seed
                // writes no Default value.
                Assert.Equal(2, TestEnvironment.UsersGrid(form).Rows.Count);
                Assert.Equal("CORRENTE", TestEnvironment.UserRow(form, Environment.UserName).Cells["IsCurrentAsText"].FormattedValue);
                Assert.Equal(string.Empty, TestEnvironment.UserRow(form, "alice").Cells["IsCurrentAsText"].FormattedValue);
                // Profiles start unticked.
                Assert.False((bool)TestEnvironment.UserRow(form, "alice").Cells["Selected"].Value);
            }
        }

        [Fact]
        public void ShowData_shows_the_file_version_of_a_library_beside_the_program()
        {
            TestEnvironment.SeedProfiles();
            // The copied file supplies a version resource, which it reports as 1.0.0.0.
            File.Copy(Path.Combine(TestEnvironment.Windir, "System32", "reg.exe"), LibraryPath, true);

            try
            {
                using (MainForm form = new MainForm())
                {
                    form.ShowData();

                    Assert.Equal(new[] { LibraryPath, "Versione: 1.0.0.0" }, Items(form, "DllListBox"));
                }
            }
            finally
            {
                // Removed even when an assertion fails, so later tests find no library.
                File.Delete(LibraryPath);
            }
        }

        [Fact]
        public void Execute_configures_the_ticked_users_and_unloads_their_hives()
        {
            string profilesFolder = TestEnvironment.SeedProfiles(Environment.UserName, "alice", "bob", "carol");
            // Without its NTUSER.DAT, bob's hive cannot be loaded, and that failure must surface
            // as ERRORE in his row.
            File.Delete(Path.Combine(profilesFolder, "bob", "NTUSER.DAT"));
            // Starts HKCU without the settings key, so the values read back later come from this
            // run; false tolerates a key that is already missing.
            Registry.CurrentUser.DeleteSubKeyTree(Settings, false);

            using (MainForm form = new MainForm { Silent = true })
            {
                form.ShowData();
                foreach (string name in new[] { Environment.UserName, "alice", "bob" })
                {
                    TestEnvironment.UserRow(form, name).Cells["Selected"].Value = true;
                }

                form.Execute();

                Assert.Equal("OK", TestEnvironment.UserRow(form, Environment.UserName).Cells["Result"].Value);
                Assert.Equal("OK", TestEnvironment.UserRow(form, "alice").Cells["Result"].Value);
                Assert.Equal("ERRORE", TestEnvironment.UserRow(form, "bob").Cells["Result"].Value);
                // carol was left unticked, so her Result stays empty.
                Assert.Equal(string.Empty, TestEnvironment.UserRow(form, "carol").Cells["Result"].Value);
            }

            // Each hive file line is either a key path or a path, name, type and data joined by
            // tabs, with DWORD data in decimal.
            string domain = Settings + @"\ZoneMap\Domains\carrier-portal.example";
            Assert.Equal(
                new[]
                {
                    domain,
                    domain + @"\weblabeling",
                    domain + "\\weblabeling\thttp\tREG_DWORD\t2",
                    domain + "\\weblabeling\thttps\tREG_DWORD\t2",
                    Settings + @"\Zones\2",
                    Settings + "\\Zones\\2\t1201\tREG_DWORD\t0"
                },
                File.ReadAllLines(Path.Combine(profilesFolder, "alice", "NTUSER.DAT")));
            // Unticked profiles are never written, so carol's file stays empty.
            Assert.Empty(File.ReadAllLines(Path.Combine(profilesFolder, "carol", "NTUSER.DAT")));

            using (RegistryKey weblabeling = Registry.CurrentUser.OpenSubKey(domain + @"\weblabeling"))
            using (RegistryKey zone = Registry.CurrentUser.OpenSubKey(Settings + @"\Zones\2"))
            {
                Assert.Equal(2, weblabeling.GetValue("http"));
                Assert.Equal(2, weblabeling.GetValue("https"));
                Assert.Equal(0, zone.GetValue("1201"));
            }

            // No temporary hive mounted under HKLM with the User prefix may remain after Execute.
            Assert.DoesNotContain(Registry.LocalMachine.GetSubKeyNames(), name => name.StartsWith(User.BaseRegistrySubKeyName));
        }

        [Fact]
        public void Execute_in_auto_mode_configures_every_user_ticked_or_not()
        {
            TestEnvironment.SeedProfiles(Environment.UserName, "alice");

            using (MainForm form = new MainForm { Silent = true })
            {
                form.ShowData();
                // Auto is set after ShowData, with no row ticked, yet both rows must still come
                // out OK.
                form.Auto = true;

                form.Execute();

                Assert.Equal(new[] { "OK", "OK" }, TestEnvironment.UsersGrid(form).Rows.Cast<DataGridViewRow>().Select(row => row.Cells["Result"].Value));
            }
        }

        [Fact]
        public void ResetRegistry_unloads_leftover_temporary_hives_only()
        {
            string profilesFolder = TestEnvironment.SeedProfiles("alice");
            string hive = User.BaseRegistrySubKeyName + "alice";
            // Mounts alice's hive by hand, as a leftover from an earlier run would be; exit code 0
            // means the load succeeded.
            Assert.Equal(0, TestEnvironment.RunReg(string.Format("LOAD \"HKLM\\{0}\" \"{1}\"", hive, Path.Combine(profilesFolder, "alice", "NTUSER.DAT"))));
            Assert.Contains(hive, Registry.LocalMachine.GetSubKeyNames());

            using (MainForm form = new MainForm())
            {
                form.ResetRegistry();
            }

            Assert.DoesNotContain(hive, Registry.LocalMachine.GetSubKeyNames());
            // Other HKLM keys, here software, must survive the reset.
            Assert.Contains("software", Registry.LocalMachine.GetSubKeyNames());
        }
    }
}
