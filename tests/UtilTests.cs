/*
 * Checks Util's validation of email addresses and host names, the ini record of the last company
 * file, backup of a missing file, and the in-use check, each working on files in the per-test
 * folder.
 */
using System;
using System.IO;
using Utilities;
using Xunit;

namespace DBRepairTool.Tests
{
    public class UtilTests : TempFolder
    {
        [Theory]
        [InlineData("ann.lee@example.com", true)]
        [InlineData("ann.example.com", false)]
        [InlineData("ann@example", false)]
        public void EmailAddressNeedsOneAtAndADomainWithADot(string email, bool valid)
        {
            // Exactly one @ followed by a domain containing a dot passes; no @, or a domain
            // without a dot, fails.
            Assert.Equal(valid, Util.IsValidEmailAddress(email));
        }

        [Theory]
        [InlineData("SERVER-1", true)]
        [InlineData("127.0.0.1", true)]
        [InlineData("my server", false)]
        public void HostNameIsAComputerNameOrAnAddress(string host, bool valid)
        {
            // A hyphenated name and a dotted IPv4 address pass; a name with a space fails.
            Assert.Equal(valid, Util.IsValidHostName(host));
        }

        [Fact]
        public void NextSaveReplacesTheLastCompanyFileAndAnEmptyOneKeepsIt()
        {
            // As the Controller does: the ini exists empty before the first save.
            string ini = Path.Combine(m_dir, "QBDBDiagnostics.ini"), temp = Path.Combine(m_dir, "Temp.txt");
            File.WriteAllText(ini, "");
            // Each save is given the value GetLastCF reads at that moment, the new path, the ini
            // and a temp file.
            Util.SaveState(Util.GetLastCF(ini), "/data/a.qbw", ini, temp);

            Util.SaveState(Util.GetLastCF(ini), "/data/b.qbw", ini, temp);
            // A null path leaves b.qbw in place, and the ini ends with one LastCF= line rather
            // than one for each save.
            Util.SaveState(Util.GetLastCF(ini), null, ini, temp);
            Assert.Equal("/data/b.qbw", Util.GetLastCF(ini));
            Assert.Single(File.ReadAllLines(ini), l => l.StartsWith("LastCF="));
        }

        [Fact]
        public void BackupOfAMissingFileFails()
        {
            // Backing up a path that doesn't exist returns false.
            Assert.False(Util.CreateCompanyFileBackup(Path.Combine(m_dir, "missing.qbw")));
        }

        [Fact]
        public void FileIsInUseOnlyWhileAnotherStreamHoldsIt()
        {
            string file = Path.Combine(m_dir, "company.qbw");
            File.WriteAllText(file, "x");

            // The holder shares read and write, yet FileIsInUse still reports the file as in use
            // while the stream is open, and no longer once it is disposed.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.True(Util.FileIsInUse(file));
            }
            Assert.False(Util.FileIsInUse(file));
        }
    }
}
