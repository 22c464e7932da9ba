/*
 * Opens the main form with tracking aimed at a port nobody listens on. It presses Ctrl+Shift+A
 * through the form's own key handler and reads the controller's current screen by reflection
 * before and after the key. Dispose puts back the tracking variable saved at construction.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DBRepairTool.Tests
{
    public class HotKeysTests : IDisposable
    {
        private readonly string m_trackingUrl = Environment.GetEnvironmentVariable("CYNORIX_TRACKING_URL");

        // The main form with its key handling open to the test.
        private class KeyScreen : CYNORIXScreen
        {
            public void Press(Keys keys)
            {
                Message msg = new Message();
                ProcessCmdKey(ref msg, keys);
            }

            public Screen Current
            {
                // Reads the private m_controller field of CYNORIXScreen; if that field is renamed,
                // GetField returns null and this getter throws.
                get { return ((Controller)typeof(CYNORIXScreen).GetField("m_controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).CurrentScreen; }
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CYNORIX_TRACKING_URL", m_trackingUrl);
        }

        [Fact]
        public void AdvancedSettingsKeyOpensAdvancedScreen()
        {
            // A port that is found free and then released, so tracking sent while the form opens
            // reaches no server.
            Environment.SetEnvironmentVariable("CYNORIX_TRACKING_URL", "http://127.0.0.1:" + UploadTests.FreePort() + "/");
            using (KeyScreen screen = new KeyScreen())
            {
                Assert.Equal(Screen.FileSelect, screen.Current);
                screen.Press(Keys.Control | Keys.Shift | Keys.A);
                Assert.Equal(Screen.Advanced, screen.Current);
            }
        }
    }
}
