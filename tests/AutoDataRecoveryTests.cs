/*
 * Checks how AutoDataRecovery treats an ADR copy of the seeded company file. Each test places the
 * copy, calls RecoverCompanyFile under one setup (no matching installed version, missing program,
 * program already running) and checks the returned status. It then checks whether the company file
 * still holds "original" or was swapped for the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DBRepairTool.Tests
{
    public class AutoDataRecoveryTests : QBInstallSeed
    {
        /// <summary>
        /// Puts the copy in QuickBooksAutoDataRecovery under m_dir, named after the company file
        /// with .adr added and holding "recovered", so any swap shows against the seeded
        /// "original"; the assert stops the test early if the copy is not found.
        /// </summary>
        private AutoDataRecovery WithADRCopy()
        {
            string adr = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, "QuickBooksAutoDataRecovery")).FullName, "My Co.QBW.adr");
            File.WriteAllText(adr, "recovered");
            AutoDataRecovery recovery = new AutoDataRecovery(m_file);
            Assert.True(recovery.CheckForADRFile());
            return recovery;
        }

        [Fact]
        public void NoInstalledVersionOfTheCopyGivesNoMatchingVersion()
        {
            // The record's fields split on '|', so "97|3|Pro" gives major version 97, release 3
            // and stratum "Pro", as checked below.
            Record(m_file, "97|3|Pro");
            AutoDataRecovery recovery = WithADRCopy();
            // The copy's version, from the program's record of the file, goes to the tracker and the no-matching-version message.
            Assert.Equal(97, recovery.AdrCopyMajorVer);
            Assert.Equal(3, recovery.AdrCopyRelease);
            Assert.Equal("Pro", recovery.AdrCopyStratum);
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.NO_MATCHING_QB_VERSION, recovery.RecoverCompanyFile());
            Assert.Equal("original", File.ReadAllText(m_file));
        }

        [Fact]
        public void MissingProgramGivesCantOpenAndTheCopyStaysInPlace()
        {
            File.Delete(Path.Combine(m_install, "qbw32.exe"));
            AutoDataRecovery recovery = WithADRCopy();
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.CANT_OPEN, recovery.RecoverCompanyFile());
            // Order matters: making the copy the main file replaces the contents with "recovered",
            // and only after that can the original be put back for upload.
            Assert.True(recovery.MakeADRCopyAsMainCompanyFile());
            Assert.Equal("recovered", File.ReadAllText(m_file));
            Assert.True(recovery.GetBackOriginalFileForUpload());
            Assert.Equal("original", File.ReadAllText(m_file));
        }

        [Fact]
        public void RunningProgramGivesOtherInstancesRunning()
        {
            AutoDataRecovery recovery = WithADRCopy();
            Process running = Process.Start(Path.Combine(m_install, "qbw32.exe"), "other.QBW");
            try
            {
                // Waits at most 100 × 50 ms, about 5 s, for the started process to appear by name,
                // so that the check sees it running.
                for (int i = 0; i < 100 && Process.GetProcessesByName("qbw32").Length == 0; i++)
                    System.Threading.Thread.Sleep(50);
                Assert.Equal(AutoDataRecovery.ADRInvocationStatus.OTHER_QB_INSTANCES_RUNNING, recovery.RecoverCompanyFile());
                Assert.Equal("original", File.ReadAllText(m_file));
            }
            finally
            {
                // Killing and waiting in finally keeps a leftover qbw32 from making later tests
                // report other instances running.
                running.Kill();
                running.WaitForExit();
            }
        }
    }
}
