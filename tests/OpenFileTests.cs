/*
 * Sets up an installed product, a company file and a per-user registry record of that file, then
 * checks Util's lookup of a file's recorded version and of an installation that matches it.
 * QBInstallSeed does the setup in its constructor and the cleanup in Dispose. The cleanup removes
 * only registry values whose text begins with the test folder, so other records under the same key
 * are kept. OpenedAndClose waits for a marker file that the launched program writes into the
 * install folder, then kills that program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using SeedInstall;
using Utilities;
using Xunit;

namespace DBRepairTool.Tests
{
    /// <summary>
    /// A company file, an installed product of version 98 (pro) whose program is the stand-in
    /// qbw32.exe, and the program's record of the file (HKCU QBFinder).
    /// </summary>
    public abstract class QBInstallSeed : TempFolder
    {
        protected const string FINDER_KEY = @"Software\Intuit\QuickBooksCommon\QBFinder";
        protected readonly string m_install;
        protected readonly string m_file;

        // The stand-in program, built once a run into the test output folder and copied into each install.
        private static readonly Lazy<string> PROGRAM = new Lazy<string>(() =>
        {
            // The bin folder comes from the test assembly's location, and build.sh is found four
            // levels above it under stubs; the script is given the output folder, and WaitForExit
            // holds the first caller until the build is finished.
            string bin = Path.GetDirectoryName(new Uri(typeof(QBInstallSeed).Assembly.CodeBase).LocalPath), dir = Path.Combine(bin, "QBStandIn");
            Process.Start("bash", "\"" + Path.Combine(bin, "..", "..", "..", "..", "stubs", "QBStandIn", "build.sh") + "\" \"" + dir + "\"").WaitForExit();
            return Path.Combine(dir, "qbw32.exe");
        });

        protected QBInstallSeed()
        {
            m_install = Path.Combine(m_dir, "QuickBooks 98");
            // Reading PROGRAM.Value here triggers the build the first time any seed is made.
            Installation.Seed(m_install, 98, "pro", "hostingservice", PROGRAM.Value);
            m_file = Path.Combine(m_dir, "My Co.QBW");
            File.WriteAllText(m_file, "original");
            // The recorded value is the full path, a '|' and then the version text; a record that
            // differs in version or edition does not match this install.
            Record(m_file, "98|3|Pro");
        }

        protected void Record(string file, string version)
        {
            // CreateSubKey opens the key or creates it, so recording works on a machine without
            // it; the value name is the bare file name, so a later record for a file with the same
            // name replaces the earlier one.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FINDER_KEY))
            {
                key.SetValue(Path.GetFileName(file), file + "|" + version);
            }
        }

        /// <summary>Waits for the stand-in to record a file, then closes every instance started from this install.</summary>
        protected string OpenedAndClose()
        {
            string opened = Path.Combine(m_install, "opened.txt");
            // Polls up to 100 times at 50 ms, about five seconds; if the marker never appears, the
            // read at the end throws.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
            {
                Thread.Sleep(50);
            }
            foreach (Process p in Process.GetProcessesByName("qbw32"))
            {
                // Reads each process's command line from /proc and kills only those whose program
                // path lies inside this install, so programs started from other installs keep
                // running.
                if (File.ReadAllText("/proc/" + p.Id + "/cmdline").StartsWith(m_install + "/"))
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
            return File.ReadAllText(opened).Trim();
        }

        public override void Dispose()
        {
            Installation.Remove();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FINDER_KEY))
            {
                foreach (string name in key.GetValueNames())
                {
                    // Every record this class writes begins with a path in m_dir, so only these
                    // are deleted.
                    if (((string)key.GetValue(name)).StartsWith(m_dir))
                    {
                        key.DeleteValue(name);
                    }
                }
            }
            base.Dispose();
        }
    }

    public class OpenFileTests : QBInstallSeed
    {
        [Fact]
        public void FileOfAnotherVersionOrEditionOrUnrecordedHasNoMatchingInstallation()
        {
            // None of the three files exists on disk: two have records and the third has none.
            string other = Path.Combine(m_dir, "Other.QBW"), enterprise = Path.Combine(m_dir, "Ent.QBW"), unknown = Path.Combine(m_dir, "Unknown.QBW");
            Record(other, "97|1|Pro");
            Record(enterprise, "98|1|Enterprise");
            string exePath = "";
            // With true, the edition must match as well as the version. The Enterprise record
            // fails with true and passes with false, and the version-97 record fails.
            Assert.False(Util.IsMatchingInstallationFound(other, true, ref exePath));
            Assert.False(Util.IsMatchingInstallationFound(enterprise, true, ref exePath));
            Assert.True(Util.IsMatchingInstallationFound(enterprise, false, ref exePath));

            QBFileVersionInfo info = new QBFileVersionInfo();
            // A file with no record gives false.
            Assert.False(Util.GetDataFileVersionInfo(unknown, ref info));
        }
    }
}
