namespace splashScreenCS
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The window shown while the main form is being built.
    /// </summary>
    public class splashScreen : Form
    {
        public splashScreen()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            label.Text = "Intuit QuickBooks File Doctor\n\nLoading...";
            this.Controls.Add(label);
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(360, 140);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Under Mono (X11) the window is drawn only once the message loop has seen it mapped, and
        /// no loop runs while the main form is being built: the pending messages are handled first.
        /// </summary>
        public override void Refresh()
        {
            Application.DoEvents();
            base.Refresh();
        }
    }
}
