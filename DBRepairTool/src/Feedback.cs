/*
 * A fixed-size dialog where the user types feedback about the tool. Send trims the text and, when
 * anything is left, passes it on with the tag "Feedback" and the running assembly's version. Send
 * and Cancel both close the form, and Escape acts as Cancel through CancelButton.
 */
namespace DBRepairTool
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using Utilities.CYNORIXUploadDataToQuickBase;

    /// <summary>
    /// Lets the user write feedback about the tool; Send passes it to the tracking service and closes
    /// the form.
    /// </summary>
    public class Feedback : Form
    {
        private System.ComponentModel.IContainer components = null;

        public Feedback()
        {
            this.InitializeComponent();
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            // Text of only spaces or line breaks trims to length 0, so nothing is sent, but the
            // form still closes.
            if (this.FeedbackText.Text.Trim().Length > 0)
            {
                new CYNORIXUploadDataToQuickbase().LogToolLaunchAndFeedbackToQuickbaseAsync("Feedback", Assembly.GetExecutingAssembly().GetName().Version.ToString(), this.FeedbackText.Text.Trim());
            }
            this.Close();
        }

        private void CancelFeedbackButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FeedbackLabel = new System.Windows.Forms.Label();
            this.FeedbackText = new System.Windows.Forms.TextBox();
            this.SendButton = new System.Windows.Forms.Button();
            this.CancelFeedbackButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // FeedbackLabel
            // 
            this.FeedbackLabel.AutoSize = true;
            this.FeedbackLabel.Location = new System.Drawing.Point(12, 12);
            this.FeedbackLabel.Name = "FeedbackLabel";
            this.FeedbackLabel.Size = new System.Drawing.Size(260, 13);
            this.FeedbackLabel.TabIndex = 0;
            this.FeedbackLabel.Text = "Tell us what you think of this tool:";
            // 
            // FeedbackText
            // 
            this.FeedbackText.Location = new System.Drawing.Point(12, 32);
            this.FeedbackText.Multiline = true;
            this.FeedbackText.Name = "FeedbackText";
            this.FeedbackText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.FeedbackText.Size = new System.Drawing.Size(360, 150);
            this.FeedbackText.TabIndex = 1;
            // 
            // SendButton
            // 
            this.SendButton.Location = new System.Drawing.Point(166, 192);
            this.SendButton.Name = "SendButton";
            this.SendButton.Size = new System.Drawing.Size(100, 27);
            this.SendButton.TabIndex = 2;
            this.SendButton.Text = "Send";
            this.SendButton.UseVisualStyleBackColor = true;
            this.SendButton.Click += new System.EventHandler(this.SendButton_Click);
            // 
            // CancelFeedbackButton
            // 
            this.CancelFeedbackButton.Location = new System.Drawing.Point(272, 192);
            this.CancelFeedbackButton.Name = "CancelFeedbackButton";
            this.CancelFeedbackButton.Size = new System.Drawing.Size(100, 27);
            this.CancelFeedbackButton.TabIndex = 3;
            this.CancelFeedbackButton.Text = "Cancel";
            this.CancelFeedbackButton.UseVisualStyleBackColor = true;
            this.CancelFeedbackButton.Click += new System.EventHandler(this.CancelFeedbackButton_Click);
            // 
            // Feedback
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelFeedbackButton;
            this.ClientSize = new System.Drawing.Size(384, 231);
            this.Controls.Add(this.FeedbackLabel);
            this.Controls.Add(this.FeedbackText);
            this.Controls.Add(this.SendButton);
            this.Controls.Add(this.CancelFeedbackButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Feedback";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send Feedback";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label FeedbackLabel;
        private System.Windows.Forms.TextBox FeedbackText;
        private System.Windows.Forms.Button SendButton;
        private System.Windows.Forms.Button CancelFeedbackButton;
    }
}
