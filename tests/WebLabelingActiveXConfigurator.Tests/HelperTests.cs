/*
 * Checks Helper.GetUsers against a seeded ProfileList that holds two user profiles, an S-1-5-18
 * profile and a Default value. The result must keep the user profiles, add the default one, and
 * mark only Environment.UserName as current. It must be empty once the key is gone.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace WebLabelingActiveXConfigurator.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GetUsers_keeps_user_accounts_adds_default_and_marks_current()
        {
            string profilesFolder = TestEnvironment.SeedProfiles(Environment.UserName, "alice");

            using (RegistryKey profileList = Registry.LocalMachine.OpenSubKey(TestEnvironment.ProfileListSubKeyName, true))
            {
                // Lacks the S-1-5-21- prefix, so it must not show up among the names.
                profileList.CreateSubKey("S-1-5-18").SetValue("ProfileImagePath", Path.Combine(profilesFolder, "systemprofile"));
                profileList.SetValue("Default", Path.Combine(profilesFolder, "Default"));
            }

            // Sorted so the check does not depend on the order of subkeys and the appended
            // default.
            var users = Helper.GetUsers().OrderBy(user => user.Name).ToList();

            Assert.Equal(new[] { "Default", "alice", Environment.UserName }.OrderBy(name => name), users.Select(user => user.Name));
            Assert.Equal(new[] { Environment.UserName }, users.Where(user => user.IsCurrent).Select(user => user.Name));
            Assert.Equal(Path.Combine(profilesFolder, "alice"), users.Single(user => user.Name == "alice").FolderPath);
            Assert.True(users.Single(user => user.Name == "Default").IsDefaultTemplate);

            // With the whole key gone, GetUsers takes its early return for a missing key.
            Registry.LocalMachine.DeleteSubKeyTree(TestEnvironment.ProfileListSubKeyName);

            Assert.Empty(Helper.GetUsers());
        }
    }
}
