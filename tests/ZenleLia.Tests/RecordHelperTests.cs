/*
 * xUnit tests for the local record store and the launch-argument cipher. Each test first deletes
 * the file it uses, so it starts with no stored data. It then drives RecordHelper through saves
 * and reads of accounts, settings and local versions, including eight threads saving at once. The
 * tests share RecordHelper's real file paths and rely on xUnit running the tests of one class one
 * after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia.Tests
{
    public class RecordHelperTests
    {
        [Fact]
        public void SavingAnAccountAgainKeepsOneEntryInFrontAndDeletingRemovesIt()
        {
            File.Delete(RecordHelper.UserFilePath);
            RecordHelper.SaveAccount(new LoginAccount { LoginName = "alice" });
            RecordHelper.SaveAccount(new LoginAccount { LoginName = "bob" });
            // Saving alice again must replace her entry and move it to the front with the new
            // avatar path, not add a third entry.
            RecordHelper.SaveAccount(new LoginAccount { LoginName = "alice", AvatarPath = "alice.png" });

            var accounts = RecordHelper.GetAllLocalAccounts();
            Assert.Equal(new[] { "alice", "bob" }, accounts.Select(m => m.LoginName));
            Assert.Equal("alice.png", accounts[0].AvatarPath);

            // Deletion must match by login name alone, since no avatar path is given.
            RecordHelper.DelAccount(new LoginAccount { LoginName = "alice" });
            Assert.Equal(new[] { "bob" }, RecordHelper.GetAllLocalAccounts().Select(m => m.LoginName));
        }

        [Fact]
        public void GetSettingWritesTheDefaultWhenThereIsNoFileThenReturnsTheSavedOne()
        {
            File.Delete(RecordHelper.SettingFilePath);
            // With no settings file, GetSetting must return the default download folder and also
            // write the file.
            Assert.Equal(RecordHelper.DefaultDownloadDir, RecordHelper.GetSetting().DownloadFilePath);
            Assert.True(File.Exists(RecordHelper.SettingFilePath));

            RecordHelper.SaveSetting(new Setting { OpMode = 1, DownloadFilePath = "downloads" });
            Setting setting = RecordHelper.GetSetting();
            Assert.Equal(1, setting.OpMode);
            // The rehabilitation folder is derived by appending Rehabilitation to
            // DownloadFilePath.
            Assert.Equal(Path.Combine("downloads", "Rehabilitation"), setting.RehabilitationDownloadPath);
        }

        [Fact]
        public void SavingALocalVersionReplacesTheEntryOfTheSameId()
        {
            File.Delete(RecordHelper.RehabilitationLocalVersionPath);
            RecordHelper.SaveRehabilitationLocalVersion(new RehabilitationVersion { ID = 1, VersionNumber = "1" });
            RecordHelper.SaveRehabilitationLocalVersion(new RehabilitationVersion { ID = 2, VersionNumber = "1" });
            // A repeated ID replaces the earlier entry, so two entries remain.
            RecordHelper.SaveRehabilitationLocalVersion(new RehabilitationVersion { ID = 1, VersionNumber = "2" });

            var versions = RecordHelper.GetRehabilitationLocalVersion();
            Assert.Equal(2, versions.Count);
            Assert.Equal("2", versions.Single(m => m.ID == 1).VersionNumber);
        }

        [Fact]
        public void LocalVersionsSavedFromSeveralDownloadsAtOnceAreAllKept()
        {
            File.Delete(RecordHelper.RehabilitationLocalVersionPath);
            // Eight threads each save 20 versions under their own ID. An update lost between a
            // concurrent read and write would drop IDs, so all eight must survive.
            var threads = Enumerable.Range(1, 8).Select(id => new Thread(() =>
            {
                for (int v = 1; v <= 20; v++)
                    RecordHelper.SaveRehabilitationLocalVersion(new RehabilitationVersion { ID = id, VersionNumber = v.ToString() });
            })).ToList();
            threads.ForEach(m => m.Start());
            threads.ForEach(m => m.Join());

            // Only the set of IDs is checked, not which version number each one kept.
            Assert.Equal(Enumerable.Range(1, 8), RecordHelper.GetRehabilitationLocalVersion().Select(m => m.ID).OrderBy(m => m));
        }

        [Fact]
        public void TheLaunchArgumentDecryptsBackAndHoldsNoDash()
        {
            // The plain text embeds the current time, so each run encrypts a different string.
            string plain = "tyg," + DateTime.Now.ToString("yyyy,MM,dd,HH,mm,ss") + ",kfy";
            string cipher = InnerCryptHelper.Encrypt(plain, "YOUR_CRYPT_KEY");

            Assert.NotEqual(plain, cipher);
            // The ciphertext must contain no dash, and decrypting with the same key must return
            // the exact plain text.
            Assert.DoesNotContain("-", cipher);
            Assert.Equal(plain, InnerCryptHelper.Decrypt(cipher, "YOUR_CRYPT_KEY"));
        }
    }
}
