/*
 * Builds a fixed-size prompt in code: a caller-supplied message in a wrapping label, with Yes and
 * No buttons below it. The buttons carry DialogResult values, so clicking either one closes the
 * form when it is shown modally. AcceptButton and CancelButton make Enter act as Yes and Escape
 * act as No.
 */
namespace DBRepairTool
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks whether to open the network sharing settings. Yes closes it with DialogResult.OK,
    /// No with DialogResult.Cancel.
    /// </summary>
    public class AdvNetworkSettingsMsg : Form
    {
        public AdvNetworkSettingsMsg(string message)
        {
            Label label = new Label();
            label.Location = new Point(12, 12);
            // The label is 190 px tall in a 245 px client area, so long text wraps inside it and
            // stays above the buttons at y 210.
            label.Size = new Size(456, 190);
            label.Font = new Font("Tahoma", 9F);
            label.Text = message;

            Button yes = new Button();
            yes.Text = "Yes";
            yes.Location = new Point(287, 210);
            yes.DialogResult = DialogResult.OK;

            Button no = new Button();
            no.Text = "No";
            no.Location = new Point(380, 210);
            no.DialogResult = DialogResult.Cancel;

            this.Controls.Add(label);
            this.Controls.Add(yes);
            this.Controls.Add(no);
            this.AcceptButton = yes;
            this.CancelButton = no;
            this.ClientSize = new Size(480, 245);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Intuit QuickBooks File Doctor";
        }
    }
}
