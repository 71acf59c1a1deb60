using System;
using System.IO;
using System.Linq;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using SQLite;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>Connection profiles in SQLite through the app's ProfileManager, as the profile screens call it.</summary>
    [Collection("QuavaRel")]
    public class ProfileTests
    {
        private readonly QuavaRelFixture _fixture;

        public ProfileTests(QuavaRelFixture fixture)
        {
            _fixture = fixture;
        }

        private static Profile Saved(string name) => DatabaseManager.GetAllProfiles().SingleOrDefault(p => p.ProfileName == name);

        [Fact]
        public void Profiles_AreSavedEditedCopiedAndDeleted_WithTheirPasswordsEncrypted()
        {
            ProfileManager manager = ProfileManager.Instance;
            manager.UpdateProfileList();

            // Add (ProfileManagerDialog: SetEditngAdd, fill in, AddProfile)
            manager.SetEditngAdd();
            Profile added = manager.ProfileForEditing;
            added.ProfileName = "Site B";
            added.Ip = "127.0.0.1";
            added.MenuName = "service";
            added.MenuPassword = "menu-secret";
            added.ActionPassword = "action-secret";
            added.FtpPassword = "ftp-secret";
            Assert.Null(manager.AddProfile(added));

            Profile saved = Saved("Site B");
            Assert.Equal("8080", saved.MenuPort);
            Assert.DoesNotContain("menu-secret", saved.MenuPasswordDb);
            Assert.DoesNotContain("ftp-secret", saved.FtpPasswordDb);
            Assert.Equal("menu-secret", saved.MenuPassword);
            Assert.Equal("action-secret", saved.ActionPassword);
            Assert.Equal(11, saved.MenuPasswordLength);
            Assert.NotEqual(saved.MenuPasswordDb, new Profile { MenuPassword = "menu-secret" }.MenuPasswordDb);  // salted

            // Checks before saving: a duplicate name and a too short address
            Profile duplicate = manager.GetNewProfile();
            duplicate.ProfileName = "Site B";
            duplicate.Ip = "127.0.0.1";
            Profile errors = manager.AddProfile(duplicate);
            Assert.False(errors.Valid);
            Assert.NotNull(errors.ProfileName);
            duplicate.ProfileName = "Site C";
            duplicate.Ip = "1.2";
            errors = manager.AddProfile(duplicate);
            Assert.False(errors.Valid);
            Assert.NotNull(errors.Ip);
            Assert.Null(Saved("Site C"));

            // Edit (SetEditngEdit on the active profile, UpdateProfile)
            manager.SetActiveProfile(saved.ID);
            manager.SetEditngEdit();
            Profile edited = manager.ProfileForEditing;
            edited.Ip = "127.0.0.2";
            edited.MenuPassword = "changed";
            Assert.Null(manager.UpdateProfile(edited));
            Assert.Equal("127.0.0.2", Saved("Site B").Ip);
            Assert.Equal("changed", Saved("Site B").MenuPassword);
            Assert.Equal("ftp-secret", Saved("Site B").FtpPassword);
            Assert.Equal("127.0.0.2", manager.ActiveProfile.Ip);

            // Copy (ProfileManagerFragment.CopyClick)
            Profile copy = manager.ActiveProfile.CopyNotNonProfile();
            copy.ProfileName += " (Copy)";
            Assert.Null(manager.AddProfile(copy));
            Profile savedCopy = Saved("Site B (Copy)");
            Assert.NotEqual(saved.ID, savedCopy.ID);
            Assert.Equal("changed", savedCopy.MenuPassword);
            Assert.Equal("127.0.0.2", savedCopy.Ip);

            // Delete
            manager.DeleteProfile(savedCopy.ID);
            manager.DeleteProfile(saved.ID);
            Assert.Null(Saved("Site B"));
            Assert.Null(Saved("Site B (Copy)"));
            Assert.DoesNotContain(manager.CurrentProfileList, p => p.ProfileName.StartsWith("Site B"));
            Assert.False(manager.NonProfileMode);  // the controller's profile is still there
            _fixture.Activate();
        }

        [Fact]
        public void Database_IsBoundToTheDevice_ItsProfilesAreDroppedOnAnotherDevice()
        {
            string directory = Directory.CreateTempSubdirectory("quavarel-device").FullName;
            string serial = global::Android.OS.Build.Serial;
            try
            {
                _fixture.Launch(directory);
                DatabaseManager.AddProfile(new Profile { ProfileName = "moved", Ip = "127.0.0.1", MenuPassword = "x" });
                Assert.Single(DatabaseManager.GetAllProfiles());

                global::Android.OS.Build.Serial = "OTHERDEVICE00002";
                _fixture.Launch(directory);  // the app's data moved to another device
                Assert.Throws<SQLiteException>(() => DatabaseManager.GetAllProfiles());

                global::Android.OS.Build.Serial = serial;
                _fixture.Launch(directory);  // back on the first device: an empty table again
                Assert.Empty(DatabaseManager.GetAllProfiles());
            }
            finally
            {
                global::Android.OS.Build.Serial = serial;
                _fixture.Launch();
            }
            _fixture.Activate();
        }
    }
}
