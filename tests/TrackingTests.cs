/*
 * Points the tracking URL at a local SupportServer for each test; the server writes every call it
 * receives as a file under the test folder's calls directory. Dispose stops the server and
 * restores the variable. The tests check that tracked fields arrive in a single call, that a send
 * with no server is logged rather than thrown, that feedback sent from the form arrives, and that
 * registration is refused.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace DBRepairTool.Tests
{
    public class TrackingTests : TempFolder
    {
        private readonly string m_trackingUrl = Environment.GetEnvironmentVariable("CYNORIX_TRACKING_URL");
        private readonly Stubs.SupportServer m_server;

        public TrackingTests()
        {
            // A free port is found and released, and the server then binds it.
            int port = UploadTests.FreePort();
            m_server = new Stubs.SupportServer(port, m_dir);
            m_server.Start();
            Environment.SetEnvironmentVariable("CYNORIX_TRACKING_URL", "http://127.0.0.1:" + port + "/CYNORIXUploadDataToQuickbase.asmx");
        }

        public override void Dispose()
        {
            m_server.Stop();
            Environment.SetEnvironmentVariable("CYNORIX_TRACKING_URL", m_trackingUrl);
            base.Dispose();
        }

        [Fact]
        public void TrackedFieldsReachTheServerOnce()
        {
            CleanSheetTracker tracker = new CleanSheetTracker();
            tracker.FileName = "company.qbw";
            tracker.ProblemFound += 1;
            tracker.WindowsFirewall += " - Green";

            // The server record checked below holds the values that these assignments and += lines
            // produce.
            tracker.UpdateTrackingData();

            Assert.True(tracker.DataTracked);
            // Assert.Single fails if the data was sent more than once; each field arrives as
            // name=value on its own line.
            string call = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "calls"))));
            Assert.Contains("FileName=company.qbw\n", call);
            Assert.Contains("ProblemFound=1\n", call);
            Assert.Contains("WindowsFirewall= - Green\n", call);
        }

        [Fact]
        public void TrackingWithNoServerIsLoggedAndDoesNotThrow()
        {
            // Repointed at a released port, so the send cannot connect.
            Environment.SetEnvironmentVariable("CYNORIX_TRACKING_URL", "http://127.0.0.1:" + UploadTests.FreePort() + "/");
            // The log's length is taken first, so only text written during this test is searched;
            // the length is zero when no log exists yet.
            long logged = File.Exists(Logger.LogFile) ? new FileInfo(Logger.LogFile).Length : 0;
            CleanSheetTracker tracker = new CleanSheetTracker();
            tracker.FileName = "unsent.qbw";

            tracker.UpdateTrackingData();
            // DataUpload after a failed update must not throw either.
            tracker.DataUpload();

            Assert.False(tracker.DataTracked);
            Assert.Contains("FileName=unsent.qbw", File.ReadAllText(Logger.LogFile).Substring((int)logged));
        }

        [Fact]
        public void FeedbackIsSentToTheTrackingService()
        {
            using (Feedback form = new Feedback())
            {
                form.Show();
                form.Controls["FeedbackText"].Text = "Works well.";
                ((Button)form.Controls["SendButton"]).PerformClick();
            }
            string calls = Path.Combine(m_dir, "calls");
            // The call can reach the server after the form is disposed, so the calls folder is
            // polled up to 50 times at 100 ms.
            for (int i = 0; i < 50 && Directory.GetFiles(calls).Length == 0; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains("Works well.", File.ReadAllText(Assert.Single(Directory.GetFiles(calls))));
        }

        [Fact]
        public void RegistrationIsRefused()
        {
            QBRegInfo.ValidationResult result = new QBRegInfo().ValidateRegistration();

            // The refusal comes as an invalid result carrying a non-empty message.
            Assert.False(result.IsValid);
            Assert.NotEmpty(result.Message);
        }
    }
}
