/*
 * Drives a wizard-style window for diagnosing a company file, where each step is a set of panels
 * and buttons on one form that are shown or hidden. A Controller decides the flow and raises
 * events. SetScreen marshals each requested screen onto the UI thread, and ActualSetScreen swaps
 * visibility from per-screen control lists before DoScreenSpecificChanges sets texts and colours.
 * Result screens may add a panel of network findings built at run time, which enlarges the window
 * until a later screen removes it. CancelBtn's caption, set per screen, decides what clicking it
 * sends.
 */
namespace DBRepairTool
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;
    using NetworkRepairCore;
    using Microsoft.Win32;
    using splashScreenCS;
    using DBRepairTool.Properties;
    using Utilities;
    using DBRepairCore;
    using TorvaNix;


    public class CYNORIXScreen : Form
    {
        /// <summary>
        /// Used as the window caption and as the title of every message box this form shows.
        /// </summary>
        private const string TOOL_NAME = "Intuit QuickBooks File Doctor";

        /// <summary>
        /// Headings for TopLabel. SetResultLabel colours only TOP_TEXT_SUCCESS green, and
        /// ResizeAndSetNetworkResultWidgest compares TopLabel.Text with it to decide whether to
        /// leave out the backup note.
        /// </summary>
        private const string TOP_TEXT_RESULT = "Diagnosis";
        private const string TOP_TEXT_SUCCESS = "Repair Complete!";
        private const string TOP_TEXT_UPLOAD = "Send us your file. We'll review it for you.";
        private const string TOP_TEXT_ADVANCED = "Advanced Settings";

        /// <summary>
        /// CancelBtn_Click compares the button's caption with NEXT_TEXT and CLOSE_TEXT as exact
        /// strings. Editing any of these captions therefore also changes which action the button
        /// sends.
        /// </summary>
        private const string CLOSE_TEXT = "Close";
        private const string CANCEL_TEXT = "Cancel";
        private const string BACK_TEXT = "Back";
        private const string NEXT_TEXT = "Next";

        /// <summary>
        /// Written into the shared DiagnosisResult label by the NoProblem and FixFailed cases of
        /// DoScreenSpecificChanges. The rebuild-error screens overwrite the same label with text
        /// from the controller.
        /// </summary>
        private const string DIAGNOSIS_RESULT_NO_PROBLEM = "We're sorry. We couldn't find anything wrong with your company file. However, if you're still having trouble, here's what we recommend:";
        private const string DIAGNOSIS_RESULT_FAIL = "We're sorry. Your company file can't be repaired.";

        /// <summary>
        /// CHOOSE_FILE is shown by DiagnoseButton_Click when the file box is empty. RESUME_UPLOAD
        /// is the first status text after ResumeButton is clicked.
        /// </summary>
        private const string CHOOSE_FILE = "Please choose a QuickBooks company file to diagnose.";
        private const string RESUME_UPLOAD = "Resuming file upload...";

        private const int BUTTON_SPACING = 116;

        /// <summary>
        /// Static, so every CYNORIXScreen instance shares the placeholder state of the name boxes. True
        /// when the box holds something other than the "First" or "Last" placeholder.
        /// </summary>
        private static bool FirstNameEntered = false;
        private static bool LastNameEntered = false;

        private const string SUCCESS = "SUCCESS";
        private const string FAILURE = "FAILED";

        private const string YELLOW = "Potential Problem";

        private const string NOT_CHECKED = "Not Checked";

        private const string NONE = "Not Installed";

        private const string INSTALLED = "Installed";

        private const string ON = "ON";
        private const string OFF = "OFF";

        private const string NW_ISSUE_FIX_ATTEMPTED = "We've made some changes to your set up. ";

        private const string NW_SUCCESS_BRIEF = "Everything is set up correctly for hosting your QuickBooks company file on this computer.";
        private const string NW_FAILURE_BRIEF = "In case you plan to host your company file on this computer, for access from other computers, you may need to do additional changes.";

        private const string NW_SUCCESS = "Your company file should be accessible from QuickBooks on other computers on the network.";
        private const string NW_FAILURE = "Your company file may not be accessible from QuickBooks on other computers on the network.";

        private const string NW_TURN_ON_HOSTING = " Please turn Hosting Mode ON in QuickBooks if you plan to host your company file.";

        private const string NW_SUCCESS_HOST = "You should be able to access company files on the host machine.";
        private const string NW_FAILURE_HOST = "You will not be able to access company files on the host machine.";
        private const string NW_NOTSURE_HOST = "You may not be able to access company files on the host machine.";

        private const string FIREWALL_TOOLTIP1 = "The following third party firewall application(s) found: ";
        private const string FIREWALL_TOOLTIP2 = ". Please ensure QuickBooks comunication is not being blocked by the firewall application(s).";

        private const string NW_FILE_STATUS_TOOLTIP = "In case your company file is in a shared location on the network, you may still be able to acess the file.";
        private const string QB_TOOL_TITLE = "Intuit QuickBooks File Doctor"; 

        /// <summary>
        /// Opened by the "See how to fix these problems" link that ResizeAndSetNetworkResultWidgest
        /// adds to the network result panel.
        /// </summary>
        private const string NW_HELP_URL = "http://support.example/support/articles/HOW18097";
        #region private fields


        #region UI controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel FileSelectPanel;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.ComboBox CompanyFileComboBox;
        private System.Windows.Forms.Panel LoginPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox PasswordText;
        private System.Windows.Forms.TextBox UserNameText;
        private System.Windows.Forms.Label userName;
        private System.Windows.Forms.Panel DiagnoseRepairPanel;
        private System.Windows.Forms.Label DiagnoseRepairMessage;
        private System.Windows.Forms.ProgressBar DiagnoseProgressBar;
        private System.Windows.Forms.Panel FileFixedPanel;
        private System.Windows.Forms.Button LoginButton;
        private System.Windows.Forms.Label TopLabel;
        private System.Windows.Forms.Panel CustomerInfoPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RichTextBox CaseID;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox PhoneNumber;
        private System.Windows.Forms.RichTextBox EmailID;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel UploadPanel;
        private System.Windows.Forms.ProgressBar UploadProgressBar;
        private System.Windows.Forms.Label UploadProgress;
        private System.Windows.Forms.Label FileSelectError;
        private System.Windows.Forms.Label LoginError;
        private System.Windows.Forms.OpenFileDialog OpenCompanyFileDialog;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label DiagnosisResultLabel;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel NoSuccessPanel;
        private System.Windows.Forms.RichTextBox LastName;
        private System.Windows.Forms.Panel FixFailedInnerPanel;
        private System.Windows.Forms.Panel FixFailedADRUploadInnerPanel;
        private System.Windows.Forms.Panel FixFailedUploadInnerPanel;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label DiagnosisResult;
        private System.Windows.Forms.Label BackupMessage;
        private System.Windows.Forms.Label BackupMessagesuffix;
        private System.Windows.Forms.Label BackupMessagesuffix1;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.LinkLabel NoOptionsSupportLink;
        private System.Windows.Forms.Panel AdvancedPanel;
        private System.Windows.Forms.Panel FixFailedADRInnerPanel;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.LinkLabel NoSuccessSupportLink;
        private System.Windows.Forms.LinkLabel NoSuccessSupportLink1;
        private System.Windows.Forms.LinkLabel NoSuccessUploadLink;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label ADRTimeStampLabel;
        private System.Windows.Forms.Label ADRTimeDurationLabel;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label ADRTimeStamp2Label;
        private System.Windows.Forms.Label ADRTimeDuration2Label;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.RichTextBox UploadMessage;
        private System.Windows.Forms.Panel RemoteHostPanel;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox HostNameTextBox;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Button CheckConnectivityButton;
        private System.Windows.Forms.RadioButton RemoteHostNDTButton;
        private System.Windows.Forms.LinkLabel NWSettingsHelpLink;
        private System.Windows.Forms.Label RemoteHostNameErr;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Panel MissingNameFixFailInnerPanel;
        private System.Windows.Forms.Label MissingListFailTopText;
        private System.Windows.Forms.LinkLabel DataSyncDisableInfoLink;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Panel NDTResultsUserQueryPanel;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Panel ShareFoldersQueryPanel;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.RadioButton ShareFoldersRadioBtnNo;
        private System.Windows.Forms.RadioButton ShareFoldersRadioBtnYes;
        private System.Windows.Forms.RadioButton NDTQueryRadioBtnNo;
        private System.Windows.Forms.RadioButton NDTQueryRadioBtnYes;
        private System.Windows.Forms.Button BackBtn;
        private System.Windows.Forms.Button ResumeButton;
        private System.Windows.Forms.Button DiagnoseButton;
        private System.Windows.Forms.Button UploadButton;
        private System.Windows.Forms.Button UseADRButton;
        private System.Windows.Forms.Button AcceptBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Panel BottomPanel;
        private System.Windows.Forms.Label ChooseNWOptionError;
        private System.Windows.Forms.Button NetworkBrowseButton;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label CustInfoMessage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RichTextBox FirstName;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label FileUploadSuccessUserMsg;
        private System.Windows.Forms.ToolStripButton AdvancedStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ReadMeFileBtn;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton FileDiagnosisButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton LocalHostNDTButton;
        private System.Windows.Forms.RadioButton FullNDTRadioButton;
        private System.Windows.Forms.CheckBox FixDataSyncCheckBox;
        private System.Windows.Forms.CheckBox Fix6130CheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;

        /// <summary>
        /// Visible controls per screen, filled by InitScreenControlMap and read on every screen
        /// switch.
        /// </summary>
        private Dictionary<Screen, List<Control>> m_screenControlMap;
        /// <summary>
        /// Created in SetInitialValues. Nearly every handler notifies it. Its CurrentScreen and
        /// PreviousScreen are the state that ActualSetScreen, CancelBtn_Click, UploadButton_Click
        /// and BackBtn_Click branch on.
        /// </summary>
        private Controller m_controller;

        /// <summary>
        /// Built once in SetInitialValues and passed to BeginInvoke when a controller event arrives
        /// off the UI thread. BeginInvoke hands the object array over as arguments, so each array
        /// must match the parameters of the method its delegate wraps.
        /// </summary>
        private UploadStatusDelegate m_uploadStatusDelegate;
        private SetScreenDelegate m_setScreenDelegate;
        private DoShowDiagnosisDelegate m_doShowDiagnosisDelegate;
        /// <summary>
        /// Consulted by ProcessCmdKey on every key press to decide whether the key is a chord for
        /// the current screen.
        /// </summary>
        private CYNORIXHotKeys m_hotKeys;
        /// <summary>
        /// Result lines for the network panel, filled by ParseNetworkResultForDisplay and counted
        /// by AddNetworkResultWidgets.
        /// </summary>
        List<string> m_NetworkResultDispParams;
        /// <summary>
        /// Height the window was enlarged by for the network result panel. Only a positive value
        /// means growth was applied; RemoveNWResultsIfNeeded reverses it and resets it to 0.
        /// </summary>
        private int m_resizeHeight;
        #endregion

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Standard form disposal. The designer container is disposed only when it exists and when
        /// the call comes from Dispose() rather than from the finalizer; base.Dispose then releases
        /// the window and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of a 567 x 315 client area. The screen panels fill the top 250 px, and
        /// BottomPanel holds the bottom buttons from y 250. That 250 is the figure the network
        /// result layout measures its overlap against. Almost every panel and bottom button starts
        /// hidden, CancelBtn excepted, so the first screen switch decides what appears. toolStrip1
        /// starts both hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CYNORIXScreen));
            this.FileSelectPanel = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.FullNDTRadioButton = new System.Windows.Forms.RadioButton();
            this.LocalHostNDTButton = new System.Windows.Forms.RadioButton();
            this.Fix6130CheckBox = new System.Windows.Forms.CheckBox();
            this.FixDataSyncCheckBox = new System.Windows.Forms.CheckBox();
            this.FileSelectError = new System.Windows.Forms.Label();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.CompanyFileComboBox = new System.Windows.Forms.ComboBox();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.FileFixedPanel = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.DiagnosisResultLabel = new System.Windows.Forms.Label();
            this.LoginPanel = new System.Windows.Forms.Panel();
            this.label51 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.LoginError = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.PasswordText = new System.Windows.Forms.TextBox();
            this.UserNameText = new System.Windows.Forms.TextBox();
            this.userName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.CustomerInfoPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.LastName = new System.Windows.Forms.RichTextBox();
            this.CustInfoMessage = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.CaseID = new System.Windows.Forms.RichTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.FirstName = new System.Windows.Forms.RichTextBox();
            this.PhoneNumber = new System.Windows.Forms.TextBox();
            this.EmailID = new System.Windows.Forms.RichTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.DiagnoseRepairPanel = new System.Windows.Forms.Panel();
            this.DiagnoseProgressBar = new System.Windows.Forms.ProgressBar();
            this.DiagnoseRepairMessage = new System.Windows.Forms.Label();
            this.LoginButton = new System.Windows.Forms.Button();
            this.TopLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.UploadPanel = new System.Windows.Forms.Panel();
            this.FileUploadSuccessUserMsg = new System.Windows.Forms.Label();
            this.UploadMessage = new System.Windows.Forms.RichTextBox();
            this.UploadProgress = new System.Windows.Forms.Label();
            this.UploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.OpenCompanyFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.NoSuccessPanel = new System.Windows.Forms.Panel();
            this.FixFailedADRUploadInnerPanel = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.ADRTimeDurationLabel = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.ADRTimeStampLabel = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.FixFailedUploadInnerPanel = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.FixFailedInnerPanel = new System.Windows.Forms.Panel();
            this.DiagnosisResult = new System.Windows.Forms.Label();
            this.BackupMessage = new System.Windows.Forms.Label();
            this.BackupMessagesuffix = new System.Windows.Forms.Label();
            this.BackupMessagesuffix1 = new System.Windows.Forms.Label();
            this.FixFailedADRInnerPanel = new System.Windows.Forms.Panel();
            this.label41 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.ADRTimeDuration2Label = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.ADRTimeStamp2Label = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.MissingNameFixFailInnerPanel = new System.Windows.Forms.Panel();
            this.label55 = new System.Windows.Forms.Label();
            this.DataSyncDisableInfoLink = new System.Windows.Forms.LinkLabel();
            this.MissingListFailTopText = new System.Windows.Forms.Label();
            this.UseADRButton = new System.Windows.Forms.Button();
            this.label49 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.NoSuccessUploadLink = new System.Windows.Forms.LinkLabel();
            this.NoSuccessSupportLink1 = new System.Windows.Forms.LinkLabel();
            this.label33 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.NoSuccessSupportLink = new System.Windows.Forms.LinkLabel();
            this.NoOptionsSupportLink = new System.Windows.Forms.LinkLabel();
            this.AdvancedPanel = new System.Windows.Forms.Panel();
            this.FileDiagnosisButton = new System.Windows.Forms.RadioButton();
            this.RemoteHostNDTButton = new System.Windows.Forms.RadioButton();
            this.RemoteHostPanel = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.NetworkBrowseButton = new System.Windows.Forms.Button();
            this.RemoteHostNameErr = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.HostNameTextBox = new System.Windows.Forms.TextBox();
            this.CheckConnectivityButton = new System.Windows.Forms.Button();
            this.NWSettingsHelpLink = new System.Windows.Forms.LinkLabel();
            this.NDTResultsUserQueryPanel = new System.Windows.Forms.Panel();
            this.ChooseNWOptionError = new System.Windows.Forms.Label();
            this.NDTQueryRadioBtnNo = new System.Windows.Forms.RadioButton();
            this.NDTQueryRadioBtnYes = new System.Windows.Forms.RadioButton();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.ShareFoldersQueryPanel = new System.Windows.Forms.Panel();
            this.ShareFoldersRadioBtnNo = new System.Windows.Forms.RadioButton();
            this.ShareFoldersRadioBtnYes = new System.Windows.Forms.RadioButton();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.BackBtn = new System.Windows.Forms.Button();
            this.ResumeButton = new System.Windows.Forms.Button();
            this.DiagnoseButton = new System.Windows.Forms.Button();
            this.UploadButton = new System.Windows.Forms.Button();
            this.AcceptBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.BottomPanel = new System.Windows.Forms.Panel();
            this.AdvancedStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ReadMeFileBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.FileSelectPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.FileFixedPanel.SuspendLayout();
            this.LoginPanel.SuspendLayout();
            this.CustomerInfoPanel.SuspendLayout();
            this.DiagnoseRepairPanel.SuspendLayout();
            this.UploadPanel.SuspendLayout();
            this.NoSuccessPanel.SuspendLayout();
            this.FixFailedADRUploadInnerPanel.SuspendLayout();
            this.FixFailedUploadInnerPanel.SuspendLayout();
            this.FixFailedInnerPanel.SuspendLayout();
            this.FixFailedADRInnerPanel.SuspendLayout();
            this.MissingNameFixFailInnerPanel.SuspendLayout();
            this.AdvancedPanel.SuspendLayout();
            this.RemoteHostPanel.SuspendLayout();
            this.NDTResultsUserQueryPanel.SuspendLayout();
            this.ShareFoldersQueryPanel.SuspendLayout();
            this.BottomPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FileSelectPanel
            // 
            this.FileSelectPanel.Controls.Add(this.label17);
            this.FileSelectPanel.Controls.Add(this.label16);
            this.FileSelectPanel.Controls.Add(this.label15);
            this.FileSelectPanel.Controls.Add(this.label6);
            this.FileSelectPanel.Controls.Add(this.label1);
            this.FileSelectPanel.Controls.Add(this.flowLayoutPanel1);
            this.FileSelectPanel.Controls.Add(this.FileSelectError);
            this.FileSelectPanel.Controls.Add(this.BrowseButton);
            this.FileSelectPanel.Controls.Add(this.CompanyFileComboBox);
            this.FileSelectPanel.Controls.Add(this.VersionLabel);
            this.FileSelectPanel.Location = new System.Drawing.Point(0, 1);
            this.FileSelectPanel.Margin = new System.Windows.Forms.Padding(0);
            this.FileSelectPanel.Name = "FileSelectPanel";
            this.FileSelectPanel.Size = new System.Drawing.Size(570, 262);
            this.FileSelectPanel.TabIndex = 0;
            this.FileSelectPanel.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Arial", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label17.Location = new System.Drawing.Point(19, 110);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(172, 13);
            this.label17.TabIndex = 235;
            this.label17.Text = "Extension should be .QBW or .QBA";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(19, 29);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(509, 18);
            this.label16.TabIndex = 234;
            this.label16.Text = "Please locate and upload your company file - We'll try to fix the problem";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(18, 12);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(323, 18);
            this.label15.TabIndex = 233;
            this.label15.Text = "We're sorry you can't open your company file";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(19, 150);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 15);
            this.label6.TabIndex = 232;
            this.label6.Text = "+ Advanced Settings";
            this.label6.Visible = false;
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(19, 150);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 15);
            this.label1.TabIndex = 231;
            this.label1.Text = "- Hide Advanced Settings";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AllowDrop = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.FullNDTRadioButton);
            this.flowLayoutPanel1.Controls.Add(this.LocalHostNDTButton);
            this.flowLayoutPanel1.Controls.Add(this.Fix6130CheckBox);
            this.flowLayoutPanel1.Controls.Add(this.FixDataSyncCheckBox);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 170);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(570, 92);
            this.flowLayoutPanel1.TabIndex = 230;
            // 
            // FullNDTRadioButton
            // 
            this.FullNDTRadioButton.AutoSize = true;
            this.FullNDTRadioButton.Checked = true;
            this.FullNDTRadioButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullNDTRadioButton.Location = new System.Drawing.Point(3, 3);
            this.FullNDTRadioButton.Name = "FullNDTRadioButton";
            this.FullNDTRadioButton.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.FullNDTRadioButton.Size = new System.Drawing.Size(489, 17);
            this.FullNDTRadioButton.TabIndex = 233;
            this.FullNDTRadioButton.TabStop = true;
            this.FullNDTRadioButton.Text = "QuickBooks is hosted on this computer. [ Both file damage and network connectivity ]  ";
            this.FullNDTRadioButton.UseVisualStyleBackColor = true;
            this.FullNDTRadioButton.CheckedChanged += new System.EventHandler(this.FullNDTCheckedChanged);
            // 
            // LocalHostNDTButton
            // 
            this.LocalHostNDTButton.AutoSize = true;
            this.LocalHostNDTButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LocalHostNDTButton.Location = new System.Drawing.Point(3, 26);
            this.LocalHostNDTButton.Name = "LocalHostNDTButton";
            this.LocalHostNDTButton.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.LocalHostNDTButton.Size = new System.Drawing.Size(406, 17);
            this.LocalHostNDTButton.TabIndex = 234;
            this.LocalHostNDTButton.Text = "QuickBooks is hosted on this computer. [ Network connectivity only ] ";
            this.LocalHostNDTButton.UseVisualStyleBackColor = true;
            this.LocalHostNDTButton.CheckedChanged += new System.EventHandler(this.LocalHostNDTCheckedChanged);
            // 
            // Fix6130CheckBox
            // 
            this.Fix6130CheckBox.AutoSize = true;
            this.Fix6130CheckBox.Location = new System.Drawing.Point(3, 49);
            this.Fix6130CheckBox.Name = "Fix6130CheckBox";
            this.Fix6130CheckBox.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.Fix6130CheckBox.Size = new System.Drawing.Size(167, 17);
            this.Fix6130CheckBox.TabIndex = 230;
            this.Fix6130CheckBox.Text = "Force fix 6130 error";
            this.Fix6130CheckBox.UseVisualStyleBackColor = true;
            this.Fix6130CheckBox.CheckedChanged += new System.EventHandler(this.Fix6130ErrorChecked);
            // 
            // FixDataSyncCheckBox
            // 
            this.FixDataSyncCheckBox.AutoSize = true;
            this.FixDataSyncCheckBox.Location = new System.Drawing.Point(3, 72);
            this.FixDataSyncCheckBox.Name = "FixDataSyncCheckBox";
            this.FixDataSyncCheckBox.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.FixDataSyncCheckBox.Size = new System.Drawing.Size(190, 17);
            this.FixDataSyncCheckBox.TabIndex = 231;
            this.FixDataSyncCheckBox.Text = "Force fix DataSync error";
            this.FixDataSyncCheckBox.UseVisualStyleBackColor = true;
            this.FixDataSyncCheckBox.CheckedChanged += new System.EventHandler(this.FixDataSyncErrorChecked);
            // 
            // FileSelectError
            // 
            this.FileSelectError.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileSelectError.ForeColor = System.Drawing.Color.Red;
            this.FileSelectError.Location = new System.Drawing.Point(18, 123);
            this.FileSelectError.Name = "FileSelectError";
            this.FileSelectError.Size = new System.Drawing.Size(524, 32);
            this.FileSelectError.TabIndex = 224;
            this.FileSelectError.Text = "There was an error opening the file you selected. Please choose another file.";
            this.FileSelectError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.FileSelectError.Visible = false;
            // 
            // BrowseButton
            // 
            this.BrowseButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BrowseButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Location = new System.Drawing.Point(453, 79);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(95, 27);
            this.BrowseButton.TabIndex = 211;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = false;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // CompanyFileComboBox
            // 
            this.CompanyFileComboBox.BackColor = System.Drawing.Color.White;
            this.CompanyFileComboBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompanyFileComboBox.Location = new System.Drawing.Point(22, 80);
            this.CompanyFileComboBox.Name = "CompanyFileComboBox";
            this.CompanyFileComboBox.Size = new System.Drawing.Size(420, 25);
            this.CompanyFileComboBox.TabIndex = 210;
            // 
            // VersionLabel
            // 
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Font = new System.Drawing.Font("Tahoma", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.VersionLabel.Location = new System.Drawing.Point(500, 4);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(0, 13);
            this.VersionLabel.TabIndex = 7;
            // 
            // FileFixedPanel
            // 
            this.FileFixedPanel.BackColor = System.Drawing.SystemColors.Window;
            this.FileFixedPanel.Controls.Add(this.label24);
            this.FileFixedPanel.Controls.Add(this.label23);
            this.FileFixedPanel.Controls.Add(this.DiagnosisResultLabel);
            this.FileFixedPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileFixedPanel.Location = new System.Drawing.Point(0, 30);
            this.FileFixedPanel.Name = "FileFixedPanel";
            this.FileFixedPanel.Size = new System.Drawing.Size(570, 115);
            this.FileFixedPanel.TabIndex = 221;
            this.FileFixedPanel.Visible = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(43, 33);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(96, 16);
            this.label24.TabIndex = 222;
            this.label24.Text = "Open New File";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(136, 34);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(206, 16);
            this.label23.TabIndex = 221;
            this.label23.Text = "to continue working in QuickBooks.";
            // 
            // DiagnosisResultLabel
            // 
            this.DiagnosisResultLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnosisResultLabel.Location = new System.Drawing.Point(13, 16);
            this.DiagnosisResultLabel.Name = "DiagnosisResultLabel";
            this.DiagnosisResultLabel.Size = new System.Drawing.Size(472, 37);
            this.DiagnosisResultLabel.TabIndex = 220;
            this.DiagnosisResultLabel.Text = "We have successfully fixed the problem and created a new company file for you. Click";
            // 
            // LoginPanel
            // 
            this.LoginPanel.Controls.Add(this.label51);
            this.LoginPanel.Controls.Add(this.label21);
            this.LoginPanel.Controls.Add(this.LoginError);
            this.LoginPanel.Controls.Add(this.label3);
            this.LoginPanel.Controls.Add(this.PasswordText);
            this.LoginPanel.Controls.Add(this.UserNameText);
            this.LoginPanel.Controls.Add(this.userName);
            this.LoginPanel.Controls.Add(this.label2);
            this.LoginPanel.Location = new System.Drawing.Point(0, 30);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(570, 220);
            this.LoginPanel.TabIndex = 216;
            this.LoginPanel.Visible = false;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label51.Location = new System.Drawing.Point(488, 11);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(29, 16);
            this.label51.TabIndex = 225;
            this.label51.Text = "OK.";
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label21.Location = new System.Drawing.Point(25, 38);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(517, 35);
            this.label21.TabIndex = 224;
            this.label21.Text = "Note: If your company file doesn't have a password, leave the user name and password as is and click OK.";
            // 
            // LoginError
            // 
            this.LoginError.AutoSize = true;
            this.LoginError.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LoginError.ForeColor = System.Drawing.Color.Red;
            this.LoginError.Location = new System.Drawing.Point(135, 180);
            this.LoginError.Name = "LoginError";
            this.LoginError.Size = new System.Drawing.Size(313, 16);
            this.LoginError.TabIndex = 222;
            this.LoginError.Text = "The user name or password you entered is incorrect.";
            this.LoginError.Visible = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(165, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 17);
            this.label3.TabIndex = 219;
            this.label3.Text = "Password";
            // 
            // PasswordText
            // 
            this.PasswordText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PasswordText.Location = new System.Drawing.Point(244, 132);
            this.PasswordText.MaxLength = 20;
            this.PasswordText.Name = "PasswordText";
            this.PasswordText.PasswordChar = '*';
            this.PasswordText.Size = new System.Drawing.Size(160, 23);
            this.PasswordText.TabIndex = 217;
            // 
            // UserNameText
            // 
            this.UserNameText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UserNameText.Location = new System.Drawing.Point(244, 100);
            this.UserNameText.Name = "UserNameText";
            this.UserNameText.Size = new System.Drawing.Size(160, 22);
            this.UserNameText.TabIndex = 218;
            this.UserNameText.Text = "Admin";
            // 
            // userName
            // 
            this.userName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.userName.Location = new System.Drawing.Point(165, 103);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(73, 17);
            this.userName.TabIndex = 216;
            this.userName.Text = "User Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(26, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(466, 16);
            this.label2.TabIndex = 213;
            this.label2.Text = "For your protection, enter your QuickBooks user name and password. Then click";
            // 
            // CustomerInfoPanel
            // 
            this.CustomerInfoPanel.BackColor = System.Drawing.SystemColors.Window;
            this.CustomerInfoPanel.Controls.Add(this.label7);
            this.CustomerInfoPanel.Controls.Add(this.label20);
            this.CustomerInfoPanel.Controls.Add(this.LastName);
            this.CustomerInfoPanel.Controls.Add(this.CustInfoMessage);
            this.CustomerInfoPanel.Controls.Add(this.label13);
            this.CustomerInfoPanel.Controls.Add(this.CaseID);
            this.CustomerInfoPanel.Controls.Add(this.label8);
            this.CustomerInfoPanel.Controls.Add(this.FirstName);
            this.CustomerInfoPanel.Controls.Add(this.PhoneNumber);
            this.CustomerInfoPanel.Controls.Add(this.EmailID);
            this.CustomerInfoPanel.Controls.Add(this.label11);
            this.CustomerInfoPanel.Controls.Add(this.label12);
            this.CustomerInfoPanel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CustomerInfoPanel.Location = new System.Drawing.Point(0, 28);
            this.CustomerInfoPanel.Name = "CustomerInfoPanel";
            this.CustomerInfoPanel.Size = new System.Drawing.Size(570, 247);
            this.CustomerInfoPanel.TabIndex = 222;
            this.CustomerInfoPanel.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(86, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 227;
            this.label7.Text = "Name";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label20.Location = new System.Drawing.Point(83, 217);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(168, 11);
            this.label20.TabIndex = 226;
            this.label20.Text = "If you have a Case ID, please enter it.";
            // 
            // LastName
            // 
            this.LastName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LastName.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.LastName.Location = new System.Drawing.Point(265, 51);
            this.LastName.MaxLength = 255;
            this.LastName.Multiline = false;
            this.LastName.Name = "LastName";
            this.LastName.Size = new System.Drawing.Size(173, 20);
            this.LastName.TabIndex = 15;
            this.LastName.Text = "Last";
            this.LastName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LastName_KeyDown);
            this.LastName.Leave += new System.EventHandler(this.LastName_Leave);
            this.LastName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LastName_MouseDown);
            this.LastName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LastName_KeyUp);
            this.LastName.TextChanged += new System.EventHandler(this.LastName_TextChanged);
            this.LastName.MouseLeave += new System.EventHandler(this.LastName_MouseLeave);
            // 
            // CustInfoMessage
            // 
            this.CustInfoMessage.AutoSize = true;
            this.CustInfoMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CustInfoMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.CustInfoMessage.Location = new System.Drawing.Point(15, 229);
            this.CustInfoMessage.Name = "CustInfoMessage";
            this.CustInfoMessage.Size = new System.Drawing.Size(0, 13);
            this.CustInfoMessage.TabIndex = 217;
            this.CustInfoMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(25, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(455, 20);
            this.label13.TabIndex = 221;
            this.label13.Text = "Just provide your contact information and we'll follow up with what to do next.";
            // 
            // CaseID
            // 
            this.CaseID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CaseID.Location = new System.Drawing.Point(85, 194);
            this.CaseID.MaxLength = 255;
            this.CaseID.Multiline = false;
            this.CaseID.Name = "CaseID";
            this.CaseID.Size = new System.Drawing.Size(173, 20);
            this.CaseID.TabIndex = 20;
            this.CaseID.Text = "";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(86, 178);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Case ID (Optional)";
            // 
            // FirstName
            // 
            this.FirstName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.FirstName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FirstName.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.FirstName.Location = new System.Drawing.Point(85, 51);
            this.FirstName.MaxLength = 255;
            this.FirstName.Multiline = false;
            this.FirstName.Name = "FirstName";
            this.FirstName.Size = new System.Drawing.Size(173, 20);
            this.FirstName.TabIndex = 14;
            this.FirstName.Text = "First";
            this.FirstName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FirstName_KeyDown);
            this.FirstName.Leave += new System.EventHandler(this.FirstName_Leave);
            this.FirstName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FirstName_MouseDown);
            this.FirstName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FirstName_KeyUp);
            this.FirstName.TextChanged += new System.EventHandler(this.FirstName_TextChanged);
            this.FirstName.MouseLeave += new System.EventHandler(this.FirstName_MouseLeave);
            // 
            // PhoneNumber
            // 
            this.PhoneNumber.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PhoneNumber.Location = new System.Drawing.Point(85, 146);
            this.PhoneNumber.MaxLength = 10;
            this.PhoneNumber.Name = "PhoneNumber";
            this.PhoneNumber.Size = new System.Drawing.Size(172, 22);
            this.PhoneNumber.TabIndex = 17;
            this.PhoneNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhoneNumber_KeyPress);
            // 
            // EmailID
            // 
            this.EmailID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmailID.Location = new System.Drawing.Point(86, 99);
            this.EmailID.MaxLength = 255;
            this.EmailID.Multiline = false;
            this.EmailID.Name = "EmailID";
            this.EmailID.Size = new System.Drawing.Size(351, 20);
            this.EmailID.TabIndex = 16;
            this.EmailID.Text = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(86, 129);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "Phone";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label12.Location = new System.Drawing.Point(86, 83);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Email";
            // 
            // DiagnoseRepairPanel
            // 
            this.DiagnoseRepairPanel.Controls.Add(this.DiagnoseProgressBar);
            this.DiagnoseRepairPanel.Controls.Add(this.DiagnoseRepairMessage);
            this.DiagnoseRepairPanel.Location = new System.Drawing.Point(0, 30);
            this.DiagnoseRepairPanel.Name = "DiagnoseRepairPanel";
            this.DiagnoseRepairPanel.Size = new System.Drawing.Size(570, 220);
            this.DiagnoseRepairPanel.TabIndex = 220;
            this.DiagnoseRepairPanel.Visible = false;
            // 
            // DiagnoseProgressBar
            // 
            this.DiagnoseProgressBar.Location = new System.Drawing.Point(93, 103);
            this.DiagnoseProgressBar.Name = "DiagnoseProgressBar";
            this.DiagnoseProgressBar.Size = new System.Drawing.Size(400, 11);
            this.DiagnoseProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.DiagnoseProgressBar.TabIndex = 216;
            // 
            // DiagnoseRepairMessage
            // 
            this.DiagnoseRepairMessage.AutoSize = true;
            this.DiagnoseRepairMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnoseRepairMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DiagnoseRepairMessage.Location = new System.Drawing.Point(91, 81);
            this.DiagnoseRepairMessage.Name = "DiagnoseRepairMessage";
            this.DiagnoseRepairMessage.Size = new System.Drawing.Size(219, 16);
            this.DiagnoseRepairMessage.TabIndex = 213;
            this.DiagnoseRepairMessage.Text = "Trying to log in to the company file...";
            this.DiagnoseRepairMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoginButton
            // 
            this.LoginButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LoginButton.Location = new System.Drawing.Point(336, 24);
            this.LoginButton.Name = "LoginButton";
            this.LoginButton.Size = new System.Drawing.Size(100, 30);
            this.LoginButton.TabIndex = 4;
            this.LoginButton.Text = "OK";
            this.LoginButton.UseVisualStyleBackColor = true;
            this.LoginButton.Visible = false;
            this.LoginButton.Click += new System.EventHandler(this.LoginButton_Click);
            // 
            // TopLabel
            // 
            this.TopLabel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TopLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TopLabel.Location = new System.Drawing.Point(10, 4);
            this.TopLabel.Name = "TopLabel";
            this.TopLabel.Size = new System.Drawing.Size(378, 23);
            this.TopLabel.TabIndex = 222;
            this.TopLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.TopLabel.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(20, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(532, 49);
            this.label4.TabIndex = 220;
            this.label4.Text = "QuickBooks File Diagnistic Tool was unable to fix the problem in your company file. If you wish to use the original file you may upload the file to Intuit for review.";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(532, 40);
            this.label5.TabIndex = 218;
            this.label5.Text = "If you wish to use the original file you may upload the file to Intuit for review.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UploadPanel
            // 
            this.UploadPanel.Controls.Add(this.FileUploadSuccessUserMsg);
            this.UploadPanel.Controls.Add(this.UploadMessage);
            this.UploadPanel.Controls.Add(this.UploadProgress);
            this.UploadPanel.Controls.Add(this.UploadProgressBar);
            this.UploadPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadPanel.Location = new System.Drawing.Point(0, 30);
            this.UploadPanel.Name = "UploadPanel";
            this.UploadPanel.Size = new System.Drawing.Size(570, 220);
            this.UploadPanel.TabIndex = 223;
            this.UploadPanel.Visible = false;
            // 
            // FileUploadSuccessUserMsg
            // 
            this.FileUploadSuccessUserMsg.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileUploadSuccessUserMsg.Location = new System.Drawing.Point(16, 10);
            this.FileUploadSuccessUserMsg.Name = "FileUploadSuccessUserMsg";
            this.FileUploadSuccessUserMsg.Size = new System.Drawing.Size(525, 35);
            this.FileUploadSuccessUserMsg.TabIndex = 226;
            this.FileUploadSuccessUserMsg.Visible = false;
            // 
            // UploadMessage
            // 
            this.UploadMessage.BackColor = System.Drawing.SystemColors.Window;
            this.UploadMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.UploadMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.UploadMessage.Location = new System.Drawing.Point(18, 117);
            this.UploadMessage.Name = "UploadMessage";
            this.UploadMessage.ReadOnly = true;
            this.UploadMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.UploadMessage.Size = new System.Drawing.Size(502, 79);
            this.UploadMessage.TabIndex = 225;
            this.UploadMessage.Text = "";
            this.UploadMessage.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.UploadMessage_LinkClicked);
            // 
            // UploadProgress
            // 
            this.UploadProgress.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadProgress.Location = new System.Drawing.Point(17, 71);
            this.UploadProgress.Name = "UploadProgress";
            this.UploadProgress.Size = new System.Drawing.Size(500, 19);
            this.UploadProgress.TabIndex = 224;
            this.UploadProgress.Text = "Starting file upload...";
            // 
            // UploadProgressBar
            // 
            this.UploadProgressBar.Location = new System.Drawing.Point(18, 91);
            this.UploadProgressBar.Name = "UploadProgressBar";
            this.UploadProgressBar.Size = new System.Drawing.Size(499, 10);
            this.UploadProgressBar.TabIndex = 222;
            this.UploadProgressBar.Visible = false;
            // 
            // OpenCompanyFileDialog
            // 
            this.OpenCompanyFileDialog.FileName = "OpenCompanyFileDialog";
            // 
            // NoSuccessPanel
            // 
            this.NoSuccessPanel.BackColor = System.Drawing.Color.White;
            this.NoSuccessPanel.Controls.Add(this.FixFailedADRUploadInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.FixFailedUploadInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.FixFailedInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.FixFailedADRInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.MissingNameFixFailInnerPanel);
            this.NoSuccessPanel.Controls.Add(this.UseADRButton);
            this.NoSuccessPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoSuccessPanel.Location = new System.Drawing.Point(0, 0);
            this.NoSuccessPanel.Name = "NoSuccessPanel";
            this.NoSuccessPanel.Size = new System.Drawing.Size(570, 250);
            this.NoSuccessPanel.TabIndex = 225;
            this.NoSuccessPanel.Visible = false;
            // 
            // FixFailedADRUploadInnerPanel
            // 
            this.FixFailedADRUploadInnerPanel.BackColor = System.Drawing.Color.White;
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label26);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label31);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.ADRTimeDurationLabel);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label32);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.ADRTimeStampLabel);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label28);
            this.FixFailedADRUploadInnerPanel.Controls.Add(this.label34);
            this.FixFailedADRUploadInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedADRUploadInnerPanel.Name = "FixFailedADRUploadInnerPanel";
            this.FixFailedADRUploadInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedADRUploadInnerPanel.TabIndex = 226;
            this.FixFailedADRUploadInnerPanel.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(1, 15);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(351, 36);
            this.label26.TabIndex = 231;
            this.label26.Text = "We're Sorry. Your company file can't be repaired.\nBut don't worry - we found a backup of your file.";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Location = new System.Drawing.Point(1, 66);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(210, 16);
            this.label31.TabIndex = 233;
            this.label31.Text = "The automatic backup was created";
            // 
            // ADRTimeDurationLabel
            // 
            this.ADRTimeDurationLabel.AutoSize = true;
            this.ADRTimeDurationLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeDurationLabel.Location = new System.Drawing.Point(211, 66);
            this.ADRTimeDurationLabel.Name = "ADRTimeDurationLabel";
            this.ADRTimeDurationLabel.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeDurationLabel.TabIndex = 232;
            this.ADRTimeDurationLabel.Text = " ";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label32.Location = new System.Drawing.Point(279, 66);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(47, 16);
            this.label32.TabIndex = 229;
            this.label32.Text = "ago on";
            // 
            // ADRTimeStampLabel
            // 
            this.ADRTimeStampLabel.AutoSize = true;
            this.ADRTimeStampLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeStampLabel.Location = new System.Drawing.Point(322, 66);
            this.ADRTimeStampLabel.Name = "ADRTimeStampLabel";
            this.ADRTimeStampLabel.Size = new System.Drawing.Size(18, 16);
            this.ADRTimeStampLabel.TabIndex = 232;
            this.ADRTimeStampLabel.Text = " ";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.Location = new System.Drawing.Point(1, 98);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(394, 16);
            this.label28.TabIndex = 226;
            this.label28.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Location = new System.Drawing.Point(1, 113);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(347, 16);
            this.label34.TabIndex = 227;
            this.label34.Text = "any transactions entered after the backup copy was made.";
            // 
            // FixFailedUploadInnerPanel
            // 
            this.FixFailedUploadInnerPanel.BackColor = System.Drawing.Color.White;
            this.FixFailedUploadInnerPanel.Controls.Add(this.label9);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label40);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label39);
            this.FixFailedUploadInnerPanel.Controls.Add(this.label48);
            this.FixFailedUploadInnerPanel.Location = new System.Drawing.Point(13, 5);
            this.FixFailedUploadInnerPanel.Name = "FixFailedUploadInnerPanel";
            this.FixFailedUploadInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedUploadInnerPanel.TabIndex = 224;
            this.FixFailedUploadInnerPanel.Visible = false;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(3, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(354, 20);
            this.label9.TabIndex = 245;
            this.label9.Text = "We're Sorry. Your company file can't be repaired.";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label40.Location = new System.Drawing.Point(1, 60);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(214, 14);
            this.label40.TabIndex = 243;
            this.label40.Text = "Restore a backup file if you have one.";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.Location = new System.Drawing.Point(1, 98);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(383, 14);
            this.label39.TabIndex = 244;
            this.label39.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label48.Location = new System.Drawing.Point(1, 115);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(332, 14);
            this.label48.TabIndex = 237;
            this.label48.Text = "any transactions entered after the backup copy was made.";
            // 
            // FixFailedInnerPanel
            // 
            this.FixFailedInnerPanel.BackColor = System.Drawing.Color.White;
            this.FixFailedInnerPanel.Controls.Add(this.DiagnosisResult);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessage);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessagesuffix);
            this.FixFailedInnerPanel.Controls.Add(this.BackupMessagesuffix1);
            this.FixFailedInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedInnerPanel.Name = "FixFailedInnerPanel";
            this.FixFailedInnerPanel.Size = new System.Drawing.Size(550, 160);
            this.FixFailedInnerPanel.TabIndex = 222;
            this.FixFailedInnerPanel.Visible = false;
            // 
            // DiagnosisResult
            // 
            this.DiagnosisResult.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnosisResult.Location = new System.Drawing.Point(9, 5);
            this.DiagnosisResult.Name = "DiagnosisResult";
            this.DiagnosisResult.Size = new System.Drawing.Size(494, 56);
            this.DiagnosisResult.TabIndex = 243;
            this.DiagnosisResult.Text = "We're Sorry. Your company file can't be repaired.";
            // 
            // BackupMessage
            // 
            this.BackupMessage.AutoSize = true;
            this.BackupMessage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessage.Location = new System.Drawing.Point(1, 75);
            this.BackupMessage.Name = "BackupMessage";
            this.BackupMessage.Size = new System.Drawing.Size(247, 16);
            this.BackupMessage.TabIndex = 243;
            this.BackupMessage.Text = "Restore a backup file, if you have one.";
            // 
            // BackupMessagesuffix
            // 
            this.BackupMessagesuffix.AutoSize = true;
            this.BackupMessagesuffix.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessagesuffix.Location = new System.Drawing.Point(250, 75);
            this.BackupMessagesuffix.Name = "BackupMessagesuffix";
            this.BackupMessagesuffix.Size = new System.Drawing.Size(237, 16);
            this.BackupMessagesuffix.TabIndex = 243;
            this.BackupMessagesuffix.Text = "After you restore your backup, you may\n";
            // 
            // BackupMessagesuffix1
            // 
            this.BackupMessagesuffix1.AutoSize = true;
            this.BackupMessagesuffix1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackupMessagesuffix1.Location = new System.Drawing.Point(1, 90);
            this.BackupMessagesuffix1.Name = "BackupMessagesuffix1";
            this.BackupMessagesuffix1.Size = new System.Drawing.Size(442, 16);
            this.BackupMessagesuffix1.TabIndex = 243;
            this.BackupMessagesuffix1.Text = "need to re-enter any transactions entered after the backup copy was made.";
            // 
            // FixFailedADRInnerPanel
            // 
            this.FixFailedADRInnerPanel.BackColor = System.Drawing.Color.White;
            this.FixFailedADRInnerPanel.Controls.Add(this.label41);
            this.FixFailedADRInnerPanel.Controls.Add(this.label36);
            this.FixFailedADRInnerPanel.Controls.Add(this.ADRTimeDuration2Label);
            this.FixFailedADRInnerPanel.Controls.Add(this.label45);
            this.FixFailedADRInnerPanel.Controls.Add(this.ADRTimeStamp2Label);
            this.FixFailedADRInnerPanel.Controls.Add(this.label37);
            this.FixFailedADRInnerPanel.Controls.Add(this.label46);
            this.FixFailedADRInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.FixFailedADRInnerPanel.Name = "FixFailedADRInnerPanel";
            this.FixFailedADRInnerPanel.Size = new System.Drawing.Size(550, 140);
            this.FixFailedADRInnerPanel.TabIndex = 225;
            this.FixFailedADRInnerPanel.Visible = false;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.Location = new System.Drawing.Point(110, 123);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(294, 14);
            this.label41.TabIndex = 240;
            this.label41.Text = "any transactions entered after the backup copy was made.";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label36.Location = new System.Drawing.Point(1, 66);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(210, 16);
            this.label36.TabIndex = 239;
            this.label36.Text = "The automatic backup was created";
            // 
            // ADRTimeDuration2Label
            // 
            this.ADRTimeDuration2Label.AutoSize = true;
            this.ADRTimeDuration2Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeDuration2Label.Location = new System.Drawing.Point(211, 66);
            this.ADRTimeDuration2Label.Name = "ADRTimeDuration2Label";
            this.ADRTimeDuration2Label.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeDuration2Label.TabIndex = 239;
            this.ADRTimeDuration2Label.Text = " ";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(277, 66);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(47, 16);
            this.label45.TabIndex = 234;
            this.label45.Text = "ago on";
            // 
            // ADRTimeStamp2Label
            // 
            this.ADRTimeStamp2Label.AutoSize = true;
            this.ADRTimeStamp2Label.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ADRTimeStamp2Label.Location = new System.Drawing.Point(320, 66);
            this.ADRTimeStamp2Label.Name = "ADRTimeStamp2Label";
            this.ADRTimeStamp2Label.Size = new System.Drawing.Size(12, 16);
            this.ADRTimeStamp2Label.TabIndex = 237;
            this.ADRTimeStamp2Label.Text = " ";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Location = new System.Drawing.Point(90, 108);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(332, 14);
            this.label37.TabIndex = 238;
            this.label37.Text = "Reminder: After you restore your backup, you may need to re-enter";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label46.Location = new System.Drawing.Point(1, 15);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(492, 36);
            this.label46.TabIndex = 233;
            this.label46.Text = "We're sorry. Your company file can't be repaired. But don't worry, we \nfound a backup of your file.";
            // 
            // MissingNameFixFailInnerPanel
            // 
            this.MissingNameFixFailInnerPanel.Controls.Add(this.label55);
            this.MissingNameFixFailInnerPanel.Controls.Add(this.DataSyncDisableInfoLink);
            this.MissingNameFixFailInnerPanel.Controls.Add(this.MissingListFailTopText);
            this.MissingNameFixFailInnerPanel.Location = new System.Drawing.Point(16, 2);
            this.MissingNameFixFailInnerPanel.Name = "MissingNameFixFailInnerPanel";
            this.MissingNameFixFailInnerPanel.Size = new System.Drawing.Size(532, 115);
            this.MissingNameFixFailInnerPanel.TabIndex = 250;
            this.MissingNameFixFailInnerPanel.Visible = false;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label55.Location = new System.Drawing.Point(20, 77);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(469, 14);
            this.label55.TabIndex = 2;
            this.label55.Text = "Note: You can setup DataSync again once the problem in your company file is fixed.";
            // 
            // DataSyncDisableInfoLink
            // 
            this.DataSyncDisableInfoLink.LinkArea = new System.Windows.Forms.LinkArea(87, 4);
            this.DataSyncDisableInfoLink.Location = new System.Drawing.Point(20, 40);
            this.DataSyncDisableInfoLink.Name = "DataSyncDisableInfoLink";
            this.DataSyncDisableInfoLink.Size = new System.Drawing.Size(509, 34);
            this.DataSyncDisableInfoLink.TabIndex = 1;
            this.DataSyncDisableInfoLink.TabStop = true;
            this.DataSyncDisableInfoLink.Text = "Disable DataSync and re-run the application. You can get details on disabling DataSync here.";
            this.DataSyncDisableInfoLink.UseCompatibleTextRendering = true;
            this.DataSyncDisableInfoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DataSyncDisableInfoLink_LinkClicked);
            // 
            // MissingListFailTopText
            // 
            this.MissingListFailTopText.AutoSize = true;
            this.MissingListFailTopText.Location = new System.Drawing.Point(5, 5);
            this.MissingListFailTopText.Name = "MissingListFailTopText";
            this.MissingListFailTopText.Size = new System.Drawing.Size(391, 16);
            this.MissingListFailTopText.TabIndex = 0;
            this.MissingListFailTopText.Text = "Sorry we can't repair your company file as it is setup for DataSync.";
            // 
            // UseADRButton
            // 
            this.UseADRButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UseADRButton.Location = new System.Drawing.Point(130, 145);
            this.UseADRButton.Name = "UseADRButton";
            this.UseADRButton.Size = new System.Drawing.Size(290, 35);
            this.UseADRButton.TabIndex = 3000;
            this.UseADRButton.Text = "Restore my file from this backup";
            this.UseADRButton.UseVisualStyleBackColor = true;
            this.UseADRButton.Visible = false;
            this.UseADRButton.Click += new System.EventHandler(this.UseADRButton_Click);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(1, 110);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(394, 32);
            this.label49.TabIndex = 244;
            this.label49.Text = "After you restore your backup, you may need to re-enter any transactions entered \nafter the backup copy was made.";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Arial", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.Location = new System.Drawing.Point(1, 38);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(100, 23);
            this.label44.TabIndex = 235;
            this.label44.Text = "But don't worry we found a backup of your file.";
            // 
            // NoSuccessUploadLink
            // 
            this.NoSuccessUploadLink.AutoSize = true;
            this.NoSuccessUploadLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoSuccessUploadLink.LinkArea = new System.Windows.Forms.LinkArea(41, 32);
            this.NoSuccessUploadLink.Location = new System.Drawing.Point(17, 15);
            this.NoSuccessUploadLink.Name = "NoSuccessUploadLink";
            this.NoSuccessUploadLink.Size = new System.Drawing.Size(415, 31);
            this.NoSuccessUploadLink.TabIndex = 247;
            this.NoSuccessUploadLink.TabStop = true;
            this.NoSuccessUploadLink.Text = "Restoring backup not resolving the issue?\nClick here to send us your file. We'll review it for you and explain what to do next.";
            this.NoSuccessUploadLink.UseCompatibleTextRendering = true;
            this.NoSuccessUploadLink.Visible = false;
            this.NoSuccessUploadLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NoSuccessUploadLink_LinkClicked);
            // 
            // NoSuccessSupportLink1
            // 
            this.NoSuccessSupportLink1.AutoSize = true;
            this.NoSuccessSupportLink1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoSuccessSupportLink1.LinkArea = new System.Windows.Forms.LinkArea(25, 7);
            this.NoSuccessSupportLink1.Location = new System.Drawing.Point(20, 20);
            this.NoSuccessSupportLink1.Name = "NoSuccessSupportLink1";
            this.NoSuccessSupportLink1.Size = new System.Drawing.Size(129, 31);
            this.NoSuccessSupportLink1.TabIndex = 247;
            this.NoSuccessSupportLink1.TabStop = true;
            this.NoSuccessSupportLink1.Text = "Still need help?\nContact support for help.";
            this.NoSuccessSupportLink1.UseCompatibleTextRendering = true;
            this.NoSuccessSupportLink1.Visible = false;
            this.NoSuccessSupportLink1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NoSuccessSupportLink_LinkClicked);
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(0, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(100, 23);
            this.label33.TabIndex = 0;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(111, 30);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(369, 16);
            this.label30.TabIndex = 225;
            this.label30.Text = "to try to restore an automatic copy QuickBooks created for you.";
            // 
            // label29
            // 
            this.label29.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(47, 30);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 16);
            this.label29.TabIndex = 224;
            this.label29.Text = "Use Copy";
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(1, 30);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(49, 16);
            this.label14.TabIndex = 222;
            this.label14.Text = "1. Click";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(18, 97);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 16);
            this.label10.TabIndex = 246;
            this.label10.Text = "do next).";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label42.Location = new System.Drawing.Point(111, 78);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(400, 16);
            this.label42.TabIndex = 239;
            this.label42.Text = "and we'll review it for you (you'll receive an email explaining what to";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label47.Location = new System.Drawing.Point(49, 78);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(64, 16);
            this.label47.TabIndex = 238;
            this.label47.Text = "Send File";
            // 
            // NoSuccessSupportLink
            // 
            this.NoSuccessSupportLink.AutoSize = true;
            this.NoSuccessSupportLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoSuccessSupportLink.LinkArea = new System.Windows.Forms.LinkArea(51, 7);
            this.NoSuccessSupportLink.Location = new System.Drawing.Point(17, 20);
            this.NoSuccessSupportLink.Name = "NoSuccessSupportLink";
            this.NoSuccessSupportLink.Size = new System.Drawing.Size(222, 31);
            this.NoSuccessSupportLink.TabIndex = 247;
            this.NoSuccessSupportLink.TabStop = true;
            this.NoSuccessSupportLink.Text = "Restoring backup not resolving the issue? \nContact support for help.";
            this.NoSuccessSupportLink.UseCompatibleTextRendering = true;
            this.NoSuccessSupportLink.Visible = false;
            this.NoSuccessSupportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NoSuccessSupportLink_LinkClicked);
            // 
            // NoOptionsSupportLink
            // 
            this.NoOptionsSupportLink.AutoSize = true;
            this.NoOptionsSupportLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NoOptionsSupportLink.LinkArea = new System.Windows.Forms.LinkArea(71, 7);
            this.NoOptionsSupportLink.Location = new System.Drawing.Point(16, 20);
            this.NoOptionsSupportLink.Name = "NoOptionsSupportLink";
            this.NoOptionsSupportLink.Size = new System.Drawing.Size(240, 31);
            this.NoOptionsSupportLink.TabIndex = 246;
            this.NoOptionsSupportLink.TabStop = true;
            this.NoOptionsSupportLink.Text = "Restoring backup not resolving the issue?\nDon't have a backup? Contact support for help.";
            this.NoOptionsSupportLink.UseCompatibleTextRendering = true;
            this.NoOptionsSupportLink.Visible = false;
            this.NoOptionsSupportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NoOptionsSupportLink_LinkClicked);
            // 
            // AdvancedPanel
            // 
            this.AdvancedPanel.Controls.Add(this.FileDiagnosisButton);
            this.AdvancedPanel.Controls.Add(this.RemoteHostNDTButton);
            this.AdvancedPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvancedPanel.Location = new System.Drawing.Point(0, 30);
            this.AdvancedPanel.Name = "AdvancedPanel";
            this.AdvancedPanel.Size = new System.Drawing.Size(570, 220);
            this.AdvancedPanel.TabIndex = 226;
            this.AdvancedPanel.Visible = false;
            // 
            // FileDiagnosisButton
            // 
            this.FileDiagnosisButton.AutoSize = true;
            this.FileDiagnosisButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FileDiagnosisButton.Location = new System.Drawing.Point(57, 155);
            this.FileDiagnosisButton.Name = "FileDiagnosisButton";
            this.FileDiagnosisButton.Size = new System.Drawing.Size(150, 17);
            this.FileDiagnosisButton.TabIndex = 9;
            this.FileDiagnosisButton.Text = "QuickBooks File Diagnosis.";
            this.FileDiagnosisButton.UseVisualStyleBackColor = true;
            this.FileDiagnosisButton.CheckedChanged += new System.EventHandler(this.FileDiagnosisButton_CheckedChanged);
            // 
            // RemoteHostNDTButton
            // 
            this.RemoteHostNDTButton.AutoSize = true;
            this.RemoteHostNDTButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoteHostNDTButton.Location = new System.Drawing.Point(57, 179);
            this.RemoteHostNDTButton.Name = "RemoteHostNDTButton";
            this.RemoteHostNDTButton.Size = new System.Drawing.Size(450, 17);
            this.RemoteHostNDTButton.TabIndex = 6;
            this.RemoteHostNDTButton.Text = "QuickBooks is hosted on another computer on the network. [ Network connectivity only ]";
            this.RemoteHostNDTButton.UseVisualStyleBackColor = true;
            this.RemoteHostNDTButton.CheckedChanged += new System.EventHandler(this.RemoteHostNDTButton_CheckedChanged);
            // 
            // RemoteHostPanel
            // 
            this.RemoteHostPanel.Controls.Add(this.label22);
            this.RemoteHostPanel.Controls.Add(this.NetworkBrowseButton);
            this.RemoteHostPanel.Controls.Add(this.RemoteHostNameErr);
            this.RemoteHostPanel.Controls.Add(this.label38);
            this.RemoteHostPanel.Controls.Add(this.label27);
            this.RemoteHostPanel.Controls.Add(this.label35);
            this.RemoteHostPanel.Controls.Add(this.label50);
            this.RemoteHostPanel.Controls.Add(this.label52);
            this.RemoteHostPanel.Controls.Add(this.label53);
            this.RemoteHostPanel.Controls.Add(this.label54);
            this.RemoteHostPanel.Controls.Add(this.HostNameTextBox);
            this.RemoteHostPanel.Location = new System.Drawing.Point(0, 30);
            this.RemoteHostPanel.Margin = new System.Windows.Forms.Padding(0);
            this.RemoteHostPanel.Name = "RemoteHostPanel";
            this.RemoteHostPanel.Size = new System.Drawing.Size(570, 220);
            this.RemoteHostPanel.TabIndex = 227;
            this.RemoteHostPanel.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label22.Location = new System.Drawing.Point(122, 167);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(260, 13);
            this.label22.TabIndex = 234;
            this.label22.Text = "System name or IP address of the hosting computer.";
            // 
            // NetworkBrowseButton
            // 
            this.NetworkBrowseButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.NetworkBrowseButton.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NetworkBrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.NetworkBrowseButton.Location = new System.Drawing.Point(446, 135);
            this.NetworkBrowseButton.Name = "NetworkBrowseButton";
            this.NetworkBrowseButton.Size = new System.Drawing.Size(74, 24);
            this.NetworkBrowseButton.TabIndex = 233;
            this.NetworkBrowseButton.Text = "Browse";
            this.NetworkBrowseButton.UseVisualStyleBackColor = false;
            this.NetworkBrowseButton.Visible = false;
            this.NetworkBrowseButton.Click += new System.EventHandler(this.NetworkBrowseButton_Click);
            // 
            // RemoteHostNameErr
            // 
            this.RemoteHostNameErr.AutoSize = true;
            this.RemoteHostNameErr.Font = new System.Drawing.Font("Tahoma", 9.5F);
            this.RemoteHostNameErr.ForeColor = System.Drawing.Color.Red;
            this.RemoteHostNameErr.Location = new System.Drawing.Point(130, 182);
            this.RemoteHostNameErr.Name = "RemoteHostNameErr";
            this.RemoteHostNameErr.Size = new System.Drawing.Size(298, 16);
            this.RemoteHostNameErr.TabIndex = 232;
            this.RemoteHostNameErr.Text = "Please check host computer name entered is valid.";
            this.RemoteHostNameErr.Visible = false;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label38.Location = new System.Drawing.Point(27, 70);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(483, 16);
            this.label38.TabIndex = 231;
            this.label38.Text = "Note: If the company file is hosted on this computer, you can leave the field empty.";
            // 
            // label27
            // 
            this.label27.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label27.Location = new System.Drawing.Point(60, 94);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(168, 20);
            this.label27.TabIndex = 230;
            this.label27.Text = "Check Connectivity.";
            // 
            // label35
            // 
            this.label35.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label35.Location = new System.Drawing.Point(14, 94);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(49, 20);
            this.label35.TabIndex = 229;
            this.label35.Text = "2. Click";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label50.Location = new System.Drawing.Point(12, 53);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(486, 16);
            this.label50.TabIndex = 225;
            this.label50.Text = "1. Enter the name of the computer on which the QuickBooks company file is hosted.";
            // 
            // label52
            // 
            this.label52.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.ForeColor = System.Drawing.Color.Red;
            this.label52.Location = new System.Drawing.Point(20, 177);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(524, 32);
            this.label52.TabIndex = 224;
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label52.Visible = false;
            // 
            // label53
            // 
            this.label53.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label53.Location = new System.Drawing.Point(12, 11);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(540, 42);
            this.label53.TabIndex = 213;
            this.label53.Text = "We're sorry you can't connect to your company file. Intuit QuickBooks File Doctor will check connectivity to the computer on which your company file is hosted. To begin:";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.BackColor = System.Drawing.Color.Transparent;
            this.label54.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label54.Location = new System.Drawing.Point(17, 140);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(106, 14);
            this.label54.TabIndex = 212;
            this.label54.Text = "Hosting Computer";
            // 
            // HostNameTextBox
            // 
            this.HostNameTextBox.BackColor = System.Drawing.Color.White;
            this.HostNameTextBox.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HostNameTextBox.Location = new System.Drawing.Point(125, 134);
            this.HostNameTextBox.Name = "HostNameTextBox";
            this.HostNameTextBox.Size = new System.Drawing.Size(312, 27);
            this.HostNameTextBox.TabIndex = 210;
            // 
            // CheckConnectivityButton
            // 
            this.CheckConnectivityButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckConnectivityButton.Location = new System.Drawing.Point(314, 24);
            this.CheckConnectivityButton.Name = "CheckConnectivityButton";
            this.CheckConnectivityButton.Size = new System.Drawing.Size(123, 30);
            this.CheckConnectivityButton.TabIndex = 228;
            this.CheckConnectivityButton.Text = "Check Connectivity";
            this.CheckConnectivityButton.UseVisualStyleBackColor = true;
            this.CheckConnectivityButton.Visible = false;
            this.CheckConnectivityButton.Click += new System.EventHandler(this.CheckConnectivityButton_Click);
            // 
            // NWSettingsHelpLink
            // 
            this.NWSettingsHelpLink.AutoSize = true;
            this.NWSettingsHelpLink.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NWSettingsHelpLink.Location = new System.Drawing.Point(82, 263);
            this.NWSettingsHelpLink.Name = "NWSettingsHelpLink";
            this.NWSettingsHelpLink.Size = new System.Drawing.Size(213, 14);
            this.NWSettingsHelpLink.TabIndex = 231;
            this.NWSettingsHelpLink.TabStop = true;
            this.NWSettingsHelpLink.Text = "Advanced network configuration help";
            this.NWSettingsHelpLink.Visible = false;
            this.NWSettingsHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NWSettingsHelpLink_LinkClicked);
            // 
            // NDTResultsUserQueryPanel
            // 
            this.NDTResultsUserQueryPanel.Controls.Add(this.ChooseNWOptionError);
            this.NDTResultsUserQueryPanel.Controls.Add(this.NDTQueryRadioBtnNo);
            this.NDTResultsUserQueryPanel.Controls.Add(this.NDTQueryRadioBtnYes);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label57);
            this.NDTResultsUserQueryPanel.Controls.Add(this.label56);
            this.NDTResultsUserQueryPanel.Location = new System.Drawing.Point(0, 2);
            this.NDTResultsUserQueryPanel.Name = "NDTResultsUserQueryPanel";
            this.NDTResultsUserQueryPanel.Size = new System.Drawing.Size(570, 248);
            this.NDTResultsUserQueryPanel.TabIndex = 232;
            this.NDTResultsUserQueryPanel.Visible = false;
            // 
            // ChooseNWOptionError
            // 
            this.ChooseNWOptionError.AutoSize = true;
            this.ChooseNWOptionError.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChooseNWOptionError.ForeColor = System.Drawing.Color.Red;
            this.ChooseNWOptionError.Location = new System.Drawing.Point(18, 137);
            this.ChooseNWOptionError.Name = "ChooseNWOptionError";
            this.ChooseNWOptionError.Size = new System.Drawing.Size(264, 16);
            this.ChooseNWOptionError.TabIndex = 5;
            this.ChooseNWOptionError.Text = "Please choose an option before clicking next.";
            this.ChooseNWOptionError.Visible = false;
            // 
            // NDTQueryRadioBtnNo
            // 
            this.NDTQueryRadioBtnNo.AutoSize = true;
            this.NDTQueryRadioBtnNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NDTQueryRadioBtnNo.Location = new System.Drawing.Point(19, 76);
            this.NDTQueryRadioBtnNo.Name = "NDTQueryRadioBtnNo";
            this.NDTQueryRadioBtnNo.Size = new System.Drawing.Size(60, 18);
            this.NDTQueryRadioBtnNo.TabIndex = 4;
            this.NDTQueryRadioBtnNo.TabStop = true;
            this.NDTQueryRadioBtnNo.Text = "Server";
            this.NDTQueryRadioBtnNo.UseVisualStyleBackColor = true;
            this.NDTQueryRadioBtnNo.CheckedChanged += new System.EventHandler(this.NDTQueryRadioBtnNo_CheckedChanged);
            // 
            // NDTQueryRadioBtnYes
            // 
            this.NDTQueryRadioBtnYes.AutoSize = true;
            this.NDTQueryRadioBtnYes.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NDTQueryRadioBtnYes.Location = new System.Drawing.Point(19, 104);
            this.NDTQueryRadioBtnYes.Name = "NDTQueryRadioBtnYes";
            this.NDTQueryRadioBtnYes.Size = new System.Drawing.Size(91, 18);
            this.NDTQueryRadioBtnYes.TabIndex = 3;
            this.NDTQueryRadioBtnYes.TabStop = true;
            this.NDTQueryRadioBtnYes.Text = "Workstation";
            this.NDTQueryRadioBtnYes.UseVisualStyleBackColor = true;
            this.NDTQueryRadioBtnYes.CheckedChanged += new System.EventHandler(this.NDTQueryRadioBtnYes_CheckedChanged);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.Location = new System.Drawing.Point(15, 14);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(103, 14);
            this.label57.TabIndex = 2;
            this.label57.Text = "Network Access";
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label56.Location = new System.Drawing.Point(16, 48);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(224, 16);
            this.label56.TabIndex = 0;
            this.label56.Text = "Are you on the workstation or server?";
            // 
            // ShareFoldersQueryPanel
            // 
            this.ShareFoldersQueryPanel.Controls.Add(this.ShareFoldersRadioBtnNo);
            this.ShareFoldersQueryPanel.Controls.Add(this.ShareFoldersRadioBtnYes);
            this.ShareFoldersQueryPanel.Controls.Add(this.label61);
            this.ShareFoldersQueryPanel.Controls.Add(this.label60);
            this.ShareFoldersQueryPanel.Controls.Add(this.label59);
            this.ShareFoldersQueryPanel.Location = new System.Drawing.Point(0, 0);
            this.ShareFoldersQueryPanel.Name = "ShareFoldersQueryPanel";
            this.ShareFoldersQueryPanel.Size = new System.Drawing.Size(570, 250);
            this.ShareFoldersQueryPanel.TabIndex = 239;
            this.ShareFoldersQueryPanel.Visible = false;
            // 
            // ShareFoldersRadioBtnNo
            // 
            this.ShareFoldersRadioBtnNo.AutoSize = true;
            this.ShareFoldersRadioBtnNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ShareFoldersRadioBtnNo.Location = new System.Drawing.Point(157, 180);
            this.ShareFoldersRadioBtnNo.Name = "ShareFoldersRadioBtnNo";
            this.ShareFoldersRadioBtnNo.Size = new System.Drawing.Size(40, 18);
            this.ShareFoldersRadioBtnNo.TabIndex = 4;
            this.ShareFoldersRadioBtnNo.Text = "No";
            this.ShareFoldersRadioBtnNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ShareFoldersRadioBtnNo.UseVisualStyleBackColor = true;
            // 
            // ShareFoldersRadioBtnYes
            // 
            this.ShareFoldersRadioBtnYes.AutoSize = true;
            this.ShareFoldersRadioBtnYes.Checked = true;
            this.ShareFoldersRadioBtnYes.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ShareFoldersRadioBtnYes.Location = new System.Drawing.Point(157, 152);
            this.ShareFoldersRadioBtnYes.Name = "ShareFoldersRadioBtnYes";
            this.ShareFoldersRadioBtnYes.Size = new System.Drawing.Size(45, 18);
            this.ShareFoldersRadioBtnYes.TabIndex = 3;
            this.ShareFoldersRadioBtnYes.TabStop = true;
            this.ShareFoldersRadioBtnYes.Text = "Yes";
            this.ShareFoldersRadioBtnYes.UseVisualStyleBackColor = true;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label61.Location = new System.Drawing.Point(110, 120);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(219, 14);
            this.label61.TabIndex = 2;
            this.label61.Text = "Do you want to share the folder now?";
            // 
            // label60
            // 
            this.label60.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label60.Location = new System.Drawing.Point(19, 45);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(508, 58);
            this.label60.TabIndex = 1;
            this.label60.Text = resources.GetString("label60.Text");
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label59.Location = new System.Drawing.Point(18, 15);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(95, 14);
            this.label59.TabIndex = 0;
            this.label59.Text = "Folder Sharing";
            // 
            // BackBtn
            // 
            this.BackBtn.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BackBtn.Location = new System.Drawing.Point(337, 24);
            this.BackBtn.Name = "BackBtn";
            this.BackBtn.Size = new System.Drawing.Size(100, 30);
            this.BackBtn.TabIndex = 233;
            this.BackBtn.Text = "Back";
            this.BackBtn.UseVisualStyleBackColor = true;
            this.BackBtn.Visible = false;
            this.BackBtn.Click += new System.EventHandler(this.BackBtn_Click);
            // 
            // ResumeButton
            // 
            this.ResumeButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResumeButton.Location = new System.Drawing.Point(336, 24);
            this.ResumeButton.Name = "ResumeButton";
            this.ResumeButton.Size = new System.Drawing.Size(100, 30);
            this.ResumeButton.TabIndex = 224;
            this.ResumeButton.Text = "Resume";
            this.ResumeButton.UseVisualStyleBackColor = true;
            this.ResumeButton.Visible = false;
            this.ResumeButton.Click += new System.EventHandler(this.ResumeButton_Click);
            // 
            // DiagnoseButton
            // 
            this.DiagnoseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DiagnoseButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DiagnoseButton.Location = new System.Drawing.Point(314, 24);
            this.DiagnoseButton.Name = "DiagnoseButton";
            this.DiagnoseButton.Size = new System.Drawing.Size(122, 27);
            this.DiagnoseButton.TabIndex = 5;
            this.DiagnoseButton.Text = "Diagnose File";
            this.DiagnoseButton.UseVisualStyleBackColor = true;
            this.DiagnoseButton.Visible = false;
            this.DiagnoseButton.Click += new System.EventHandler(this.DiagnoseButton_Click);
            // 
            // UploadButton
            // 
            this.UploadButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadButton.Location = new System.Drawing.Point(336, 24);
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(100, 30);
            this.UploadButton.TabIndex = 2;
            this.UploadButton.Text = "Send File";
            this.UploadButton.UseVisualStyleBackColor = true;
            this.UploadButton.Visible = false;
            this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // AcceptBtn
            // 
            this.AcceptBtn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AcceptBtn.Location = new System.Drawing.Point(336, 24);
            this.AcceptBtn.Name = "AcceptBtn";
            this.AcceptBtn.Size = new System.Drawing.Size(95, 27);
            this.AcceptBtn.TabIndex = 6;
            this.AcceptBtn.Text = "Open New File";
            this.AcceptBtn.UseVisualStyleBackColor = true;
            this.AcceptBtn.Visible = false;
            this.AcceptBtn.Click += new System.EventHandler(this.AcceptBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CancelBtn.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelBtn.Location = new System.Drawing.Point(452, 24);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(100, 27);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // BottomPanel
            // 
            this.BottomPanel.BackColor = System.Drawing.SystemColors.Window;
            this.BottomPanel.Controls.Add(this.AcceptBtn);
            this.BottomPanel.Controls.Add(this.DiagnoseButton);
            this.BottomPanel.Controls.Add(this.NoSuccessSupportLink1);
            this.BottomPanel.Controls.Add(this.NoSuccessSupportLink);
            this.BottomPanel.Controls.Add(this.NoSuccessUploadLink);
            this.BottomPanel.Controls.Add(this.NoOptionsSupportLink);
            this.BottomPanel.Controls.Add(this.LoginButton);
            this.BottomPanel.Controls.Add(this.CancelBtn);
            this.BottomPanel.Controls.Add(this.UploadButton);
            this.BottomPanel.Controls.Add(this.ResumeButton);
            this.BottomPanel.Controls.Add(this.BackBtn);
            this.BottomPanel.Controls.Add(this.CheckConnectivityButton);
            this.BottomPanel.Location = new System.Drawing.Point(1, 250);
            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Size = new System.Drawing.Size(566, 65);
            this.BottomPanel.TabIndex = 240;
            // 
            // AdvancedStripButton
            // 
            this.AdvancedStripButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvancedStripButton.Image = ((System.Drawing.Image)(resources.GetObject("AdvancedStripButton.Image")));
            this.AdvancedStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AdvancedStripButton.Name = "AdvancedStripButton";
            this.AdvancedStripButton.Size = new System.Drawing.Size(143, 22);
            this.AdvancedStripButton.Text = "Advanced Settings";
            this.AdvancedStripButton.Click += new System.EventHandler(this.AdvancedStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ReadMeFileBtn
            // 
            this.ReadMeFileBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ReadMeFileBtn.Font = new System.Drawing.Font("Tahoma", 11.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReadMeFileBtn.Image = global::DBRepairTool.Properties.Resources._16x16_help;
            this.ReadMeFileBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReadMeFileBtn.Name = "ReadMeFileBtn";
            this.ReadMeFileBtn.Size = new System.Drawing.Size(23, 22);
            this.ReadMeFileBtn.Text = "I";
            this.ReadMeFileBtn.ToolTipText = "View ReadMe File";
            this.ReadMeFileBtn.Click += new System.EventHandler(this.ReadMeFileBtn_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Enabled = false;
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AdvancedStripButton,
            this.toolStripSeparator1,
            this.ReadMeFileBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(567, 25);
            this.toolStrip1.TabIndex = 235;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // CYNORIXScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(567, 315);
            this.Controls.Add(this.FileSelectPanel);
            this.Controls.Add(this.NDTResultsUserQueryPanel);
            this.Controls.Add(this.ShareFoldersQueryPanel);
            this.Controls.Add(this.AdvancedPanel);
            this.Controls.Add(this.RemoteHostPanel);
            this.Controls.Add(this.NoSuccessPanel);
            this.Controls.Add(this.UploadPanel);
            this.Controls.Add(this.FileFixedPanel);
            this.Controls.Add(this.CustomerInfoPanel);
            this.Controls.Add(this.BottomPanel);
            this.Controls.Add(this.DiagnoseRepairPanel);
            this.Controls.Add(this.LoginPanel);
            this.Controls.Add(this.NWSettingsHelpLink);
            this.Controls.Add(this.TopLabel);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "CYNORIXScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Intuit QuickBooks File Doctor";
            this.Deactivate += new System.EventHandler(this.CYNORIXScreen_Deactivate);
            this.Load += new System.EventHandler(this.CYNORIXScreen_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CYNORIXScreen_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CYNORIXScreen_FormClosing);
            this.FileSelectPanel.ResumeLayout(false);
            this.FileSelectPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.FileFixedPanel.ResumeLayout(false);
            this.FileFixedPanel.PerformLayout();
            this.LoginPanel.ResumeLayout(false);
            this.LoginPanel.PerformLayout();
            this.CustomerInfoPanel.ResumeLayout(false);
            this.CustomerInfoPanel.PerformLayout();
            this.DiagnoseRepairPanel.ResumeLayout(false);
            this.DiagnoseRepairPanel.PerformLayout();
            this.UploadPanel.ResumeLayout(false);
            this.NoSuccessPanel.ResumeLayout(false);
            this.FixFailedADRUploadInnerPanel.ResumeLayout(false);
            this.FixFailedADRUploadInnerPanel.PerformLayout();
            this.FixFailedUploadInnerPanel.ResumeLayout(false);
            this.FixFailedUploadInnerPanel.PerformLayout();
            this.FixFailedInnerPanel.ResumeLayout(false);
            this.FixFailedInnerPanel.PerformLayout();
            this.FixFailedADRInnerPanel.ResumeLayout(false);
            this.FixFailedADRInnerPanel.PerformLayout();
            this.MissingNameFixFailInnerPanel.ResumeLayout(false);
            this.MissingNameFixFailInnerPanel.PerformLayout();
            this.AdvancedPanel.ResumeLayout(false);
            this.AdvancedPanel.PerformLayout();
            this.RemoteHostPanel.ResumeLayout(false);
            this.RemoteHostPanel.PerformLayout();
            this.NDTResultsUserQueryPanel.ResumeLayout(false);
            this.NDTResultsUserQueryPanel.PerformLayout();
            this.ShareFoldersQueryPanel.ResumeLayout(false);
            this.ShareFoldersQueryPanel.PerformLayout();
            this.BottomPanel.ResumeLayout(false);
            this.BottomPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Registry key that lists the known company files
        /// </summary>
        private string QbSubKey = @"Software\Intuit\QuickBooksCommon\QBFinder";

        /// <summary>
        /// Copied from the Win32 API MAX_PATH.
        /// </summary>
        private readonly int MAX_PATH = 260;
        /// <summary>
        /// Set only for XP users without admin rights, in CYNORIXScreen_Load.
        /// </summary>
        private bool DisableNetworkCheck4XPNoAdmin = false;
        /// <summary>
        /// Holds the name last returned by PopNetworkDisplay. NetworkBrowseButton_Click copies it
        /// into the host name box only when it is not null.
        /// </summary>
        string compName;
        #region Public Methods
        /// <summary>
        /// Shown and painted at the start of construction and hidden at its end.
        /// </summary>
        private splashScreen scr;
         /// <summary>
         /// The splash screen covers construction. Refresh paints it at once, because nothing else
         /// can paint it until construction returns.
         /// </summary>
         public CYNORIXScreen()
        {

            scr = new splashScreen();
            scr.Show();
            scr.Refresh();

            // Creates every designer control. The map built next stores references to these
            // controls, so it must come after this call.
            this.InitializeComponent();
            // The map must exist before SetInitialValues, whose SetScreen(Screen.FileSelect) reads
            // it.
            this.InitScreenControlMap();
            // Creates the controller, the marshalling delegates and the hot keys, and shows the
            // file-select screen. m_controller, and therefore ProcessCmdKey and every handler,
            // depends on this having run.
            this.SetInitialValues();
            // Only the parsing of network results reads the firewall messages. The first screen,
            // FileSelect, never parses them, so building them last is early enough.
            this.InitWindowsFirewallMessages();
            // Hidden rather than closed, and scr keeps referring to the splash form after
            // construction.
            scr.Hide();
        }
        /// <summary>
        /// Each call creates a new balloon-style ToolTip component for the help link. ShowAlways
        /// lets the tip appear even when the form is not the active window. ReshowDelay is the
        /// wait, in milliseconds, before a tip appears again as the pointer moves between controls.
        /// The text is fixed, with its steps separated by newlines.
        /// </summary>
        private void SetToolTipForNetworkHelpMsg()
        {
            ToolTip toolTipNetworkHelp = new ToolTip();
            toolTipNetworkHelp.IsBalloon = true;
            toolTipNetworkHelp.ReshowDelay = 500;
            toolTipNetworkHelp.ShowAlways = true;
            toolTipNetworkHelp.SetToolTip(this.NWSettingsHelpLink, "ControlPanel Network Settings window is opened for you please \n"
                                          + "1. Turn On Network discovery \n\n"
                                          + " 2. Turn On Sharing so anyone with network access can read andwrite files in the public folders \n\n"
                                          + "3. Turn Off Password protected sharing ");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Any exception here is only logged. The form then opens with whatever had been set up
        /// before the failure.
        /// </summary>
        private void SetInitialValues()
        {
            try
            {
                // Created before the subscriptions below, which attach this form's handlers to its
                // events.
                this.m_controller = new Controller();

                // Screen requests from the controller go through SetScreen. A request raised on a
                // worker thread is therefore queued to the UI thread instead of touching controls
                // directly.
                this.m_controller.ScreenChangeEvent += new ScreenChangeEventHandler(this.m_controller_ScreenChangeEvent);
                this.m_controller.StatusMessageChangeEvent += new
                    StatusMessageChangeEventHandler(this.m_controller_StatusMessageChangeEvent);
                // Closing through the controller raises FormClosing, so CheckDataUpload also runs
                // on that path.
                this.m_controller.CloseAppEvent += new CloseApplicationEventHandler(this.m_controller_CloseAppEvent);
                this.m_controller.BringAppFrontEvent += new BringApplicationToFrontEventHandler(
                    this.m_controller_BringAppFrontEvent);

                // These delegates must exist before the first SetScreen, which may queue
                // m_setScreenDelegate.
                this.m_doShowDiagnosisDelegate = new DoShowDiagnosisDelegate(this.m_controller.DoShowDiagnosisScreen);
                this.m_uploadStatusDelegate = new UploadStatusDelegate(this.UpdateUploadWidgets);
                this.m_setScreenDelegate = new SetScreenDelegate(this.ActualSetScreen);
                // The tracking event chooses between starting an asynchronous tracking update and
                // showing the diagnosis at once; see m_controller_TrackDataEvent.
                this.m_controller.TrackDataEvent += new UpdateTrackingHandler(m_controller_TrackDataEvent);
                this.m_controller.CloseBtnGrayOutEvent += new CloseBtnGrayOutEventHandler(m_controller_CloseBtnGrayOutEvent);

                this.m_hotKeys = new CYNORIXHotKeys();

                // Before the window handle exists, InvokeRequired is false, so this switch runs
                // immediately on the constructing thread and fills the file box from
                // LastCheckedCompanyFile.
                this.SetScreen(Screen.FileSelect);
                this.Text = TOOL_NAME;
                // Created after the first switch. Only result screens read this list, and
                // FileSelect is not one of them.
                this.m_NetworkResultDispParams = new List<string>();
            }
            catch (Exception e)
            {
                Logger.WriteToLog("CYNORIXScreen SetInitialValues Exception: " + e.Message);
            }
        }
        /// <summary>
        /// TopMost stays on until CYNORIXScreen_Deactivate clears it.
        /// </summary>
        private void m_controller_BringAppFrontEvent()
        {
            this.Activate();
            this.TopMost = true;
            this.Focus();
            this.BringToFront();
        }
        public void show()
        {

        }
        /// <summary>
        /// Completion callback for the UpdateTrackingData call started in
        /// m_controller_TrackDataEvent; it runs on a thread-pool thread. EndInvoke must be called
        /// once for each BeginInvoke to collect the call's result and release its resources. An
        /// exception thrown by UpdateTrackingData resurfaces here.
        /// </summary>
        public void Callback(IAsyncResult result)
        {


            m_trackingCall.EndInvoke(result);
            // m_bNDTResultOnly is set by LocalHostNDTCheckedChanged and cleared by
            // FullNDTCheckedChanged. The option chosen on the file-select screen therefore decides
            // which screen follows tracking.
            if (!m_controller.m_bNDTResultOnly)
            {
                Utilities.Logger.WriteToLog(" File and network result");
                // Off the UI thread, the diagnosis screen is queued through the delegate built in
                // SetInitialValues.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(this.m_doShowDiagnosisDelegate);
                }
                else
                {
                    // Reached only when the callback already runs on the UI thread; a thread-pool
                    // callback takes the BeginInvoke branch instead.
                    this.m_controller.DoShowDiagnosisScreen();
                }
            }
            else
            {
                Utilities.Logger.WriteToLog("Network only result");
                // SetScreen does its own thread marshalling, so no check is needed here.
                SetScreen(Screen.NDTOnlyResult);
                // Only the network-only branch clears the wait cursor here. The other branch
                // leaves it to the diagnosis display.
                Application.UseWaitCursor = false;
            }
        }

        private void m_controller_CloseBtnGrayOutEvent()
        {
            // Only disables the button. Nothing in this form sets CancelBtn.Enabled back to true,
            // so once greyed out it stays that way for this form.
            CancelBtn.Enabled = false;
        }

        /// <summary>
        /// When upload is not available, the tracking update runs asynchronously and Callback shows
        /// the result afterwards. Otherwise the diagnosis screen is shown at once, on the calling
        /// thread.
        /// </summary>
        private void m_controller_TrackDataEvent()
        {
            if (!m_controller.isUploadAvailable())
            {
                Logger.WriteToLog("Before calling trackingService event");

                // Stored in the static field so that Callback can call EndInvoke on the same
                // delegate instance that began the call.
                m_trackingCall = new UpdateTrackingDelegate(m_controller.m_tracker.UpdateTrackingData);
                // Delegate.BeginInvoke runs UpdateTrackingData on a thread-pool thread and returns
                // at once. The state argument is null because Callback finds the delegate through
                // m_trackingCall.
                m_trackingCall.BeginInvoke(new AsyncCallback(Callback), null);

            }
            else
            {
                m_controller.DoShowDiagnosisScreen();
                // On this path the wait cursor is cleared straight after the diagnosis screen is
                // requested, on the calling thread.
                Application.UseWaitCursor = false;
            }


        }

        /// <summary>
        /// m_trackingCall is static, so every CYNORIXScreen instance shares it. Each tracking run overwrites it,
        /// and Callback ends whatever call it holds at that moment.
        /// </summary>
        public delegate void UpdateTrackingDelegate();
        public static UpdateTrackingDelegate m_trackingCall;

        private void m_controller_CloseAppEvent()
        {
            // Close raises FormClosing, which calls CheckDataUpload before the window goes away.
            this.Close();
        }

        private void m_controller_StatusMessageChangeEvent(object o, StatusMessageChangeEventArgs e)
        {
            // Each message is routed by its state to the widget that shows it; a state with no
            // case here is ignored.
            switch (e.State)
            {
                case UpdateState.DiagnoseRepair:
                    // Replaces the progress text of the DiagnoseRepair screen, whose designer text
                    // is the login message.
                    this.DiagnoseRepairMessage.Text = e.Message;
                    break;
                case UpdateState.Upload:
                    // Upload progress can arrive on a worker thread. BeginInvoke queues it for the
                    // UI thread without blocking the sender.
                    if (this.InvokeRequired)
                    {
                        // The array order must match UpdateUploadWidgets' parameters: message,
                        // then percent, then extra message.
                        object[] args = { e.Message, e.ProgressPercent, e.ExtraMessage };
                        this.BeginInvoke(this.m_uploadStatusDelegate, args);
                    }
                    else
                    {
                        this.UpdateUploadWidgets(e.Message, e.ProgressPercent, e.ExtraMessage);
                    }
                    break;
                case UpdateState.CustomerInformation:
                    // Only the text changes here. UploadButton_Click turns the label maroon after
                    // a failed validation.
                    CustInfoMessage.Text = e.Message;
                    break;
                case UpdateState.FileSelect:
                    // Replaces the designer's default error text, which the FileSelectWithMessage
                    // screen shows.
                    FileSelectError.Text = e.Message;
                    break;
                // Only the two backup screens have timestamp labels, and the message is dropped on
                // any other screen. It must therefore arrive after the switch to FixFailedWithADR
                // or FixFailedWithADRAndUpload.
                case UpdateState.ADRFound:
                    // Each backup panel has its own timestamp and duration labels, so the current
                    // screen picks which pair to fill.
                    if (m_controller.CurrentScreen == Screen.FixFailedWithADR)
                    {
                        ADRTimeStamp2Label.Text = e.Message;
                        // e.Message must match "MM/dd/yyyy h:mm tt" exactly: two-digit month and
                        // day, four-digit year, hour without a leading zero, and an AM/PM
                        // designator. The null provider means the current culture's designators
                        // are used. ParseExact throws FormatException for any other layout, and
                        // nothing in this handler catches it.
                        DateTime timestamp = DateTime.ParseExact(e.Message, "MM/dd/yyyy h:mm tt", null);
                        ADRTimeDuration2Label.Text = ToRelativeString(timestamp);
                    }
                    else if (m_controller.CurrentScreen == Screen.FixFailedWithADRAndUpload)
                    {
                        // Same parse and relative-time text as above, for the labels of the
                        // backup-with-upload panel.
                        ADRTimeStampLabel.Text = e.Message;
                        DateTime timestamp = DateTime.ParseExact(e.Message, "MM/dd/yyyy h:mm tt", null);
                        ADRTimeDurationLabel.Text = ToRelativeString(timestamp);
                    }
                    break;
                case UpdateState.Recovery:
                // Both states show a modal warning owned by this form, which blocks until the user
                // dismisses it.
                case UpdateState.ShowUserErrMsg:
                    // The box is owned by this form, so it stays above the form. Recovery falls
                    // through the empty case above to share this call.
                    MessageBox.Show(this,
                                    e.Message,
                                    TOOL_NAME,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    break;
            }
        }
        /// <summary>
        /// Turns the age of dt into its largest nonzero unit. For example, 26 hours ago gives "1
        /// day", 90 minutes ago gives "1 hour" and 45 seconds ago gives "45 Seconds". Components
        /// are used, not totals, so 1 day 23 hours still reads "1 day". A dt in the future, or less
        /// than a second old, yields a single space.
        /// </summary>
        string ToRelativeString(DateTime dt)
        {
            // Read once, so all four components come from one span.
            DateTime now = DateTime.Now;

            // {0} takes the count and {1} the unit word; for example, 3 and "days" give "3 days".
            string unitString = "{0} {1}";

            TimeSpan ts = now.Subtract(dt);

            if (ts.Days > 0)
            {
                // Each branch also moves the "ago on" labels and the timestamp labels of both
                // backup panels so they sit after the duration text. That text's width changes
                // with the unit word, and minute and second texts use positions further right.
                label45.Location = new System.Drawing.Point(270, 66);
                ADRTimeStamp2Label.Location = new System.Drawing.Point(313, 66);
                label32.Location = new System.Drawing.Point(270, 66);
                ADRTimeStampLabel.Location = new System.Drawing.Point(320, 66);
                return String.Format(unitString, ts.Days, ts.Days == 1 ? "day" : "days");
            }
            if (ts.Hours > 0)
            {
                label45.Location = new System.Drawing.Point(268, 66);
                ADRTimeStamp2Label.Location = new System.Drawing.Point(313, 66);
                label32.Location = new System.Drawing.Point(268, 66);
                ADRTimeStampLabel.Location = new System.Drawing.Point(320, 66);
                return String.Format(unitString, ts.Hours, ts.Hours == 1 ? "hour" : "hours");
            }
            // Example: a dt 5 minutes 30 seconds ago has Days and Hours at 0 and Minutes at 5.
            // That gives "5 Minutes", and the "ago on" labels move to x 282.
            if (ts.Minutes > 0)
            {
                label45.Location = new System.Drawing.Point(282, 66);
                ADRTimeStamp2Label.Location = new System.Drawing.Point(323, 66);
                label32.Location = new System.Drawing.Point(282, 66);
                ADRTimeStampLabel.Location = new System.Drawing.Point(328, 66);
                return String.Format(unitString, ts.Minutes, ts.Minutes == 1 ? "Minute" : "Minutes");
            }
            if (ts.Seconds > 0)
            {
                label45.Location = new System.Drawing.Point(282, 66);
                ADRTimeStamp2Label.Location = new System.Drawing.Point(323, 66);
                label32.Location = new System.Drawing.Point(282, 66);
                ADRTimeStampLabel.Location = new System.Drawing.Point(328, 66);
                return String.Format(unitString, ts.Seconds, ts.Seconds == 1 ? "Second" : "Seconds");
            }
            return " ";
        }

        /// <summary>
        /// percent goes straight into ProgressBar.Value, so it must lie within the bar's default
        /// range of 0 to 100. A value outside that range throws, and the catch swallows it, leaving
        /// the remaining widgets unchanged.
        /// </summary>
        private void UpdateUploadWidgets(string message, int percent, string extraMessage)
        {
            try
            {


                // Set first, before anything that can throw, so the status text changes even when
                // percent is out of range.
                this.UploadProgress.Text = message;
                this.UploadProgressBar.Value = percent;
                // The bar appears only strictly between 0 and 100, and never on ResumeUpload, so
                // both 0 and completion hide it.
                if (percent > 0 && percent < 100 && m_controller.CurrentScreen != Screen.ResumeUpload)
                {
                    this.UploadProgressBar.Visible = true;
                }
                else
                {
                    this.UploadProgressBar.Visible = false;
                }
                // Set before the completion test. On completion it is overwritten by the detail
                // part that follows the '$'.
                this.UploadMessage.Text = extraMessage;
                // Completion is recognised either by 100 percent or by the message text, compared
                // case-insensitively.
                if ((percent == 100) || message.ToLower().Equals("file upload completed."))
                {
                    // Once the upload completes, the status line and the bar give way to the bold
                    // headline label.
                    this.UploadProgressBar.Visible = false;
                    this.UploadProgress.Visible = false;
                    this.FileUploadSuccessUserMsg.Visible = true;
                    char[] delimiter = new char[] { '$' };
                    // On completion, extraMessage holds a headline and a detail separated by '$'.
                    // The text before the first '$' becomes the bold headline, and the next part
                    // replaces the detail text. String.Split never returns null.
                    string[] msg = extraMessage.Split(delimiter);
                    if (msg != null)
                    {
                        // Example: "Done$We will email you" puts "Done" in the headline and "We
                        // will email you" in the detail box. Text after a second '$' is not shown.
                        this.FileUploadSuccessUserMsg.Text = msg[0];
                        this.UploadMessage.Text = msg[1];
                    }
                }
            }
            catch (Exception)
            {
                Logger.WriteToLog("exception in tryng to update upload widgets");
            }

        }


        /// <summary>
        /// Lists, for each screen, the controls visible while it is shown. ActualSetScreen hides
        /// everything else from the previous screen's list. A control missing from a screen's list
        /// is never turned on by a switch, and a screen missing from the map can be neither entered
        /// nor left.
        /// </summary>
        private void InitScreenControlMap()
        {
            try
            {
                // Dictionary.Add throws on a screen listed twice. The catch would then only log,
                // and every screen after that point would be missing from the map.
                this.m_screenControlMap = new Dictionary<Screen, List<Control>>();

                // None maps to an empty list, so leaving None hides nothing.
                List<Control> noneScreen = new List<Control>();
                this.m_screenControlMap.Add(Screen.None, noneScreen);

                List<Control> selectFileScreen = new List<Control>();
                // FileSelect and FileSelectWithMessage differ only in FileSelectError. Switching
                // between them therefore hides or shows just that label, and the panel and button
                // stay visible.
                selectFileScreen.Add(this.FileSelectPanel);
                selectFileScreen.Add(this.DiagnoseButton);
                this.m_screenControlMap.Add(Screen.FileSelect, selectFileScreen);

                List<Control> selectFileWithMessage = new List<Control>();
                selectFileWithMessage.Add(this.FileSelectPanel);
                selectFileWithMessage.Add(this.DiagnoseButton);
                selectFileWithMessage.Add(this.FileSelectError);
                this.m_screenControlMap.Add(Screen.FileSelectWithMessage, selectFileWithMessage);

                List<Control> loginScreen = new List<Control>();
                // Login and LoginWithMessage likewise differ only in LoginError, so
                // LoginButton_Click can switch to the error variant without the panel flickering.
                loginScreen.Add(this.LoginPanel);
                loginScreen.Add(this.LoginButton);
                this.m_screenControlMap.Add(Screen.Login, loginScreen);

                List<Control> loginWithMessage = new List<Control>();
                loginWithMessage.Add(this.LoginPanel);
                loginWithMessage.Add(this.LoginButton);
                loginWithMessage.Add(this.LoginError);
                this.m_screenControlMap.Add(Screen.LoginWithMessage, loginWithMessage);

                List<Control> diagnoseRepairScreen = new List<Control>();
                // No bottom button is listed, so the previous screen's buttons are hidden while
                // the diagnosis runs. CancelBtn is in no list at all, so no switch ever hides it.
                diagnoseRepairScreen.Add(this.DiagnoseRepairPanel);
                this.m_screenControlMap.Add(Screen.DiagnoseRepair, diagnoseRepairScreen);

                // NoProblem, FixFailed and the two MissingListFixFailRebuild screens share
                // FixFailedInnerPanel. DoScreenSpecificChanges fills its DiagnosisResult text for
                // each screen.
                List<Control> noProblemScreen = new List<Control>();
                noProblemScreen.Add(this.NoSuccessPanel);
                noProblemScreen.Add(this.FixFailedInnerPanel);
                noProblemScreen.Add(this.TopLabel);
                // NoOptionsSupportLink lives in BottomPanel; listing it here shows it below the
                // result text.
                noProblemScreen.Add(this.NoOptionsSupportLink);
                this.m_screenControlMap.Add(Screen.NoProblem, noProblemScreen);

                List<Control> fixFailedScreen = new List<Control>();
                fixFailedScreen.Add(this.NoSuccessPanel);
                fixFailedScreen.Add(this.FixFailedInnerPanel);
                // TopLabel is not listed here, unlike for NoProblem. A previous screen that showed
                // it therefore hides it on this switch, and this switch never shows it, even
                // though SetResultLabel still sets its text.
                fixFailedScreen.Add(this.NoOptionsSupportLink);
                this.m_screenControlMap.Add(Screen.FixFailed, fixFailedScreen);

                List<Control> NDTResultQueryScreen = new List<Control>();
                NDTResultQueryScreen.Add(this.NDTResultsUserQueryPanel);
                this.m_screenControlMap.Add(Screen.QueryUserToShowNetworkResults, NDTResultQueryScreen);

                List<Control> NDTResultQueryErrScreen = new List<Control>();
                NDTResultQueryErrScreen.Add(this.NDTResultsUserQueryPanel);
                // The error variant adds ChooseNWOptionError. Either radio button's CheckedChanged
                // switches back to the plain variant, which hides it again.
                NDTResultQueryErrScreen.Add(this.ChooseNWOptionError);
                this.m_screenControlMap.Add(Screen.QueryUserToShowNetworkResultsErr, NDTResultQueryErrScreen);

                List<Control> missingListFixFailRebuildError = new List<Control>();
                missingListFixFailRebuildError.Add(this.NoSuccessPanel);
                missingListFixFailRebuildError.Add(this.FixFailedInnerPanel);
                missingListFixFailRebuildError.Add(this.TopLabel);
                missingListFixFailRebuildError.Add(this.NoOptionsSupportLink);
                this.m_screenControlMap.Add(Screen.MissingListFixFailRebuildErr, missingListFixFailRebuildError);

                List<Control> missingListFixFailRebuildErrorUpload = new List<Control>();
                missingListFixFailRebuildErrorUpload.Add(this.NoSuccessPanel);
                missingListFixFailRebuildErrorUpload.Add(this.FixFailedInnerPanel);
                missingListFixFailRebuildErrorUpload.Add(this.TopLabel);
                // The upload variant adds UploadButton, which the other rebuild-error screen
                // leaves hidden.
                missingListFixFailRebuildErrorUpload.Add(this.UploadButton);
                missingListFixFailRebuildErrorUpload.Add(this.NoOptionsSupportLink);
                this.m_screenControlMap.Add(Screen.MissingListFixFailRebuildErrUpload, missingListFixFailRebuildErrorUpload);

                List<Control> fixFailedWithUploadScreen = new List<Control>();
                fixFailedWithUploadScreen.Add(this.NoSuccessPanel);
                fixFailedWithUploadScreen.Add(this.TopLabel);
                // No support link is listed. DoScreenSpecificChanges shows NoSuccessUploadLink
                // directly for this screen.
                fixFailedWithUploadScreen.Add(this.FixFailedUploadInnerPanel);
                this.m_screenControlMap.Add(Screen.FixFailedWithUpload, fixFailedWithUploadScreen);

                List<Control> fixFailedWithADRScreen = new List<Control>();
                fixFailedWithADRScreen.Add(this.NoSuccessPanel);
                fixFailedWithADRScreen.Add(this.FixFailedADRInnerPanel);
                fixFailedWithADRScreen.Add(this.TopLabel);
                this.m_screenControlMap.Add(Screen.FixFailedWithADR, fixFailedWithADRScreen);

                List<Control> fixFailedWithADRAndUploadScreen = new List<Control>();
                fixFailedWithADRAndUploadScreen.Add(this.NoSuccessPanel);
                fixFailedWithADRAndUploadScreen.Add(this.FixFailedADRUploadInnerPanel);
                fixFailedWithADRAndUploadScreen.Add(this.TopLabel);
                this.m_screenControlMap.Add(Screen.FixFailedWithADRAndUpload, fixFailedWithADRAndUploadScreen);

                List<Control> missingListFixFailDataSyncErrScreen = new List<Control>();
                missingListFixFailDataSyncErrScreen.Add(this.NoSuccessPanel);
                missingListFixFailDataSyncErrScreen.Add(this.MissingNameFixFailInnerPanel);
                missingListFixFailDataSyncErrScreen.Add(this.TopLabel);
                // The sync-error screen uses its own inner panel and NoSuccessSupportLink instead
                // of FixFailedInnerPanel.
                missingListFixFailDataSyncErrScreen.Add(this.NoSuccessSupportLink);
                this.m_screenControlMap.Add(Screen.MissingListFixFailDataSyncErr, missingListFixFailDataSyncErrScreen);

                List<Control> fileFixedScreen = new List<Control>();
                fileFixedScreen.Add(this.TopLabel);
                fileFixedScreen.Add(this.FileFixedPanel);
                // AcceptBtn, the Open New File button, is listed only for this screen.
                fileFixedScreen.Add(this.AcceptBtn);
                this.m_screenControlMap.Add(Screen.ProblemFixed, fileFixedScreen);

                List<Control> NDTResultsScreen = new List<Control>();
                // Only the support link is listed. The network result panel appears in no list and
                // is added to the form by AddNWResultsIfNeeded.
                NDTResultsScreen.Add(this.NoOptionsSupportLink);
                this.m_screenControlMap.Add(Screen.NDTOnlyResult, NDTResultsScreen);

                List<Control> infoScreen = new List<Control>();
                infoScreen.Add(this.CustomerInfoPanel);
                infoScreen.Add(this.TopLabel);
                // On this screen UploadButton submits the contact form; see UploadButton_Click.
                infoScreen.Add(this.UploadButton);
                this.m_screenControlMap.Add(Screen.CustomerInformation, infoScreen);

                List<Control> uploadScreen = new List<Control>();
                uploadScreen.Add(this.UploadPanel);
                this.m_screenControlMap.Add(Screen.Upload, uploadScreen);

                List<Control> resumeScreen = new List<Control>();
                resumeScreen.Add(this.UploadPanel);
                // ResumeButton is listed only here, so Upload and UploadCompleted show the same
                // panel without it.
                resumeScreen.Add(this.ResumeButton);
                this.m_screenControlMap.Add(Screen.ResumeUpload, resumeScreen);

                List<Control> uploadCompScreen = new List<Control>();
                uploadCompScreen.Add(this.UploadPanel);
                this.m_screenControlMap.Add(Screen.UploadCompleted, uploadCompScreen);

                List<Control> AdvancedScreen = new List<Control>();
                AdvancedScreen.Add(this.AdvancedPanel);
                AdvancedScreen.Add(this.TopLabel);
                this.m_screenControlMap.Add(Screen.Advanced, AdvancedScreen);

                List<Control> RemoteHostScreen = new List<Control>();
                RemoteHostScreen.Add(this.RemoteHostPanel);
                // CheckConnectivityButton is listed only for the two hosting-server screens. The
                // error variant adds the red host-name message.
                RemoteHostScreen.Add(this.CheckConnectivityButton);
                this.m_screenControlMap.Add(Screen.HostingServer, RemoteHostScreen);

                List<Control> RemoteHostScreenWithRemoteHostErr = new List<Control>();
                RemoteHostScreenWithRemoteHostErr.Add(this.RemoteHostPanel);
                RemoteHostScreenWithRemoteHostErr.Add(this.CheckConnectivityButton);
                RemoteHostScreenWithRemoteHostErr.Add(this.RemoteHostNameErr);
                this.m_screenControlMap.Add(Screen.HostingServerWithErrMsg, RemoteHostScreenWithRemoteHostErr);

                List<Control> foldersShareScreen = new List<Control>();
                foldersShareScreen.Add(this.ShareFoldersQueryPanel);
                foldersShareScreen.Add(this.BackBtn);
                this.m_screenControlMap.Add(Screen.SharingFolders, foldersShareScreen);
            }
            catch (Exception e)
            {
                Logger.WriteToLog("CYNORIXScreen InitScreenControlMap Exception: " + e.Message);
            }
        }

        /// <summary>
        /// May be called from controller events raised on worker threads. Off the UI thread, the
        /// change is queued with BeginInvoke and happens later. Code that follows SetScreen on such
        /// a thread cannot rely on the new screen already being shown.
        /// </summary>
        private void SetScreen(Screen nextScreen)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke passes the array's elements as the delegate's arguments, here the
                // single Screen value.
                object[] o = { nextScreen };
                this.BeginInvoke(this.m_setScreenDelegate, o);
            }
            else
            {
                this.ActualSetScreen(nextScreen);
            }
        }

        /// <summary>
        /// Switches the visible controls from the current screen to nextScreen. Controls listed for
        /// both screens stay visible; the rest of the old screen's list is hidden, then the whole
        /// new list is shown. Asking for the screen that is already current does nothing, so its
        /// DoScreenSpecificChanges is not re-run. Shutdown closes the form instead of switching.
        /// </summary>
        private void ActualSetScreen(Screen nextScreen)
        {
            // Checked before any map lookup, so Shutdown needs no entry in the map.
            if (nextScreen == Screen.Shutdown)
            {
                this.Close();
                return;
            }
            if (m_controller.CurrentScreen != nextScreen)
            {
                // Both the current screen and nextScreen need an entry in m_screenControlMap; the
                // indexer throws KeyNotFoundException otherwise.
                foreach (Control c in this.m_screenControlMap[m_controller.CurrentScreen])
                {
                    // Example: going from FileSelectWithMessage to FileSelect keeps
                    // FileSelectPanel and DiagnoseButton visible and hides only FileSelectError.
                    if (!this.m_screenControlMap[nextScreen].Contains(c))
                    {
                        c.Visible = false;
                    }
                }
                {
                    List<Control> controls = this.m_screenControlMap[nextScreen];
                    foreach (Control c in controls)
                    {
                        // Showing a parent does not reset its children's own Visible flags. The
                        // inner panels start hidden, so screens list them separately from
                        // NoSuccessPanel.
                        c.Visible = true;
                    }

                    // DoScreenSpecificChanges runs before CurrentScreen and PreviousScreen are
                    // updated, so anything it calls still sees the old screen as current. The
                    // Checked changes it makes can raise CheckedChanged handlers that call
                    // ActualSetScreen again before this switch has finished.
                    this.DoScreenSpecificChanges(nextScreen);

                    // PreviousScreen is the screen BackBtn_Click returns to.
                    this.m_controller.PreviousScreen = this.m_controller.CurrentScreen;
                    this.m_controller.CurrentScreen = nextScreen;
                }
            }
        }

        /// <summary>
        /// Runs inside ActualSetScreen, after visibility is applied and before CurrentScreen
        /// changes. Besides colours and texts, it sets CancelBtn's caption, which decides what
        /// CancelBtn_Click does on the new screen.
        /// </summary>
        private void DoScreenSpecificChanges(Screen nextScreen)
        {
            switch (nextScreen)
            {
                case Screen.FileSelect:
                    // A path the user has already typed is kept; the last checked file only fills
                    // an empty box.
                    if (this.CompanyFileComboBox.Text.Trim().Length == 0)
                    {
                        this.CompanyFileComboBox.Text = this.m_controller.LastCheckedCompanyFile;
                    }
                    // Restores the Cancel caption, because result screens may have left Close or
                    // Next on the button.
                    this.CancelBtn.Text = CANCEL_TEXT;
                    break;
                case Screen.NetworkCheckRepair:
                    this.CancelBtn.Text = CLOSE_TEXT;
                    break;
                case Screen.QueryUserToShowNetworkResults:
                case Screen.QueryUserToShowNetworkResultsErr:
                    // NEXT_TEXT turns the next CancelBtn click into the answer to this question.
                    this.CancelBtn.Text = NEXT_TEXT;
                    // Setting Checked here raises NDTQueryRadioBtnYes_CheckedChanged and
                    // NDTQueryRadioBtnNo_CheckedChanged. Both call
                    // ActualSetScreen(QueryUserToShowNetworkResults) while the current switch is
                    // still in progress. Server starts out selected.
                    this.NDTQueryRadioBtnYes.Checked = false;
                    this.NDTQueryRadioBtnNo.Checked = true;
                    break;
                case Screen.NoProblem:
                    // White matches NoSuccessPanel's background. CustomerInformation later resets
                    // BottomPanel with Color.Empty.
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    // Gives the heading "Diagnosis" in the default colour and the Close caption,
                    // so a CancelBtn click then sends Close.
                    this.SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    // DiagnosisResult is shared by several screens, so its font and text are reset
                    // on each visit.
                    DiagnosisResult.Font = new Font("Arial", 10.75f, FontStyle.Bold);
                    DiagnosisResult.Text = DIAGNOSIS_RESULT_NO_PROBLEM;
                    Logger.WriteToLog("No Problem");
                    // Called after SetResultLabel, because the network panel's title test reads
                    // the TopLabel text just set.
                    AddNWResultsIfNeeded();
                    break;
                case Screen.FixFailed:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    this.SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    DiagnosisResult.Font = new Font("Arial", 10.75f, FontStyle.Bold);
                    DiagnosisResult.Text = DIAGNOSIS_RESULT_FAIL;
                    Logger.WriteToLog("Fix Failed");
                    AddNWResultsIfNeeded();

                    break;
                case Screen.FixFailedWithUpload:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    // LinkArea(29, 7) covers "support", characters 29 to 35 of the text set on the
                    // next line. Recount it if that text changes.
                    this.NoSuccessSupportLink1.LinkArea = new LinkArea(29, 7);
                    this.NoSuccessSupportLink1.Text = "Don't have a backup? Contact support for help.";
                    // Hidden so that only the upload link shows beneath this result.
                    this.NoSuccessSupportLink1.Visible = false;
                    this.NoSuccessUploadLink.Visible = true;
                    this.SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    Logger.WriteToLog("Fix failed with upload");
                    AddNWResultsIfNeeded();
                    break;
                case Screen.MissingListFixFailDataSyncErr:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    this.SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    AddNWResultsIfNeeded();
                    break;
                case Screen.MissingListFixFailRebuildErr:
                case Screen.MissingListFixFailRebuildErrUpload:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    this.SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    // Replaces text that a NoProblem or FixFailed visit left in the shared label.
                    // The font is left as those visits set it.
                    DiagnosisResult.Text = m_controller.DiagResMissingNames;
                    label49.Visible = false;
                    AddNWResultsIfNeeded();
                    break;
                case Screen.FixFailedWithADR:
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    NoSuccessSupportLink.Visible = true;
                    // UseADRButton is in no map list. Once set visible it stays so, and it
                    // disappears only along with its parent NoSuccessPanel.
                    UseADRButton.Visible = true;
                    AddNWResultsIfNeeded();
                    break;
                case Screen.FixFailedWithADRAndUpload:
                    SetResultLabel(TOP_TEXT_RESULT, CLOSE_TEXT);
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    NoSuccessSupportLink1.Visible = false;
                    NoSuccessUploadLink.Visible = true;
                    UseADRButton.Visible = true;
                    AddNWResultsIfNeeded();
                    break;
                case Screen.ProblemFixed:
                    // Focus puts keyboard input on the Open New File button.
                    AcceptBtn.Focus();
                    this.BackColor = System.Drawing.Color.White;
                    this.FileFixedPanel.BackColor = System.Drawing.Color.White;
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    this.NoSuccessSupportLink1.Visible = true;
                    // TOP_TEXT_SUCCESS turns the heading green. It also leaves the network panel's
                    // title empty in combined mode.
                    this.SetResultLabel(TOP_TEXT_SUCCESS, CLOSE_TEXT);
                    AddNWResultsIfNeeded();
                    break;
                case Screen.CustomerInformation:
                    // Moving from a result screen to the contact form shrinks the window back if
                    // network results had enlarged it.
                    RemoveNWResultsIfNeeded();
                    // Color.Empty makes BottomPanel take its parent's background again.
                    BottomPanel.BackColor = System.Drawing.Color.Empty;
                    this.NoSuccessSupportLink1.Visible = false;
                    this.NoSuccessUploadLink.Visible = false;
                    // Gives the Cancel caption, so a click on this screen sends Cancel rather than
                    // Close.
                    this.SetResultLabel(TOP_TEXT_UPLOAD, CANCEL_TEXT);
                    this.UploadButton.Focus();
                    break;
                case Screen.Upload:
                    // HideCaret hides the blinking text caret in the read-only UploadMessage box.
                    HideCaret(UploadMessage.Handle);
                    // While uploading, the button sends Cancel; ResumeUpload and UploadCompleted
                    // switch it to Close.
                    this.CancelBtn.Text = CANCEL_TEXT;
                    break;
                case Screen.ResumeUpload:
                    HideCaret(UploadMessage.Handle);
                    // Removing an absent panel changes nothing, and with m_resizeHeight already 0
                    // the window size is left alone.
                    RemoveNWResultsIfNeeded();
                    this.CancelBtn.Text = CLOSE_TEXT;
                    break;
                case Screen.UploadCompleted:
                    HideCaret(UploadMessage.Handle);
                    this.CancelBtn.Text = CLOSE_TEXT;
                    break;
                case Screen.SharingFolders:
                    // BackBtn is in this screen's map, but it is hidden again here after the map
                    // has shown it.
                    BackBtn.Visible = false;
                    RemoveNWResultsIfNeeded();
                    // NEXT_TEXT sends the next click to the folder-sharing branch of
                    // CancelBtn_Click.
                    this.CancelBtn.Text = NEXT_TEXT;
                    break;
                case Screen.NDTOnlyResult:
                    BottomPanel.BackColor = System.Drawing.Color.White;
                    this.CancelBtn.Text = CLOSE_TEXT;
                    // Network-only results show the short support link and hide the three other
                    // link variants that share its place in BottomPanel.
                    NoSuccessSupportLink1.Visible = true;
                    this.NoSuccessSupportLink.Visible = false;
                    this.NoOptionsSupportLink.Visible = false;
                    this.NoSuccessUploadLink.Visible = false;
                    AddNWResultsIfNeeded();
                    break;
                default:
                    // Every screen without a case, such as Login, DiagnoseRepair or Advanced, gets
                    // the Cancel caption.
                    this.CancelBtn.Text = CANCEL_TEXT;
                    break;
            }
        }
        /// <summary>
        /// This is invoked when the next screen does not need the NW results panel
        /// </summary>
        private void RemoveNWResultsIfNeeded()
        {
            // Removes the result panel and undoes the growth applied in
            // ResizeAndSetNetworkResultWidgest. Resetting m_resizeHeight to 0 keeps a second call
            // from shrinking the window again.
            this.Controls.Remove(NetworkResultPanel);
            if (m_resizeHeight > 0)
            {
                // Example: after a 120 px growth, the window and BottomPanel both move back up by
                // 120 px.
                this.Size = new Size(this.Size.Width, this.Size.Height - m_resizeHeight);
                BottomPanel.Location = new Point(BottomPanel.Location.X, BottomPanel.Location.Y - m_resizeHeight);
                m_resizeHeight = 0;
            }
        }

        /// <summary>
        /// Does nothing when RunNDT is off. CYNORIXScreen_Load turns it off for users without admin
        /// rights and when NumberOfQuickBooks() reports none.
        /// </summary>
        private void AddNWResultsIfNeeded()
        {
            if (m_controller.RunNDT)
            {
                // Removing first keeps a single result panel on the form, built from current
                // results, and a grown window shrinks before it may grow again.
                RemoveNWResultsIfNeeded();
                // The list must be rebuilt before the widgets are made, because the layout is
                // sized from its count.
                ParseNetworkResultForDisplay();
                AddNetworkResultWidgets();
            }
        }

        /// <summary>
        /// Builds the m_NetworkResultDispParams list from the network and firewall results which will displayed as the 
        /// labels in the NW Details Panel
        /// </summary>
        private void ParseNetworkResultForDisplay()
        {

            // With a remote file and an empty host name, both suffixes stay empty and the messages
            // end without a location. A file on host HOST gives " on 'HOST'.".
            string qbMonitorSvcSuffix = "";
            string fileLocationSuffix = "";
            if (!m_controller.IsFileLocal())
            {
                if (m_controller.MachineHostName().Length > 0)
                {
                    qbMonitorSvcSuffix = " on '" + m_controller.MachineHostName() + "'.";
                    fileLocationSuffix = "on '" + m_controller.MachineHostName() + "'.";
                }
            }
            else
            {
                qbMonitorSvcSuffix = " on this computer.";
                fileLocationSuffix = "on this computer.";
            }
            // The list is rebuilt on each call, so a later result screen lists each finding once.
            m_NetworkResultDispParams.Clear();
            // With no status the list stays empty, and the panel then reports everything as set up
            // correctly.
            if (this.m_controller.NetworkCheckStatus != null)
            {
                // Hosting mode, folder write access and folder sharing are reported only when this
                // machine is not checking a remote host.
                if (!this.m_controller.NetworkCheckStatus.RemoteHostingServer)
                {
                    if (!this.m_controller.NetworkCheckStatus.HostingMode)
                    {
                        m_NetworkResultDispParams.Add("* Hosting Mode is OFF.");
                    }
                    if (!this.m_controller.NetworkCheckStatus.FileDirWritable)
                    {
                        // The suffix follows two spaces, so a local file gives "...not writable
                        // on this computer.".
                        m_NetworkResultDispParams.Add("* Folder containing company file is not writable  " + fileLocationSuffix);
                    }

                    // The sharing check and the two service checks are skipped on a workstation.
                    // IsWorkStation follows the answer given on the query screen.
                    if (!m_controller.m_NWCore.IsWorkStation() && !m_controller.NetworkCheckStatus.IsCompanyFileFolderShared)
                    {

                        m_NetworkResultDispParams.Add("* Folder containing company file is not shared.");
                    }

                }
                // Connectivity and reverse lookup are reported for every role, whether local,
                // remote, workstation or server.
                if (!this.m_controller.NetworkCheckStatus.NetworkConnectivity)
                {
                    m_NetworkResultDispParams.Add("* No network connectivity.");
                }
                if (!this.m_controller.NetworkCheckStatus.ReverseIPLookup)
                {
                    m_NetworkResultDispParams.Add("* Network problem: IP reverse lookup has failed.");
                }
                // Red is the only port-finder state that adds a line.
                if (this.m_controller.NetworkCheckStatus.PortFinderService == ConnectivityStatus.Red && !m_controller.m_NWCore.IsWorkStation())
                {
                    m_NetworkResultDispParams.Add("* QBCFMonitorService not running" + qbMonitorSvcSuffix);
                }
                if (!this.m_controller.NetworkCheckStatus.DBServiceReachable && !m_controller.m_NWCore.IsWorkStation())
                {
                    m_NetworkResultDispParams.Add("* QBDBMgrN not running" + qbMonitorSvcSuffix);
                }
                // Only these three firewall states add a line; any other state adds nothing.
                if (this.m_controller.NetworkCheckStatus.WindowsFirewall == FirewallStatus.ICSEnabled ||
                    this.m_controller.NetworkCheckStatus.WindowsFirewall == FirewallStatus.ExceptionsNotDefined ||
                    this.m_controller.NetworkCheckStatus.WindowsFirewall == FirewallStatus.Unknown)
                {
                    // Each of the three states has its own text in m_firewallMessages.
                    m_NetworkResultDispParams.Add(this.GetWindowsFirewallMessage(this.m_controller.NetworkCheckStatus.WindowsFirewall));
                }
                if (m_controller.NetworkCheckStatus.ThirdPartyFirewall != null)
                {
                    foreach (string firewallInfo in m_controller.NetworkCheckStatus.ThirdPartyFirewall)
                    {
                        // Each third-party firewall entry gets its own line, in the order the
                        // status lists them.
                        m_NetworkResultDispParams.Add("* " + firewallInfo + " on this computer and may be blocking QuickBooks.");
                    }
                }
                if (this.m_controller.NetworkCheckStatus.PortsStatus != null)
                {
                    foreach (string s in this.m_controller.NetworkCheckStatus.PortsStatus)
                    {
                        // Port lines are copied as given, after "* ".
                        m_NetworkResultDispParams.Add("* " + s);
                    }
                }
                //Adding blocking port numbers to the network Results list
                String portsNumbers = "";
                // A false return means ports are blocking. The out text is appended directly after
                // "*", with no space.
                if (!this.m_controller.GetBlockingPortsInfo(out portsNumbers))
                    m_NetworkResultDispParams.Add("*" + portsNumbers);
            }
        }

        /// <summary>
        /// Recreated by every ResizeAndSetNetworkResultWidgest call. Only NetworkResultPanel is
        /// placed on the form, and it carries the others.
        /// </summary>
        private RichTextBox NetworkResultDetail;
        private Panel NetworkResultPanel;
        private RichTextBox NetworkResultSummary;
        private Label NetworkResultSummaryTitle;
        private Label NetworkResultBody;
        private Label NetworkResultBodySuffix;
        private Label NetworkResultBodySuffix1;
        private LinkLabel NetworkResultSupportLink;
        private Label NetworkResultForFirewallPortOpenStatus;
        /// <summary>
        /// Shows the collected network result strings of the m_NetworkResultDispParams List in the NetworkResult Panel
        /// </summary>
        private void AddNetworkResultWidgets()
        {
            // The count comes from the list that ParseNetworkResultForDisplay has just rebuilt,
            // since AddNWResultsIfNeeded calls the two in that order.
            if (m_NetworkResultDispParams != null)
            {
                this.ResizeAndSetNetworkResultWidgest(this.m_NetworkResultDispParams.Count);
            }
        }
        /// <summary>
        /// This method resizes the bottom window size and calls the add widgets methods
        /// </summary>
        /// <param name="count">The number of widgets to add</param>
        private void ResizeAndSetNetworkResultWidgest(int count)
        {
            // Builds a new result panel and labels on every call, adds the panel to the form and
            // enlarges the window to fit. Each entry adds 20 px to both the detail box and the
            // panel. For example, 3 entries give an 80 px detail box and a 240 px panel (150 + 3 ×
            // 20 + 30).
            NetworkResultDetail = new RichTextBox();
            NetworkResultPanel = new Panel();
            NetworkResultSummary = new RichTextBox();
            NetworkResultSummaryTitle = new Label();
            NetworkResultBody = new Label();
            NetworkResultBodySuffix = new Label();
            NetworkResultBodySuffix1 = new Label();
            NetworkResultSupportLink = new LinkLabel();
            NetworkResultForFirewallPortOpenStatus = new Label();

            NetworkResultDetail.BackColor = Color.White;
            NetworkResultDetail.ForeColor = Color.Maroon;
            NetworkResultDetail.BorderStyle = BorderStyle.None;
            // Starts 100 px down, below the title and body labels at y 10 to 65. The support link
            // is moved under it as entries are added.
            NetworkResultDetail.Location = new Point(25, 100);
            NetworkResultDetail.MaxLength = int.MaxValue;
            NetworkResultDetail.Name = "NetworkResultDetail";
            NetworkResultDetail.ScrollBars = RichTextBoxScrollBars.None;
            NetworkResultDetail.Size = new Size(518, 20);
            NetworkResultDetail.TabIndex = 221;
            NetworkResultDetail.Text = "";
            // Read-only for the user; entries are still written through AppendText.
            NetworkResultDetail.ReadOnly = true;

            NetworkResultSupportLink.Location = new System.Drawing.Point(18, 90);
            NetworkResultSupportLink.Name = "NetworkResultSupportLink";
            NetworkResultSupportLink.Size = new System.Drawing.Size(518, 40);
            NetworkResultSupportLink.AutoSize = true;
            NetworkResultSupportLink.Font = new Font("Arial", 9.75f, FontStyle.Regular);
            NetworkResultSupportLink.Text = "See how to fix these problems";
            // The handler is attached to this call's new link only; links from earlier calls left
            // the form with their panels.
            NetworkResultSupportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(NetworkResultSummary_LinkClicked);

            NetworkResultPanel.Controls.Add(this.NetworkResultSummaryTitle);
            NetworkResultPanel.Controls.Add(this.NetworkResultBody);
            NetworkResultPanel.Controls.Add(this.NetworkResultBodySuffix);
            NetworkResultPanel.Controls.Add(this.NetworkResultBodySuffix1);

            NetworkResultPanel.Font = new Font("Arial", 9.75f, FontStyle.Regular);
            NetworkResultPanel.Name = "NetworkResultPanel";
            NetworkResultPanel.Size = new System.Drawing.Size(570, 150);
            NetworkResultPanel.TabIndex = 223;
            NetworkResultPanel.Visible = true;
            NetworkResultPanel.BackColor = Color.White;

            NetworkResultSummary.BackColor = Color.White;
            NetworkResultSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            NetworkResultSummary.ScrollBars = RichTextBoxScrollBars.None;
            NetworkResultSummary.Location = new System.Drawing.Point(20, 24);
            NetworkResultSummary.Name = "NetworkResultSummary";
            NetworkResultSummary.Size = new System.Drawing.Size(552, 10);
            NetworkResultSummary.TabIndex = 220;
            NetworkResultSummary.MaxLength = 10;

            NetworkResultSummaryTitle.Location = new System.Drawing.Point(20, 10);
            NetworkResultSummaryTitle.Name = "NetworkResultSummaryTitle";
            NetworkResultSummaryTitle.Size = new System.Drawing.Size(552, 30);
            NetworkResultSummaryTitle.AutoSize = true;
            NetworkResultSummaryTitle.Font = new Font("Arial", 10.75f, FontStyle.Bold);
            NetworkResultSummaryTitle.TabIndex = 220;
            NetworkResultSummaryTitle.Text = "";

            NetworkResultBody.Location = new System.Drawing.Point(20, 34);
            NetworkResultBody.Name = "NetworkResultBody";
            NetworkResultBody.AutoSize = true;
            NetworkResultBody.Font = new Font("Arial", 9.75f, FontStyle.Bold);
            NetworkResultBody.TabIndex = 220;
            NetworkResultBody.Text = "";

            // NetworkResultBodySuffix starts at x 275, on the same line as the bold body text, and
            // NetworkResultBodySuffix1 continues at y 65. The body and first suffix texts begin
            // with a newline, so their visible text starts one line lower.
            NetworkResultBodySuffix.Location = new System.Drawing.Point(275, 34);
            NetworkResultBodySuffix.Name = "NetworkResultBodySuffix";
            NetworkResultBodySuffix.AutoSize = true;
            NetworkResultBodySuffix.Font = new Font("Arial", 9.75f, FontStyle.Regular);
            NetworkResultBodySuffix.TabIndex = 220;
            NetworkResultBodySuffix.Text = "";

            NetworkResultBodySuffix1.Location = new System.Drawing.Point(20, 65);
            NetworkResultBodySuffix1.Name = "NetworkResultBodySuffix1";
            NetworkResultBodySuffix1.AutoSize = true;
            NetworkResultBodySuffix1.Font = new Font("Arial", 9.75f, FontStyle.Regular);
            NetworkResultBodySuffix1.TabIndex = 220;
            NetworkResultBodySuffix1.Text = "";

            NetworkResultForFirewallPortOpenStatus.Location = new System.Drawing.Point(18, 120);
            NetworkResultForFirewallPortOpenStatus.Name = "NetworkResultForFirewallPortOpenStatus";
            NetworkResultForFirewallPortOpenStatus.Size = new System.Drawing.Size(518, 40);
            NetworkResultForFirewallPortOpenStatus.AutoSize = false;
            NetworkResultForFirewallPortOpenStatus.Font = new Font("Arial", 9.75f, FontStyle.Regular);
            NetworkResultForFirewallPortOpenStatus.Text = "";
            // Green text for FirewallExceptionStatus, which is set only when there are entries.
            NetworkResultForFirewallPortOpenStatus.ForeColor = Color.Green;



            // Without the combined file-and-network option, the panel gets a general title. With
            // it, the backup note is shown unless the top label holds the success text, in which
            // case the title stays empty.
            if (!m_controller.m_bOptionFileAndNetwork)
            {
                NetworkResultSummaryTitle.Text = "Here's what we found:";
            }

            else
            if (this.TopLabel.Text != TOP_TEXT_SUCCESS)
            {
                // The note uses a smaller bold font than the general title.
                NetworkResultSummaryTitle.Font = new Font("Arial", 9.75f, FontStyle.Bold);
                NetworkResultSummaryTitle.Text = "Note: Be sure to run File Doctor again after restoring your backup";
            }

            // With no entries, the detail box, support link and firewall-status label are never
            // added to the panel.
            if (count == 0)
            {
                NetworkResultBody.Text = "\nEverything is set up correctly for accessing your company file from other \ncomputers on the network.";
            }
            else
            {
                if (!m_controller.m_bOptionFileAndNetwork)
                {
                    NetworkResultBody.Text = "\nRepair the following network problems ";
                    NetworkResultBodySuffix.Text = "\nbefore accessing your company file from";
                    NetworkResultBodySuffix1.Text = "other computers on the network.";

                }
                else
                {
                   
                    NetworkResultBody.Text = "\nRepair the following network problems ";
                    NetworkResultBodySuffix.Text = "\nbefore accessing your company file from";
                    NetworkResultBodySuffix1.Text = "other computers on the network.";
                }

                foreach (string res in m_NetworkResultDispParams)
                {
                    NetworkResultDetail.Size = new Size(NetworkResultDetail.Width, NetworkResultDetail.Height + 20);
                    NetworkResultPanel.Size = new Size(NetworkResultPanel.Width, NetworkResultPanel.Height + 20);
                    NetworkResultDetail.AppendText(res + Environment.NewLine);
                    Logger.WriteToFileInfo(res);
                    // The support link follows the bottom of the growing detail box; with 3
                    // entries it sits at 100 + 80 + 10 = 190.
                    NetworkResultSupportLink.Location = new Point(NetworkResultSupportLink.Location.X, NetworkResultDetail.Height + NetworkResultDetail.Location.Y + 10);
                    // The firewall-status label is placed 20 px above the support link's bottom
                    // edge, under the list.
                    NetworkResultForFirewallPortOpenStatus.Location = new Point(NetworkResultForFirewallPortOpenStatus.Location.X, NetworkResultSupportLink.Height + NetworkResultSupportLink.Location.Y - 20);
                }
                NetworkResultPanel.Size = new Size(NetworkResultPanel.Width, NetworkResultPanel.Height + 30);
                // FirewallExceptionStatus is shown only when at least one entry exists.
                NetworkResultForFirewallPortOpenStatus.Text = this.m_controller.NetworkCheckStatus.FirewallExceptionStatus;

                NetworkResultPanel.Controls.Add(this.NetworkResultForFirewallPortOpenStatus);
                NetworkResultPanel.Controls.Add(this.NetworkResultDetail);
                NetworkResultPanel.Controls.Add(this.NetworkResultSupportLink);

            }
            // Shrinks NoSuccessPanel to 200 px, the height at which the combined layout places the
            // result panel.
            NoSuccessPanel.Size = new System.Drawing.Size(570, 200);
            this.NoSuccessPanel.ResumeLayout(false);
            this.NoSuccessPanel.SuspendLayout();
            // Added to the form's own Controls, which is where RemoveNWResultsIfNeeded removes it
            // from.
            this.Controls.Add(NetworkResultPanel);
            this.NetworkResultPanel.ResumeLayout(false);
            this.NetworkResultPanel.SuspendLayout();

            // Network-only runs place the panel at the top, sized to the detail box plus 50 px.
            // With no entries that is 100 + 20 + 50 = 170, which ends above BottomPanel's designer
            // position of 250, so the window does not grow.
            if (!m_controller.m_bOptionFileAndNetwork)
            {
                int panelHeight = NetworkResultDetail.Location.Y;
                panelHeight += NetworkResultDetail.Height + 50;
                NetworkResultPanel.Size = new Size(570, panelHeight);
                NetworkResultPanel.Location = new Point(0, 0);
                // Example: with 10 entries the detail box is 220 px and the panel 100 + 220 + 50 =
                // 370 px, so the window grows by 370 − 250 = 120 px.
                m_resizeHeight = this.NetworkResultPanel.Height - this.BottomPanel.Location.Y;
            }
            else
            {
                // Combined runs place the panel below the 200 px result area. m_resizeHeight is
                // how far the panel's bottom passes BottomPanel; for example, a 240 px panel gives
                // 240 + 200 - 250 = 190.
                NetworkResultPanel.Location = new Point(0, 200);
                m_resizeHeight = this.NetworkResultPanel.Height + 200 - this.BottomPanel.Location.Y;
            }


            // Only a positive overlap grows the window. The same amount moves BottomPanel down,
            // and RemoveNWResultsIfNeeded later reverses both.
            if (m_resizeHeight > 0)
            {
                this.Size = new Size(this.Size.Width, this.Size.Height + m_resizeHeight);
                BottomPanel.Location = new Point(BottomPanel.Location.X, BottomPanel.Location.Y + m_resizeHeight);
            }

        }

        private void NetworkResultSummary_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Utilities.Util.OpenURL(NW_HELP_URL);
        }


        /// <summary>
        /// Holds the text for each Windows firewall state that ParseNetworkResultForDisplay
        /// reports.
        /// </summary>
        private Dictionary<FirewallStatus, string> m_firewallMessages;

        /// <summary>
        /// Holds a message and a colour, both given to the constructor.
        /// </summary>
        private class FirewallDisplay
        {
            public string Message { get; set; }
            public Color Colour { get; set; }

            public FirewallDisplay(string message, Color colour)
            {
                Message = message;
                Colour = colour;
            }
        }

        /// <summary>
        /// Initializes a Dictionary with all windows firewall messages
        /// </summary>
        private void InitWindowsFirewallMessages()
        {
            // A failure here is only logged, and GetWindowsFirewallMessage then falls back to its
            // general text.
            try
            {
                m_firewallMessages = new Dictionary<FirewallStatus, string>();
                // ICSEnabled, ExceptionsNotDefined and Unknown are the three states
                // ParseNetworkResultForDisplay asks for, so each has text here.
                m_firewallMessages.Add(FirewallStatus.ExceptionsNotDefined, "* Windows firewall is blocking QuickBooks");
                m_firewallMessages.Add(FirewallStatus.ICSEnabled, "* Windows firewall: Connection sharing not allowed");
                m_firewallMessages.Add(FirewallStatus.Unknown, "* Unable to check Windows firewall status.");
            }
            catch (Exception e)
            {
                Logger.WriteToLog("CYNORIXScreen InitWindowsFirewallMessages Exception: " + e.Message);
            }

        }

        /// <summary>
        /// Get the correct message for a FirewallResultwhich are windows firewall results.
        /// </summary>
        private string GetWindowsFirewallMessage(FirewallStatus result)
        {
            // The fallback covers statuses not in the map, and a map that failed to initialise.
            if (this.m_firewallMessages != null && this.m_firewallMessages.ContainsKey(result))
            {
                return this.m_firewallMessages[result];
            }
            else
            {
                return "* Unable to check Windows firewall confirguration.";
            }
        }
        /// <summary>
        /// Sets the heading without the colour and caption changes that SetResultLabel makes.
        /// </summary>
        private void SetLabelText(string topText, string diagResultText)
        {
            this.TopLabel.Text = topText;
            // An empty diagResultText leaves DiagnosisResultLabel unchanged.
            if (diagResultText.Length > 0)
            {
                this.DiagnosisResultLabel.Text = diagResultText;
            }
        }

        private void SetResultLabel(string topText, string cancelBtnText)
        {
            // Ordinal comparison: only the exact TOP_TEXT_SUCCESS text turns the heading green.
            if (topText.Equals(TOP_TEXT_SUCCESS))
            {
                this.TopLabel.ForeColor = Color.Green;

            }
            else
            {
                this.TopLabel.ForeColor = Control.DefaultForeColor;
            }
            this.TopLabel.Text = topText;
            // The caption set here decides what CancelBtn_Click sends on the new screen.
            this.CancelBtn.Text = cancelBtnText;


        }

        private void m_controller_ScreenChangeEvent(object o, ScreenChangeEventArgs e)
        {
            // Raised by the controller, possibly on a worker thread; SetScreen does the
            // marshalling.
            this.SetScreen(e.NextScreen);
        }

        /// <summary>
        /// The button's action is chosen from its caption, not from the current screen. NEXT_TEXT
        /// advances, CLOSE_TEXT closes, and any other caption cancels. DoScreenSpecificChanges and
        /// SetResultLabel set that caption, so changing a caption there also changes what this
        /// button does.
        /// </summary>
        private void CancelBtn_Click(object sender, EventArgs e)
        {
            if (this.CancelBtn.Text.Equals(NEXT_TEXT))//click next
            {
                // From QueryUserToShowNetworkResultsErr this test fails, and the click falls
                // through to NetworkCheckResult. Selecting either radio button first moves the
                // screen back to QueryUserToShowNetworkResults.
                if (this.m_controller.CurrentScreen == Screen.QueryUserToShowNetworkResults)
                {
                    // Set on every Next click from this screen, including one that only leads to
                    // the error variant.
                    m_controller.m_localHostNDT = true;
                    // NDTQueryRadioBtnYes is captioned "Workstation" and NDTQueryRadioBtnNo is
                    // captioned "Server". Yes therefore marks this machine as a workstation.
                    if (this.NDTQueryRadioBtnYes.Checked)
                    {
                        m_controller.m_NWCore.SetIsWorkStation(true);
                        // The Workstation answer is recorded before the request, so the diagnosis
                        // and ParseNetworkResultForDisplay both see it.
                        this.m_controller.NotifyUserAction(UserAction.DoNetworkDiagnosis);
                        // With the Server option disabled, the answer can no longer be switched on
                        // this screen.
                        this.NDTQueryRadioBtnNo.Enabled = false;

                    }
                    else if (this.NDTQueryRadioBtnNo.Checked)
                    {
                        m_controller.m_NWCore.SetIsWorkStation(false);
                        // The Server answer leaves both radio buttons enabled.
                        this.m_controller.NotifyUserAction(UserAction.DoNetworkDiagnosis);

                    }
                    else
                    {
                        // Reached only when neither option is checked.
                        ActualSetScreen(Screen.QueryUserToShowNetworkResultsErr);
                    }
                }
                else if(this.m_controller.CurrentScreen == Screen.SharingFolders)
                {
                    // The wait cursor stays on until Callback clears it for a network-only result,
                    // or until m_controller_TrackDataEvent clears it when upload is available.
                    Application.UseWaitCursor = true;
                    // The folder is shared only when a status exists, that status reports the
                    // folder as not yet shared, and Yes is chosen. Any other combination skips
                    // sharing.
                    if (m_controller.NetworkCheckStatus != null && !m_controller.NetworkCheckStatus.IsCompanyFileFolderShared && this.ShareFoldersRadioBtnYes.Checked)
                    {
                        Logger.WriteToLog("Sharing the company file");
                        // Here the controller shares the folder, and this handler starts no
                        // tracking itself.
                        this.m_controller.NotifyUserAction(UserAction.ShareCompanyFileFolder);
                    }
                    else
                    {
                        // Recording the folder as not shared, when there is a status, makes
                        // ParseNetworkResultForDisplay list it as unshared on a server. The
                        // tracking step then runs straight away.
                        if (m_controller.NetworkCheckStatus != null)
                            this.m_controller.NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        // Runs the same tracking step that the controller's TrackDataEvent would,
                        // here on the UI thread.
                        m_controller_TrackDataEvent();
                    }
                }
                else
                {
                    // Any other screen with a Next caption, including the error variant, asks for
                    // the network result.
                    this.m_controller.NotifyUserAction(UserAction.NetworkCheckResult);

                }

            }
            else
            {
                if (this.CancelBtn.Text.Equals(CLOSE_TEXT))
                {
                    this.m_controller.NotifyUserAction(UserAction.Close);

                }
                else
                {
                    // Any other caption, such as Cancel, sends Cancel.
                    this.m_controller.NotifyUserAction(UserAction.Cancel);
                }
            }

        }

        private void ResumeButton_Click(object sender, EventArgs e)
        {
            // The controller is told first, and the widgets are then reset here regardless of what
            // it does.
            this.m_controller.NotifyUserAction(UserAction.ResumeUpload);
            // The widgets are reset at 0 %, which keeps the progress bar hidden until the next
            // report.
            this.UpdateUploadWidgets(RESUME_UPLOAD, 0, "");
        }

        private void AcceptBtn_Click(object sender, EventArgs e)
        {
            // AcceptBtn is the Open New File button, shown only on the ProblemFixed screen.
            this.m_controller.NotifyUserAction(UserAction.AcceptFixed);
        }
        private void UseADRButton_Click(object sender, EventArgs e)
        {
            // The button is made visible only by the two backup-screen cases of
            // DoScreenSpecificChanges.
            this.m_controller.NotifyUserAction(UserAction.UseADR);
        }

        /// <summary>
        /// The same button submits the contact form on CustomerInformation and starts the upload on
        /// other screens. Fields are trimmed before they are sent. An invalid form only turns the
        /// message maroon; ValidateCustomerInfo has already set its text.
        /// </summary>
        private void UploadButton_Click(object sender, EventArgs e)
        {
            if (this.m_controller.CurrentScreen == Screen.CustomerInformation)
            {
                if (this.ValidateCustomerInfo())
                {
                    // The placeholders cannot reach this point, because validation rejects "First"
                    // and "Last".
                    CustomerData data = new CustomerData();
                    data.FirstName = this.FirstName.Text.Trim();
                    data.LastName = this.LastName.Text.Trim();
                    data.PhoneNumber = this.PhoneNumber.Text.Trim();
                    data.EmailID = this.EmailID.Text.Trim();
                    data.CaseID = this.CaseID.Text.Trim();
                    this.m_controller.NotifyUserAction(UserAction.UploadCustInfo, data);
                }
                else
                {
                    this.CustInfoMessage.ForeColor = Color.Maroon;
                }
            }
            else //this.m_controller.CurrentScreen == Screen.Upload
            {
                // On Upload, and on the rebuild-error screen that lists this button, the click
                // asks the controller to send the file.
                this.m_controller.NotifyUserAction(UserAction.UploadFile);
            }
        }

        /// <summary>
        /// A shown error is cleared before the dialog opens. SelectQBFile returns false only when
        /// it throws, so cancelling the dialog keeps the current text and shows no error.
        /// </summary>
        private void BrowseButton_Click(object sender, EventArgs e)
        {
            if (this.m_controller.CurrentScreen == Screen.FileSelectWithMessage)
            {
                this.SetScreen(Screen.FileSelect);
            }
            if (!this.SelectQBFile())
            {
                this.SetScreen(Screen.FileSelectWithMessage);
            }

        }

        /// <summary>
        /// An empty box shows the error screen. The message is set after the switch, so it replaces
        /// whatever FileSelectError held.
        /// </summary>
        private void DiagnoseButton_Click(object sender, EventArgs e)
        {
            string filename = this.CompanyFileComboBox.Text.Trim();
            if (filename.Length > 0)
            {
                // The controller decides the next screen, so this handler makes no switch on the
                // success path.
                this.m_controller.FileSelected(filename);
            }
            else
            {
                this.SetScreen(Screen.FileSelectWithMessage);
                // Set after SetScreen. On the UI thread the switch has already happened, so the
                // label shows this text.
                this.FileSelectError.Text = CHOOSE_FILE;
            }
        }

        /// <summary>
        /// Only the user name is required; an empty password is passed on as is. Both values are
        /// trimmed, so surrounding spaces in a password are dropped.
        /// </summary>
        private void LoginButton_Click(object sender, EventArgs e)
        {
            if (this.UserNameText.Text.Trim().Length > 0)
            {
                LoginInfo loginInfo = new LoginInfo(this.UserNameText.Text.Trim(), this.PasswordText.Text.Trim());
                // LoginInfo takes the user name first and the password second.
                this.m_controller.NotifyUserAction(UserAction.Login, loginInfo);
            }
            else
            {
                // The text is set before the switch, so the error screen shows it at once.
                this.LoginError.Text = "Please enter your QuickBooks administrator user name.";
                SetScreen(Screen.LoginWithMessage);
            }
        }

        private void Fix6130CheckBox_CheckedChanged(object sender, EventArgs e)
        {

            this.m_controller.NotifyUserAction(UserAction.ForceFix6130, this.Fix6130CheckBox.Checked);
        }
        private void FixDataSyncCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            this.m_controller.NotifyUserAction(UserAction.ForceFixDataSync, this.FixDataSyncCheckBox.Checked);
        }
        private void NetworkConnectivityCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.FullNDTRadioButton.Enabled = true;
            this.RemoteHostNDTButton.Enabled = true;
            this.LocalHostNDTButton.Enabled = true;



        }

        private void RemoteHostNDTButton_CheckedChanged(object sender, EventArgs e)
        {

            // Sends the new state on both check and uncheck, since CheckedChanged fires for each.
            this.m_controller.NotifyUserAction(UserAction.RemoteHostNDT, this.RemoteHostNDTButton.Checked);
        }

        private void CYNORIXScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including closes requested by the controller and by Shutdown.
            m_controller.CheckDataUpload();

        }

        /**
          * This method handles the global hotkey actions. For each form the applicable
          * hotkeys have to be set in the CYNORIXHotkeys class.
          */
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The controller is notified, and the key still goes on to base processing, so a
            // hotkey does not consume the keystroke. CYNORIXHotKeys decides which keys count on each
            // screen.
            if (this.m_hotKeys.Supported(this.m_controller.CurrentScreen, keyData))
            {
                // Example: Ctrl+Shift+B on ProblemFixed sends ViewBackupFolder, while on
                // FileSelect it is not supported and nothing is sent. Ctrl+Shift+L sends ViewLog
                // on any screen.
                this.m_controller.NotifyUserAction(this.m_hotKeys.GetAction(this.m_controller.CurrentScreen, keyData));

            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void NoOptionsSupportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The support links and UploadMessage's links all send the same NeedSupport action.
            this.m_controller.NotifyUserAction(UserAction.NeedSupport);
        }

        private void NoSuccessSupportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.m_controller.NotifyUserAction(UserAction.NeedSupport);
        }

        /// <summary>
        /// Same submission logic as UploadButton_Click.
        /// </summary>
        private void NoSuccessUploadLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (this.m_controller.CurrentScreen == Screen.CustomerInformation)
            {
                if (this.ValidateCustomerInfo())
                {
                    CustomerData data = new CustomerData();
                    data.FirstName = this.FirstName.Text.Trim();
                    data.LastName = this.LastName.Text.Trim();
                    data.PhoneNumber = this.PhoneNumber.Text.Trim();
                    data.EmailID = this.EmailID.Text.Trim();
                    data.CaseID = this.CaseID.Text.Trim();
                    this.m_controller.NotifyUserAction(UserAction.UploadCustInfo, data);
                }
                else
                {
                    this.CustInfoMessage.ForeColor = Color.Maroon;
                }
            }
            else
            {
                this.m_controller.NotifyUserAction(UserAction.UploadFile);
            }
        }

        /// <summary>
        /// Checks the fields in order and stops at the first problem, putting its message in
        /// CustInfoMessage and focus in that field. The gray placeholders "First" and "Last" count
        /// as empty. The phone number must be exactly 10 characters after trimming; the box's
        /// MaxLength is also 10.
        /// </summary>
        private bool ValidateCustomerInfo()
        {
            bool allFieldsValid = true;
            // Trimming applies only to the emptiness test; the placeholder test compares the raw
            // text.
            if (this.FirstName.Text.Trim().CompareTo("") == 0 || FirstName.Text.Equals("First"))
            {
                allFieldsValid = false;
                this.CustInfoMessage.Text = "Please enter your first name.";
                this.FirstName.Select();
            }
            else if (this.LastName.Text.Trim().CompareTo("") == 0 || LastName.Text.Equals("Last"))
            {
                allFieldsValid = false;
                this.CustInfoMessage.Text = "Please enter your last name.";
                this.LastName.Select();
            }
            else if (this.EmailID.Text.Trim().CompareTo("") == 0)
            {
                allFieldsValid = false;
                this.CustInfoMessage.Text = "Please enter your email address.";
                this.EmailID.Select();
            }
            else if (!Util.IsValidEmailAddress(this.EmailID.Text.Trim()))
            {
                allFieldsValid = false;
                this.CustInfoMessage.Text = "Email address entered is not in a valid format.";
                this.EmailID.Select();
            }
            else if (this.PhoneNumber.Text.Trim().Length != 10)
            {
                allFieldsValid = false;
                this.CustInfoMessage.Text = "Please enter your 10 digit phone number.";
                this.PhoneNumber.Select();
            }
            return allFieldsValid;
        }

        private void PhoneNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters pass through so Backspace and clipboard shortcuts still work;
            // every other non-digit is dropped.
            e.Handled = !char.IsDigit(e.KeyChar)
                        && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Starts the dialog where the box points. A folder opens with no name preselected, an
        /// existing file opens its folder with that file preselected, and anything else starts in
        /// the current directory. Returns false only if an exception occurs.
        /// </summary>
        private bool SelectQBFile()
        {

            bool ret = true;
            try
            {
                // With AddExtension off, a name typed without an extension is returned as it is.
                this.OpenCompanyFileDialog.AddExtension = false;
                // The same two extensions that CYNORIXScreen_Load accepts from the registry.
                this.OpenCompanyFileDialog.Filter = "QuickBooks Company Files|*.qbw;*.qba";
                if (Directory.Exists(this.CompanyFileComboBox.Text))
                {
                    this.OpenCompanyFileDialog.FileName = String.Empty;
                    this.OpenCompanyFileDialog.InitialDirectory =
                        this.CompanyFileComboBox.Text;
                }
                else if (File.Exists(this.CompanyFileComboBox.Text))
                {
                    FileInfo fi = new FileInfo(this.CompanyFileComboBox.Text);
                    this.OpenCompanyFileDialog.InitialDirectory =
                        fi.DirectoryName;
                    this.OpenCompanyFileDialog.FileName = fi.FullName;
                }
                else
                {
                    this.OpenCompanyFileDialog.FileName = String.Empty;
                    this.OpenCompanyFileDialog.InitialDirectory =
                        Directory.GetCurrentDirectory();
                }
                if (this.OpenCompanyFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.CompanyFileComboBox.Text = this.OpenCompanyFileDialog.FileName;
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        private void UploadMessage_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Fires for links that the rich text box detects in the upload detail text; each one
            // sends NeedSupport.
            this.m_controller.NotifyUserAction(UserAction.NeedSupport);
        }

        private void CheckConnectivityButton_Click(object sender, EventArgs e)
        {
            // An empty name is allowed and means this computer. Backslashes are stripped before
            // validation, so "\\HOST" becomes "HOST". An invalid name shows the error screen, and
            // no check is started.
            string hostname = HostNameTextBox.Text;
            if (hostname != null && hostname.Length > 0)
            {
                hostname = hostname.Replace(@"\", "");
                if (!Util.IsValidHostName(hostname))
                {
                    this.SetScreen(Screen.HostingServerWithErrMsg);
                    return;
                }
            }
            // HostSelected receives the stripped name trimmed, or an empty string, which means
            // this computer.
            m_controller.HostSelected(hostname.Trim());


        }

        private void NWSettingsHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.m_controller.NotifyUserAction(UserAction.FixAdvNetworkSharingOptions);
        }

        private void DataSyncDisableInfoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.m_controller.NotifyUserAction(UserAction.ShowDataSycDisableLink);
        }

        private void BackBtn_Click(object sender, System.EventArgs e)
        {
            // PreviousScreen holds only the screen before the last switch, so Back goes one level.
            ActualSetScreen(this.m_controller.PreviousScreen);
        }
        #endregion

        #region Templates Additons

        private void AdvancedStripButton_Click(object sender, System.EventArgs e)
        {
            // Switches directly, without SetScreen; toolbar clicks arrive on the UI thread.
            ActualSetScreen(Screen.Advanced);
        }

        private void ReadMeFileBtn_Click(object sender, EventArgs e)
        {
            this.m_controller.NotifyUserAction(UserAction.ViewReadMeFile);
        }

        private void NDTQueryRadioBtnNo_CheckedChanged(object sender, EventArgs e)
        {
            // Picking either option also returns from the error variant to the plain query screen.
            ActualSetScreen(Screen.QueryUserToShowNetworkResults);
        }

        private void NDTQueryRadioBtnYes_CheckedChanged(object sender, EventArgs e)
        {
            ActualSetScreen(Screen.QueryUserToShowNetworkResults);
        }

        private void CYNORIXScreen_Load(object sender, EventArgs e)
        {
            // TopMost keeps the window in front at start-up until it loses activation.
            this.TopMost = true;
            Logger.WriteToFileInfo("Checking for Admin Privileges");

            // The privilege result decides whether network checks can run. Non-admin and
            // undetermined users lose them. Admins still needing elevation relaunch the tool,
            // which ends this process.
            PREVILIAGE_TYPE PrivType = Util.CheckForAdminPrivileges(this.m_controller.IsOSVistaORHigherVer);
            switch (PrivType)
            {
                case PREVILIAGE_TYPE.ADMIN_USER_XP:
                    Logger.WriteToFileInfo("XP Admin User , network connectivity check available");
                    break;
                case PREVILIAGE_TYPE.ADMIN_USER_VISTAORHIGHER:
                    Logger.WriteToFileInfo("Admin UAC OFF OR Running with Elevated Priveleges,  network connectivity check available");
                    break;
                case PREVILIAGE_TYPE.NON_ADMIN_USER_XP:
                    this.m_controller.RunNDT = false;
                    // Only this case sets the flag that UpdateNetworkCheckOptionsBtns checks.
                    DisableNetworkCheck4XPNoAdmin = true;
                    Logger.WriteToFileInfo("XP Non Admin User , hence no network connectivity check ");
                    break;

                case PREVILIAGE_TYPE.NON_ADMIN_USER_VISTAORHIGHER:
                case PREVILIAGE_TYPE.STANDARDUSER:
                    this.m_controller.RunNDT = false;
                    Logger.WriteToFileInfo("Standard user with No Elevated Privileges hence no network connectivity check ");
                    break;
                case PREVILIAGE_TYPE.CANT_FIND:
                    Logger.WriteToFileInfo("could not determine the user permissions , hence no network connectivity check ");
                    m_controller.RunNDT = false;
                    break;

                case PREVILIAGE_TYPE.ADMIN_USERUACON:
                case PREVILIAGE_TYPE.ADMIN_USER_XP_ELAVATED_VAL:
                    Logger.WriteToFileInfo("UAC ON Restart tool");
                    // RestartTool ends the process only when NeedAdminProcess is set. Otherwise
                    // loading continues, with RunNDT left as it was.
                    RestartTool();
                    break;
            }
            // With no installation found, the network check is turned off as well.
            if (m_controller.NumberOfQuickBooks() == 0)
            {
                this.m_controller.RunNDT = false;
            }

            // Called only after RunNDT has been settled above.
            UpdateNetworkCheckOptionsBtns();
            RegistryKey subKey = null;
            string qbPath = null;

            // Compared case-insensitively in the loop below.
            string[] extensions = { ".qbw", ".qba" };

            // Opened read-only. A missing key leaves the list empty and ends loading here.
            subKey = Registry.CurrentUser.OpenSubKey(this.QbSubKey, false);
            if (subKey == null)
            {
                Logger.WriteToLog("Cannot open QB registry");
                return;
            }
            foreach (string valueName in subKey.GetValueNames())
            {
                // The as cast yields null for a value that is not a string, such as a DWORD, and
                // that value is skipped.
                string qbMappedPath = subKey.GetValue(valueName, null) as string;
                if (qbMappedPath != null)
                {
                    // Each value holds a path followed by '|' and more data; only the text before
                    // the first '|' is used. No '|', or one at position 0, yields no path.
                    qbPath = null;
                    int index = qbMappedPath.IndexOf('|');
                    if (index > 0)
                    {
                        // Example: "C:\Data\co.QBW|x" gives "C:\Data\co.QBW", which then matches
                        // ".qbw".
                        qbPath = qbMappedPath.Substring(0, index);
                    }
                    if (!String.IsNullOrEmpty(qbPath))
                    {
                        bool matched = false;
                        foreach (string ext in extensions)
                        {
                            // The assignment inside the condition is deliberate: the loop stops on
                            // the first matching extension, with matched still true. Matching
                            // ignores case, so "CO.QBW" matches ".qbw".
                            if (matched = qbPath.ToLower().EndsWith(ext.ToLower()))
                            {
                                break;
                            }
                        }

                        // At most 10 entries are added, and each one is an existing file with
                        // either extension.
                        if (matched && this.CompanyFileComboBox.Items.Count < 10 && File.Exists(qbPath))
                        {
                            // Entries follow the order of GetValueNames. After 10 are added, the
                            // remaining values are still read but not added.
                            this.CompanyFileComboBox.Items.Add(qbPath);
                        }
                    }
                }
            }
            // Reached only when the key was opened; the early return above handles a missing key.
            subKey.Close();
        }

        public void UpdateNetworkCheckOptionsBtns()
        {
            // Setting Checked on these boxes raises their CheckedChanged handlers whenever the
            // value changes, so the controller is told the stored flags as though the user had
            // clicked them.
            bool Fix6130 = false;
            bool FixDataSync = false;
            bool enableNetworkCheck = false;
            bool enableNetworkCheckLocalhost = false;
            bool enableNetworkCheckRemoteHost = false;
            bool cynorixNetworkOptionsIni = false;

            String version = String.Empty;
            // All seven values come back through out parameters, so the false initial values above
            // are always overwritten.
            m_controller.GetAdvancedFixFlags(out Fix6130, out FixDataSync, out enableNetworkCheckLocalhost
                        , out enableNetworkCheckRemoteHost, out cynorixNetworkOptionsIni, out enableNetworkCheck, out version);
            Fix6130CheckBox.Checked = Fix6130;
            FixDataSyncCheckBox.Checked = FixDataSync;

            if (DisableNetworkCheck4XPNoAdmin)//Ensure localhost checkbox is disabled for XP non-admin users
                LocalHostNDTButton.Enabled = enableNetworkCheckLocalhost;


            // Setting this raises FullNDTCheckedChanged when the value changes, which updates the
            // controller's mode flags.
            FullNDTRadioButton.Checked = !cynorixNetworkOptionsIni;


            // Applies to every user and comes after the XP case, so enableNetworkCheck decides the
            // final Enabled state.
            LocalHostNDTButton.Enabled = enableNetworkCheck;

            // The version string from the same call is shown at the top right of the file-select
            // panel.
            VersionLabel.Text = version;
        }
        //Method restarts the tool with Admin Privileges
        public void RestartTool()
        {
            // Does nothing unless NeedAdminProcess is set. "runas" asks Windows to start a new
            // elevated copy and requires UseShellExecute. If the user declines, Process.Start
            // throws and an error box is shown. Either way the current process is then killed, so
            // nothing after a RestartTool call runs.
            if (m_controller.NeedAdminProcess)
            {
                // The running assembly's own file path, so the same executable is started again.
                String CurrExePath = Assembly.GetExecutingAssembly().Location;
                ProcessStartInfo psi = new ProcessStartInfo(CurrExePath);
                psi.Verb = "runas";
                // The new copy starts in the current application's folder.
                psi.WorkingDirectory = Application.StartupPath;
                psi.ErrorDialog = true;
                psi.UseShellExecute = true;

                try
                {
                    // Returns once the new process has been launched; it does not wait for that
                    // process.
                    Process.Start(psi);
                    Logger.WriteToFileInfo("Tool re-launched with elevated Admin privileges ");
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, "Ask your administrator for 'administrative' permission and then try again.", TOOL_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.WriteToLog("Exception when starting the tool " + e.ToString());

                }
                //quit exsiting process
                Process.GetCurrentProcess().Kill();
                // WaitForExit after Kill holds this thread until the process has ended.
                Process.GetCurrentProcess().WaitForExit();
            }
        }



        /// <summary>
        /// Shows the shell folder browser modally. It returns an item list for the choice, or zero
        /// when the dialog is cancelled.
        /// </summary>
        [DllImport("Shell32.Dll")]
        private static extern IntPtr SHBrowseForFolder([In, Out] ManagedBROWSEINFO mBinf);



        /// <summary>
        /// Returns an HRESULT; on success Pidl receives an item list that the caller must free.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation", CharSet = CharSet.Auto)]
        private static extern uint SHGetSpecialFolderLocation(IntPtr hWnd, int nFolder, out IntPtr Pidl);

        /// <summary>
        /// Hides the caret of the window whose handle is passed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);

        private const int CSIDL_NETWORK = 18;

        /// <summary>
        /// Shows the shell's Browse for Computer dialog, rooted at the Network folder. Returns the
        /// chosen computer's display name, or null when that folder cannot be resolved or the
        /// dialog returns nothing.
        /// </summary>
        public string PopNetworkDisplay()
        {
            IntPtr pidlRoot = IntPtr.Zero;
            // Gets the item list of the Network folder for use as the dialog's root.
            uint hr = SHGetSpecialFolderLocation(IntPtr.Zero, CSIDL_NETWORK, out pidlRoot);

            // 0 is S_OK.
            if (hr == 0)
            {
                ManagedBROWSEINFO mbi = new ManagedBROWSEINFO();
                // The shell writes the chosen item's display name into this buffer.
                IntPtr pszPath = Marshal.AllocHGlobal(MAX_PATH); // allocate a string buffer for received path

                mbi.pidlRoot = pidlRoot;
                // The owner handle makes the dialog modal to this form.
                mbi.hwndOwner = this.Handle;
                // Zero means no browse callback is used.
                mbi.lpfn = 0;
                mbi.lpszTitle = "Please Select Machine:";
                mbi.ulFlags = 0x1000;  // BIF_BROWSEFORCOMPUTER

                // display the dialog
                IntPtr ptrRetVal = IntPtr.Zero;
                mbi.pszDisplayName = pszPath;
                ptrRetVal = SHBrowseForFolder(mbi);
                // Read before the buffer is freed. PtrToStringAnsi matches the ANSI form of the
                // call.
                string displayName = Marshal.PtrToStringAnsi(pszPath);
                Marshal.FreeHGlobal(pszPath);   // we're done with the string buffer
                // Both item lists belong to the caller, which frees them with the task allocator.
                Marshal.FreeCoTaskMem(pidlRoot);
                // Zero means the dialog was cancelled, and the name read above is not returned.
                if (ptrRetVal != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(ptrRetVal);
                    return displayName;  // the selected path
                }
            }
            return null;  // cancelled
        }

        // the following struct matches the one from commctrl.h BROWSEINFO
        [StructLayout(LayoutKind.Sequential)]
        private class ManagedBROWSEINFO
        {
            /// <summary>
            /// Sequential layout: field order and sizes must stay as in the native BROWSEINFO, or
            /// the shell reads the wrong fields. pszDisplayName points to the caller's MAX_PATH
            /// buffer; the LPStr title matches the ANSI marshalling DllImport uses by default for
            /// SHBrowseForFolder.
            /// </summary>
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpszTitle;
            public int ulFlags;
            public int lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        private void NetworkBrowseButton_Click(object sender, EventArgs e)
        {
            // Exceptions from the native dialog are logged, and the host name box is left
            // unchanged.
            try
            {
                // PopNetworkDisplay returns null on cancel or failure, and the host name box then
                // keeps its text.
                compName = PopNetworkDisplay();
                if (compName != null)
                {
                    HostNameTextBox.Text = compName;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception NetworkServerButton_Click: " + ex.Message);
            }
        }

        private void localHostNDTButton_CheckedChanged(object sender, EventArgs e)
        {
            // The caption is "Check Connectivity" while the option is checked and "Diagnose File"
            // otherwise.
            DiagnoseButton.Text = LocalHostNDTButton.Checked ? "Check Connectivity" : "Diagnose File";
            this.m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);
        }

        #region sketching mouse events

        /// <summary>
        /// A click clears the gray placeholder and switches to normal text colour; a box holding
        /// real text is left alone.
        /// </summary>
        private void FirstName_MouseDown(object sender, MouseEventArgs e)
        {
            if (!FirstNameEntered || FirstName.Text == "First")
            {
                // Clear raises TextChanged with an empty box, which sets FirstNameEntered to
                // false.
                FirstName.Clear();
                FirstName.ForeColor = SystemColors.WindowText;
            }
        }

        private void LastName_MouseDown(object sender, MouseEventArgs e)
        {
            if (!LastNameEntered || LastName.Text == "Last")
            {
                LastName.Clear();
                LastName.ForeColor = SystemColors.WindowText;
            }
        }

        private void LastName_TextChanged(object sender, EventArgs e)
        {

            // The placeholder text itself counts as nothing entered.
            if (LastName.TextLength == 0 || LastName.Text == "Last")
            {
                LastNameEntered = false;
                return;
            }

            LastNameEntered = true;		
        }

        private void LastName_MouseLeave(object sender, EventArgs e)
        {
            // Moving the pointer away restores the placeholder if nothing was entered, even while
            // the box has focus.
            if (!LastNameEntered)
            {
                // Setting the placeholder raises TextChanged, which keeps LastNameEntered false
                // because the text equals "Last".
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }
        }

        private void LastName_KeyDown(object sender, KeyEventArgs e)
        {
            // A keystroke into a box showing the placeholder clears it first, before the key's
            // character is inserted.
            if ((!LastNameEntered) || LastName.Text == "Last")
            {
                LastName.Clear();
                LastName.ForeColor = SystemColors.WindowText;
            }
        }

        private void LastName_KeyUp(object sender, KeyEventArgs e)
        {
            // After a key that leaves the box empty, such as Backspace, the first block puts the
            // placeholder back and the second removes it again. The box ends up empty, in normal
            // colour, while typing continues.
            if (!LastNameEntered)
            {
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }
            if (LastName.Text == "Last")
            {
                LastName.Clear();
                LastName.ForeColor = SystemColors.WindowText;
            }
        }

        private void FirstName_TextChanged(object sender, EventArgs e)
        {

            // Same rule as LastName_TextChanged, applied to the first-name box and its "First"
            // placeholder.
            if (FirstName.TextLength == 0 || FirstName.Text == "First")
            {
                FirstNameEntered = false;
                return;
            }

            FirstNameEntered = true;		
        }

        private void FirstName_MouseLeave(object sender, EventArgs e)
        {
            if (!FirstNameEntered)
            {
                // Setting "First" raises TextChanged, which keeps FirstNameEntered false.
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }
        }

        private void FirstName_KeyDown(object sender, KeyEventArgs e)
        {
            if ((!FirstNameEntered) || FirstName.Text == "First")
            {
                FirstName.Clear();
                FirstName.ForeColor = SystemColors.WindowText;
            }
        }

        private void FirstName_KeyUp(object sender, KeyEventArgs e)
        {
            // Same sequence as LastName_KeyUp.
            if (!FirstNameEntered)
            {
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }
            if (FirstName.Text == "First")
            {
                FirstName.Clear();
                FirstName.ForeColor = SystemColors.WindowText;
            }
        }
        private void LastName_Leave(object sender, EventArgs e)
        {
            // Leaving the box, by keyboard or by click, restores the placeholder when nothing was
            // typed.
            if (!LastNameEntered)
            {
                LastName.Text = "Last";
                LastName.ForeColor = SystemColors.ControlLight;
            }
        }
        private void FirstName_Leave(object sender, EventArgs e)
        {
            if (!FirstNameEntered)
            {
                FirstName.Text = "First";
                FirstName.ForeColor = SystemColors.ControlLight;
            }
        }
        #endregion

        private void FileDiagnosisButton_CheckedChanged(object sender, EventArgs e)
        {
            this.DiagnoseButton.Text = "Diagnose File";
            // CheckedChanged fires on both check and uncheck and neither is tested, so
            // m_RunCYNORIXOnly becomes true either way.
            this.m_controller.m_RunCYNORIXOnly = true;

        }
        #endregion

        private void label1_Click(object sender, EventArgs e)
        {

            // label1 and label6 sit at the same spot; each click swaps them and toggles the option
            // list.
            label1.Hide();
            label6.Show();
            // Hiding the flow panel hides the two network options and the two force-fix boxes
            // together.
            flowLayoutPanel1.Visible = false;
        }

        private void label6_Click(object sender, EventArgs e)
        {

            label6.Hide();
            label1.Show();
            flowLayoutPanel1.Visible = true;
        }

        private void LocalHostNDTCheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck. The mode flags change only on check, but the
            // controller is told the current state either way.
            this.DiagnoseButton.Text = "Check Connectivity";
            if (LocalHostNDTButton.Checked)
            {
                // Network-only mode: Callback then shows NDTOnlyResult, and the result panel uses
                // its general title and top placement.
                m_controller.m_bOptionFileAndNetwork = false;
                m_controller.m_bNDTResultOnly = true;
            }
            this.m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);

        }
        private void FullNDTCheckedChanged(object sender, EventArgs e)
        {
            this.DiagnoseButton.Text = "Diagnose File";
            if (FullNDTRadioButton.Checked)
            {
                // Combined mode: Callback shows the diagnosis screen, and the result panel sits
                // below the 200 px result area.
                m_controller.m_bOptionFileAndNetwork = true;
                m_controller.m_bNDTResultOnly = false;
            }
            // Reports LocalHostNDTButton's state, not this button's.
            this.m_controller.NotifyUserAction(UserAction.LocalHostNDT, LocalHostNDTButton.Checked);

        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void Fix6130ErrorChecked(object sender, EventArgs e)
        {

            // Wired to Fix6130CheckBox. It also runs when UpdateNetworkCheckOptionsBtns changes
            // Checked from the stored flag.
            this.m_controller.NotifyUserAction(UserAction.ForceFix6130, this.Fix6130CheckBox.Checked);
        }
        private void FixDataSyncErrorChecked(object sender, EventArgs e)
        {

            // Same for FixDataSyncCheckBox, including the change made by
            // UpdateNetworkCheckOptionsBtns.
            this.m_controller.NotifyUserAction(UserAction.ForceFixDataSync, this.FixDataSyncCheckBox.Checked);
        }

        private void CYNORIXScreen_Deactivate(object sender, EventArgs e)
        {
            // Dropping TopMost once the user switches away lets other windows cover the tool; Load
            // and BringAppFront turn it back on.
            this.TopMost = false;
        }

        private void CYNORIXScreen_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

    }
}
