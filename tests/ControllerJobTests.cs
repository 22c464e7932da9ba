/*
 * Runs whole jobs through Controller against the stub support server, with the test playing the
 * main form. Screen changes, status messages, closing and tracking arrive as events and are
 * recorded in fields that the tests poll. Each test object points APPDATA and the upload, request
 * and tracking URLs at its own folder and server. Dispose stops the server and puts those values
 * back, along with the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TorvaNix;
using Utilities;
using Xunit;

namespace DBRepairTool.Tests
{
    // Each job through the Controller as the main form drives it, the form's part played by the handlers below.
    public class ControllerJobTests : QBInstallSeed
    {
        /// <summary>
        /// The saved values in m_vars and the constructor's values array line up with these names
        /// by index, so all three must keep the same order.
        /// </summary>
        private static readonly string[] VARS = { "APPDATA", "CYNORIX_UPLOAD_URL", "CYNORIX_REQUEST_URL", "CYNORIX_TRACKING_URL" };
        /// <summary>
        /// Field initializers run before the constructor body, so these are the values from before
        /// the test changes them.
        /// </summary>
        private readonly string[] m_vars = Array.ConvertAll(VARS, Environment.GetEnvironmentVariable);
        private readonly string m_cwd = Directory.GetCurrentDirectory();
        private readonly Stubs.SupportServer m_server;
        private readonly Controller m_c;
        private readonly List<string> m_messages = new List<string>();
        private int m_tracked;
        private bool m_closed;

        public ControllerJobTests()
        {
            int port = UploadTests.FreePort();
            m_server = new Stubs.SupportServer(port, Path.Combine(m_dir, "server"));
            m_server.Start();
            string url = "http://127.0.0.1:" + port + "/";
            // The stub ignores the request path, so all three services reach the same server.
            string[] values = { m_dir, url + "FileTransfer.ashx", url + "CYNORIXRequest.asmx", url + "CYNORIXUploadDataToQuickbase.asmx" };
            for (int i = 0; i < VARS.Length; i++)
                Environment.SetEnvironmentVariable(VARS[i], values[i]);

            m_c = new Controller();
            Show(Screen.FileSelect);
            m_c.ScreenChangeEvent += (o, e) => Show(e.NextScreen);
            // Adding under the same lock that LastMessage takes keeps a read from meeting a list
            // that another thread is changing.
            m_c.StatusMessageChangeEvent += (o, e) => { lock (m_messages) m_messages.Add(e.Message + e.ExtraMessage); };
            m_c.CloseAppEvent += () => m_closed = true;
            // The form sends the tracking data, then shows the file result or the network-only result.
            m_c.TrackDataEvent += () =>
            {
                m_c.m_tracker.UpdateTrackingData();
                // Interlocked because the handler may run off the test thread while the tests read
                // the count.
                Interlocked.Increment(ref m_tracked);
                if (m_c.m_bNDTResultOnly)
                    Show(Screen.NDTOnlyResult);
                else
                    m_c.DoShowDiagnosisScreen();
            };
        }

        public override void Dispose()
        {
            m_server.Stop();
            for (int i = 0; i < VARS.Length; i++)
                Environment.SetEnvironmentVariable(VARS[i], m_vars[i]);
            Directory.SetCurrentDirectory(m_cwd);
            base.Dispose();
        }

        private void Show(Screen screen)
        {
            // Showing the same screen again leaves PreviousScreen alone, so FileSelect, then
            // Login, then Login again keeps PreviousScreen at FileSelect.
            if (m_c.CurrentScreen != screen)
            {
                m_c.PreviousScreen = m_c.CurrentScreen;
                m_c.CurrentScreen = screen;
            }
        }

        private void Until(Func<bool> done)
        {
            // Polls at most 200 times at 50 ms each, about 10 s, and returns quietly on timeout;
            // the callers assert afterwards.
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
        }

        private void Reach(Screen screen)
        {
            Until(() => m_c.CurrentScreen == screen);
            Assert.Equal(screen, m_c.CurrentScreen);
        }

        private string LastMessage()
        {
            // Needs at least one message: on an empty list the index is -1 and the lookup throws.
            lock (m_messages) return m_messages[m_messages.Count - 1];
        }

        private void CheckFile(string text, bool fileOnly)
        {
            File.WriteAllText(m_file, text);
            // With false the job goes on to the workstation/server question, as in the sound-file
            // test; with true it stops at the file result.
            m_c.m_RunCYNORIXOnly = fileOnly;
            m_c.FileSelected(m_file);
            // Logging in as Admin with an empty password starts the check.
            m_c.NotifyUserAction(UserAction.Login, new LoginInfo("Admin", ""));
        }

        // Next on the workstation/server question, "Workstation" chosen.
        private void NextAsWorkstation()
        {
            Reach(Screen.QueryUserToShowNetworkResults);
            m_c.m_localHostNDT = true;
            m_c.m_NWCore.SetIsWorkStation(true);
            m_c.NotifyUserAction(UserAction.DoNetworkDiagnosis);
        }

        [Fact]
        public void ChosenFileNeedsACompanyFileExtensionAndToExist()
        {
            m_c.FileSelected(Path.Combine(m_dir, "My Co.txt"));
            // A wrong extension and a missing file both keep the user on file selection, each with
            // its own message.
            Assert.Equal(Screen.FileSelectWithMessage, m_c.CurrentScreen);
            Assert.Contains("with the extension .QBW or .QBA", LastMessage());

            m_c.FileSelected(Path.Combine(m_dir, "Missing.QBW"));
            Assert.Equal(Screen.FileSelectWithMessage, m_c.CurrentScreen);
            Assert.Contains("we can't find the file", LastMessage());

            m_c.FileSelected(m_file);
            Assert.Equal(Screen.Login, m_c.CurrentScreen);

            // Cancel before the check closes the tool.
            m_c.NotifyUserAction(UserAction.Cancel);
            Assert.Equal(Screen.Shutdown, m_c.CurrentScreen);
        }

        // Jobs 3 and 5: a sound file is backed up and diagnosed, then this computer is checked as its host.
        [Fact]
        public void SoundFileIsBackedUpThenItsHostIsCheckedAndRepaired()
        {
            CheckFile("company data\n", false);
            NextAsWorkstation();

            Reach(Screen.NoProblem);
            // Exactly one backup is expected, and it holds the file's contents from before the
            // diagnosis.
            Assert.Equal("company data\n", File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "QBDBDiagnosticsBackup")))));
            Assert.Equal(1, m_tracked);
            Assert.True(m_c.NetworkCheckStatus.HostingMode);
            Assert.True(m_c.NetworkCheckStatus.FixAttempted);

            // Ctrl+Shift+S on a workstation: its unshared folder is not offered for sharing, and the result is shown again.
            m_c.NotifyUserAction(UserAction.CheckIfFolderShared);
            // The count rises to 2 because the result is shown again through TrackDataEvent, which
            // updates the tracking data each time.
            Assert.Equal(2, m_tracked);
        }

        // Jobs 3, 4 and 9, file check only: the repair runs with the options chosen, then Open New File.
        [Fact]
        public void DamagedFileIsRepairedWithTheChosenOptionsAndOpened()
        {
            // Both options are set before the file is chosen, so the repair that follows uses
            // them.
            m_c.NotifyUserAction(UserAction.ForceFix6130, true);
            m_c.NotifyUserAction(UserAction.ForceFixDataSync, true);
            // Only log text written after this length is searched, so lines from earlier runs
            // can't match.
            long logged = new FileInfo(Logger.LogFile).Length;
            CheckFile("company data\nFILEDIAG-DAMAGED\nmore data\n", true);

            Reach(Screen.ProblemFixed);
            // The repair drops the FILEDIAG-DAMAGED line and keeps the lines on either side of it.
            Assert.Equal("company data\nmore data\n", File.ReadAllText(m_file));
            Assert.Contains("(login repair 0, forced 6130 fix 1, column reorder 1)", File.ReadAllText(Logger.LogFile).Substring((int)logged));

            m_c.NotifyUserAction(UserAction.AcceptFixed);
            Assert.True(m_closed);
            Assert.Equal(m_file, OpenedAndClose());
        }

        [Theory]
        [InlineData(false, Screen.FixFailed)]
        [InlineData(true, Screen.FixFailedWithADR)]
        public void UnrepairableFileFailsAndItsADRCopyIsRestored(bool adrCopy, Screen result)
        {
            DateTime time = new DateTime(2024, 3, 5, 14, 7, 0);
            if (adrCopy)
            {
                string adr = Path.Combine(Directory.CreateDirectory(Path.Combine(m_dir, "QuickBooksAutoDataRecovery")).FullName, "My Co.QBW.adr");
                File.WriteAllText(adr, "recovered");
                // Setting the copy's write time gives a known value to compare with the date
                // message.
                File.SetLastWriteTime(adr, time);
            }
            // Empty contents make the repair fail both with and without a copy; only the copy
            // changes which failure screen appears.
            CheckFile("", true);

            Reach(result);
            if (adrCopy)
            {
                // The date follows the switch of screen.
                Until(() => LastMessage() == time.ToString("MM/dd/yyyy h:mm tt"));
                // Both sides use the same format under the same culture, so the comparison holds
                // in any locale.
                Assert.Equal(time.ToString("MM/dd/yyyy h:mm tt"), LastMessage());
                // UseADR opens the company file, which by then holds the copy's "recovered" text.
                m_c.NotifyUserAction(UserAction.UseADR);
                Assert.Equal(m_file, OpenedAndClose());
                Assert.Equal("recovered", File.ReadAllText(m_file));
            }
        }

        // Job 6: "this computer, network connectivity only" checks the host without logging in to the file.
        [Fact]
        public void NetworkOnlyCheckShowsTheNetworkResult()
        {
            // These settings limit the job to the network check and make the tracking handler show
            // the network-only result.
            m_c.m_bOptionFileAndNetwork = false;
            m_c.m_bNDTResultOnly = true;
            m_c.NotifyUserAction(UserAction.LocalHostNDT, true);
            m_c.FileSelected(m_file);
            NextAsWorkstation();

            Reach(Screen.NDTOnlyResult);
            Assert.Equal(1, m_tracked);
            Assert.True(m_c.NetworkCheckStatus.HostingMode);
            // No backup folder exists, which shows the file itself was never checked.
            Assert.False(Directory.Exists(Path.Combine(m_dir, "QBDBDiagnosticsBackup")));
        }

        // Job 7: the remote host option on the Advanced screen, then Check Connectivity with a host name.
        [Fact]
        public void RemoteHostIsCheckedByName()
        {
            Show(Screen.Advanced);
            m_c.NotifyUserAction(UserAction.RemoteHostNDT, true);
            // With the remote option on, Cancel on Advanced leads to the host screen instead of
            // Shutdown.
            m_c.NotifyUserAction(UserAction.Cancel);
            Assert.Equal(Screen.HostingServer, m_c.CurrentScreen);

            m_c.HostSelected("localhost");
            // The check runs in the background, and the tracking event marks its end.
            Until(() => m_tracked > 0);
            Assert.Equal(1, m_tracked);
            Assert.True(m_c.NetworkCheckStatus.RemoteHostingServer);
            Assert.Contains("Checking connectivity set up of computer hosting", string.Join("\n", m_messages));
        }

        // Job 10, reached through the upload code (the licence check refuses it here).
        [Fact]
        public void UploadWithContactDetailsEndsWithACaseId()
        {
            // Seeded random bytes (64 KiB) are the same on every run, so the upload can be
            // compared byte for byte.
            byte[] data = new byte[64 * 1024];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(m_file, data);
            m_c.FileSelected(m_file);
            m_c.NotifyUserAction(UserAction.UploadFile);
            Assert.Equal(Screen.CustomerInformation, m_c.CurrentScreen);

            m_c.NotifyUserAction(UserAction.UploadCustInfo, new CustomerData { FirstName = "Ann", LastName = "Lee", PhoneNumber = "5550100000", EmailID = "ann@mail.example", CaseID = "" });
            Until(() => m_c.CurrentScreen == Screen.UploadCompleted && LastMessage().Contains("Case ID"));

            string message = LastMessage();
            Assert.Equal(Screen.UploadCompleted, m_c.CurrentScreen);
            Assert.Contains(" We've sent an email to ann@mail.example", message);
            // Takes the text after "Case ID: " up to the first full stop, so "Case ID:
            // CASE-000001." gives CASE-000001, which is the name the stub gives the record file.
            string caseId = message.Substring(message.IndexOf("Case ID: ") + 9).Split('.')[0];
            Assert.Contains("Email=ann@mail.example\n", File.ReadAllText(Path.Combine(m_dir, "server", "records", caseId + ".txt")));
            Assert.Equal(data, File.ReadAllBytes(Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "server", "uploads")))));
        }

        // Job 12: Close records the checked file as the last one, for the next start.
        [Fact]
        public void CloseSavesTheCheckedFile()
        {
            // Close writes this file, so its text is saved first and written back in finally.
            string ini = Path.Combine(Application.StartupPath, "QBDBDiagnostics.ini");
            string saved = File.ReadAllText(ini);
            try
            {
                m_c.FileSelected(m_file);
                m_c.NotifyUserAction(UserAction.Close);
                // With no message loop running, Application.Exit leaves a quit message that would end the next loop on this thread.
                Application.DoEvents();
                Assert.Equal(m_file, Util.GetLastCF(ini));
            }
            finally
            {
                File.WriteAllText(ini, saved);
            }
        }
    }
}
