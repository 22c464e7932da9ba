using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DBRepairTool.Tests
{
    public class AutoDataRecoveryTests : QBInstallSeed
    {
        private AutoDataRecovery WithADRCopy(DateTime time)
        {
            string adr = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, "QuickBooksAutoDataRecovery")).FullName, "My Co.QBW.adr");
            File.WriteAllText(adr, "recovered");
            File.SetLastWriteTime(adr, time);
            AutoDataRecovery recovery = new AutoDataRecovery(m_file);
            Assert.True(recovery.CheckForADRFile());
            return recovery;
        }

        [Fact]
        public void ADRCopyBesideTheFileIsFoundWithItsTimeAndVersion()
        {
            Assert.False(new AutoDataRecovery(m_file).CheckForADRFile());

            AutoDataRecovery recovery = WithADRCopy(new DateTime(2024, 3, 5, 14, 7, 0));
            Assert.True(recovery.ADRFound);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), recovery.ADRCopyCreationTime);
            Assert.Equal(98, recovery.AdrCopyMajorVer);
            Assert.Equal(3, recovery.AdrCopyRelease);
            Assert.Equal("Pro", recovery.AdrCopyStratum);
        }

        [Fact]
        public void RestoredCopyIsOpenedByTheProgramAndTheOriginalComesBackForUpload()
        {
            AutoDataRecovery recovery = WithADRCopy(DateTime.Now);
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.INVOKE_OK, recovery.RecoverCompanyFile());
            Assert.Equal(m_file, OpenedAndClose());
            Assert.Equal("recovered", File.ReadAllText(m_file));

            Assert.True(recovery.ADRInvokeSuccess);
            Assert.True(recovery.GetBackOriginalFileForUpload());
            Assert.Equal("original", File.ReadAllText(m_file));
        }

        [Fact]
        public void NoInstalledVersionOfTheCopyGivesNoMatchingVersion()
        {
            Record(m_file, "97|3|Pro");
            AutoDataRecovery recovery = WithADRCopy(DateTime.Now);
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.NO_MATCHING_QB_VERSION, recovery.RecoverCompanyFile());
            Assert.Equal("original", File.ReadAllText(m_file));
        }

        [Fact]
        public void MissingProgramGivesCantOpenAndTheCopyStaysInPlace()
        {
            File.Delete(Path.Combine(m_install, "qbw32.exe"));
            AutoDataRecovery recovery = WithADRCopy(DateTime.Now);
            Assert.Equal(AutoDataRecovery.ADRInvocationStatus.CANT_OPEN, recovery.RecoverCompanyFile());
            Assert.True(recovery.MakeADRCopyAsMainCompanyFile());
            Assert.Equal("recovered", File.ReadAllText(m_file));
            Assert.True(recovery.GetBackOriginalFileForUpload());
            Assert.Equal("original", File.ReadAllText(m_file));
        }

        [Fact]
        public void RunningProgramGivesOtherInstancesRunning()
        {
            AutoDataRecovery recovery = WithADRCopy(DateTime.Now);
            Process running = Process.Start(Path.Combine(m_install, "qbw32.exe"), "other.QBW");
            try
            {
                System.Threading.Thread.Sleep(300);
                Assert.Equal(AutoDataRecovery.ADRInvocationStatus.OTHER_QB_INSTANCES_RUNNING, recovery.RecoverCompanyFile());
                Assert.Equal("original", File.ReadAllText(m_file));
            }
            finally
            {
                running.Kill();
                running.WaitForExit();
            }
        }
    }
}
