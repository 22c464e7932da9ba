/*
 * Runs a desktop wizard that checks a company file: it answers user actions from the forms, runs
 * login, backup, diagnose and repair steps on one BackgroundWorker and network checks on a second,
 * and reaches the forms only through screen-change and status-message events. A shared action
 * field is set just before each RunWorkerAsync, and the completion handler reads it to pick the
 * next step, so the steps form a chain that ends in DoDiagnoseRepairCompleted or a login screen.
 * An upload runs on a thread-pool thread and saves its state so an interrupted transfer can
 * resume; a metadata record is then sent to obtain a case ID. A registration check on its own
 * thread decides which failure screens offer upload and whether closing waits for tracking data. A
 * tracker object collects counters and before-and-after network values for the whole session.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Net;
using System.Reflection;

// Include libraries
using Utilities;
using DBRepairCore;
using TorvaNix;

namespace DBRepairTool
{
    /// <summary>
    /// One instance holds all session state: the selected file, the worker step in progress, the
    /// repair and login results, the upload progress and the tracker. Every handler reads and
    /// writes these fields directly, so a step depends on what earlier steps left behind.
    /// </summary>
    class Controller
    {
        /// <summary>
        /// Raised by DoOpenQuickBooksInstance and by DoADRInvocation once a recovered copy exists.
        /// UpdateProgress reads it only on the two ADR failure screens.
        /// </summary>
        private bool ShowMsgBox;
        /// <summary>
        /// Supplies localized texts by key, such as FILE_IN_USE, NO_INTERNET and the SLOW_INTERNET
        /// lines used by the upload code.
        /// </summary>
        private Strings m_strings;

        /// <summary>
        /// These paths are static and stay empty until the constructor builds them from the
        /// start-up folder, the executing assembly's folder or the APPDATA variable. Each new
        /// Controller overwrites them.
        /// </summary>
        private static string CONFIG_INI_FILE = string.Empty;
        private static string INI_FILE = string.Empty;
        private static string INI_LOG = string.Empty;
        private static string INI_FILE_NAME = string.Empty;
        private static string UPLOAD_LOG = string.Empty;
        private static string INI_TEMP = string.Empty;
        private static string NETWORKDIAG_INIFILE = string.Empty;

        /// <summary>
        /// GetCaseIDMessage builds the message in the order part 1, case ID, part 2, the customer's
        /// email address, part 3.
        /// </summary>
        private static string AFTER_UPLOAD_SUCCESS1 = "Thank you! We've received your company file.\n Please note your Case ID: ";
        private static string AFTER_UPLOAD_SUCCESS2 = " We've sent an email to ";
        private static string AFTER_UPLOAD_SUCCESS3 = " with details about what to do next. An agent will contact you shortly.";

        /// <summary>
        /// Status texts sent through UpdateProgress. Where each one shows depends on CurrentScreen
        /// at the moment it is sent.
        /// </summary>
        private static string BACK_UP = "Copying company file for analysis...";
        private static string REPAIR_LOGIN = "Repairing company file login...";
        private static string LOGIN = "Trying to log in to the company file...";
        private static string DIAGNOSE = "Diagnosing company file...";
        private static string REPAIR = "Repairing company file...";
        private static string DIAGNOSE_AFTER_REPAIR = "Diagnosing company file after repair...";
        private static string CHECKING_NETWORK = "Checking connectivity set up of computer hosting QuickBooks...";
        private static string CHECKING_NETWORK_LOCAL = "Checking connectivity set up for hosting QuickBooks...";
        private static string FILE_SELECT_ERROR = "Please choose a valid QuickBooks file (with the extension .QBW or .QBA).";
        private static string FILE_SELECT_NOFILE_ERROR = "Sorry, we can't find the file you've chosen. Please check if the file exists.";
        private static string RESUME_UPLOAD = "Click Resume to continue uploading your file.";
        /// <summary>
        /// The not-installed message starts with NO_MATCHING_QB, then an optional edition and a
        /// year, then NO_MATCHING_QB2 when a recovered copy is involved or NO_MATCHING_QB3 when the
        /// selected file is.
        /// </summary>
        private static string NO_MATCHING_QB = "Sorry, we could not find an installation of ";
        private static string NO_MATCHING_QB2 = " on your computer, to open the copy with.\n\n Note: You can try to open your QuickBooks company file manually.";
        private static string NO_MATCHING_QB3 = " on your computer, to open the new company file with.\n\n Note: You can try to open your QuickBooks company file manually.";
        private static string QB_RUNNING_ALREADY = "Sorry, we can't open your QuickBooks file copy as another instance of QuickBooks is already running. Please close QuickBooks and try again.";
        private static string ADR_INVOCATION_ERROR = "Sorry, we've run into a problem recovering your QuickBooks file copy. Please try again later.";

        private const string SUPPORT_URL = "http://support.example/Support/ContactUsPhoneList.aspx";
        private const string OPEN_QUICKBOOKS_MANUALLY = "Please try opening your company file in QuickBooks";
        /// <summary>
        /// Counts repair passes started after a failed diagnose and is compared against
        /// MAX_REPAIR_RETRIES in the DIAGNOSE completion branch.
        /// </summary>
        private int m_repairCounter = 0;
        private const int MAX_REPAIR_RETRIES = 3;
        private const string DataSyncInfoLink = "http://support.example/Support/Articles/HOW12651";
        private const string NW_QB_NOT_INSTALLED = "Sorry, network diagnosis has not run. You must have QuickBooks installed to use this feature.";
        private const string NW_NOT_ADMIN_USER = "Sorry, network diagnosis has not run. You must log in as an administrator on this computer to use this feature";
        /// <summary>
        /// Added on a new line after the localized FILE_IN_USE text whenever CanUploadOrResumeFile
        /// returns false, which includes the size checks in DoPreUploadCheck.
        /// </summary>
        private const string FILE_INUSE_ERRMSG = "or \n The company file choosen is over network path and is readonly "; 
        /// <summary>
        /// QBServersCheck fills the placeholder with each key of the server list to get the service
        /// name.
        /// </summary>
        public const string DB_SERVICE_NAME = "QuickBooksDB{0}";
        /// <summary>
        /// When this is false and a host-only mode is set, DoShowDiagnosisScreen skips the file
        /// result screens. This class only reads the flag.
        /// </summary>
        public bool m_bOptionFileAndNetwork = true;
        /// <summary>
        /// Read only to log its value before each TrackDataEvent. This class never assigns it.
        /// </summary>
        public bool m_bNDTResultOnly = false;
        #region properties
        /// <summary>
        /// UpdateProgress and DoCancel choose their branch from this value. In this class it is set
        /// only to Screen.None in the constructor, because GoToScreen just raises
        /// ScreenChangeEvent.
        /// </summary>
        public Screen CurrentScreen { get; set; }
        public Screen PreviousScreen { get; set; }
        /// <summary>
        /// Set by FileSelected and then rewritten by GetQualifiedFileName to its UNC or retried
        /// form. Every file step reads it: backup, login, diagnose, upload and folder sharing.
        /// </summary>
        public string CompanyFileFullPath { get; set; }
        /// <summary>
        /// Read from INI_FILE in the constructor and passed to Util.SaveState together with the
        /// current path when the tool closes.
        /// </summary>
        public string LastCheckedCompanyFile { get; set; }
        /// <summary>
        /// Set by HostSelected and handed to the network core only in the remote-host and
        /// local-host modes.
        /// </summary>
        public string HostName { get; set; }
        /// <summary>
        /// True when the constructor finds the current user needs elevated privileges for network
        /// diagnosis.
        /// </summary>
        public bool NeedAdminProcess { get; set; }
        /// <summary>
        /// Holds the problem and solution texts joined by a space. It is set only for "Rebuild"
        /// errors in ShowMissingNameListFixScreens.
        /// </summary>
        public string DiagResMissingNames { get; set; }
        /// <summary>
        /// Filled once in the constructor from the network core.
        /// </summary>
        public bool IsOSVistaORHigherVer { get; set; }
        #endregion
        
        #region events
        /// <summary>
        /// ScreenChangeEvent and StatusMessageChangeEvent are raised through the On methods, which
        /// check for subscribers first. The other events are called directly at the points where
        /// they are needed.
        /// </summary>
        public event ScreenChangeEventHandler ScreenChangeEvent;
        public event StatusMessageChangeEventHandler StatusMessageChangeEvent;
        public event CloseApplicationEventHandler CloseAppEvent;
        public event BringApplicationToFrontEventHandler BringAppFrontEvent;
        public event NetworkDiagnosisMsgChangeEventhandler NWDiagMsgChangeEvent;
        public event UpdateTrackingHandler TrackDataEvent;
        public event CloseBtnGrayOutEventHandler CloseBtnGrayOutEvent;
        #endregion

        /// <summary>
        /// Holds the boxed int from the LOGIN step; -103, 1 and 0 are the values the completion
        /// handler acts on.
        /// </summary>
        private int m_validateLoginResult;
        private int m_repairLoginErrorCode;
        /// <summary>
        /// These two flags choose the result screen in DoShowDiagnosisScreen. They are set along
        /// the worker chain and never cleared in this class.
        /// </summary>
        private bool m_issueDetected;
        private bool m_issueRepaired;
        /// <summary>
        /// Set on a successful login or login repair. GetFileMetaData reads the file GUID and
        /// database version only when it is true.
        /// </summary>
        private bool m_loginSuccess;
        /// <summary>
        /// Once a backup succeeds, a later successful login goes straight to diagnose without
        /// copying the file again.
        /// </summary>
        private bool m_backupDone;
        /// <summary>
        /// Set by the ForceFix6130 action and passed to RepairCompanyFile on each repair pass.
        /// </summary>
        private bool m_forceFix6130;
        /// <summary>
        /// Mirrors the value given to SetColumnReorderStat so that GetAdvancedFixFlags can report
        /// it back to the form.
        /// </summary>
        private bool m_forceDayaSyncFix;

        #region progress related variables
        /// <summary>
        /// A single worker shared by every file step. Its handlers are attached once in
        /// InitBackgroundWorker.
        /// </summary>
        private BackgroundWorker m_primaryBackgroundWorker;
        /// <summary>
        /// Names the step the primary worker is running. DoWork and RunWorkerCompleted both branch
        /// on it, and DoDiagnose reads its old value before overwriting it.
        /// </summary>
        private BackgroundAction m_backgroundAction;

        // This variable stores the result of the repair process.
        private string m_diagnoseOrRepairResult = "NotSet";
        #endregion
        
        /// <summary>
        /// Set from the Login action's argument. An argument of another type leaves it null.
        /// </summary>
        private Utilities.LoginInfo m_loginInfo;

        /// <summary>
        /// Created inside the constructor's inner try. If the constructor there throws, it stays
        /// null.
        /// </summary>
        private DBRepairCore.DBRepairCore m_DBCore;

        /// <summary>
        /// Passed to ValidateUserIdPwd. It points at UpdateProgressToLog, so core status goes only
        /// to the log.
        /// </summary>
        public DBRepairCore.DBRepairCore.StatusUpdater m_statusUpdateDelegate;
        /// <summary>
        /// Set by the constructor to the not-admin or not-installed text.
        /// </summary>
        private string m_extraNetworkDiagnoseMsg = string.Empty;

        #region signals to decide if the diagnose or repair needs to be done through the network Access flow
        /// <summary>
        /// Starts true and is turned off by the constructor for a missing install or a non-admin
        /// user who needs no elevation. It is also turned off by the RunNDT action, or by file
        /// selection when m_RunCYNORIXOnly is set.
        /// </summary>
        public bool RunNDT { get; set; }
        /// <summary>
        /// The RemoteHostNDT and LocalHostNDT actions set these. They choose whether network
        /// diagnosis targets a remote host, the local host only, or the file's own location.
        /// </summary>
        public bool m_remoteHostNDT = false;
        public bool m_localHostNDT = false;

        #endregion

        #region network access related variables
        /// <summary>
        /// Created in the constructor and again by DoDiagnoseNetworkConnectivity if it is null. The
        /// constructor's admin checks and all network steps use it.
        /// </summary>
        public NetworkRepairCore.NetworkRepair m_NWCore = null;
        /// <summary>
        /// Null until the constructor creates one for an admin or install problem, or until a
        /// network worker pass stores its result. Several readers treat null as "no check yet".
        /// </summary>
        public NetworkRepairCore.NetworkConnectivityStatus NetworkCheckStatus { get; set; }
        
        /// <summary>
        /// The second BackgroundWorker, used only for the test and repair network passes. It has no
        /// progress handler.
        /// </summary>
        private BackgroundWorker m_networkBackgroundThread;
        private NetworkAction m_networkAction;
        /// <summary>
        /// Set by the network DoWork from the result of QBServersCheck.
        /// </summary>
        private bool bAllServersRunning;
        public bool ShowNDTResult { get; set; }
        #endregion

        #region upload related variables
        /// <summary>
        /// Drives DoCancel during an upload and decides how a late cancel or completion status is
        /// handled in UpdateUploadProgress.
        /// </summary>
        public UploadState m_currentUploadState = UploadState.NOT_STARTED;
        /// <summary>
        /// A new transfer object is created by each DoFileUpload call. DoCancel and SaveUploadData
        /// use the most recent one.
        /// </summary>
        private FileTransferUpload m_ftu;
        /// <summary>
        /// Upload state kept in a file. A FileOffset above zero means an earlier transfer can
        /// resume with its saved session ID and customer data.
        /// </summary>
        private TorvaNix.UploadDataState m_uploadInfo;
        /// <summary>
        /// Comes from the customer information form, or from the saved upload state on resume. The
        /// case message and metadata record read the email and name fields from it.
        /// </summary>
        private CustomerData m_custData;
        private FileMetaData m_fileMetaData;
        private string m_CFDirPath = string.Empty;
        /// <summary>
        /// Created on first use by DoADRCheck for the file selected at that time, and kept for the
        /// rest of the session.
        /// </summary>
        private AutoDataRecovery m_adr;

        /// <summary>
        /// Filled by GetFileData after a successful backup and login. They feed both the tracker
        /// and the upload metadata.
        /// </summary>
        private string m_fversion = string.Empty;
        private string m_rnumber = string.Empty;
        private string m_qbFlavour = string.Empty;

        /// <summary>
        /// Empty until DoMetaDataUpload stores the ID the service returns. An empty value means
        /// GetCaseIDMessage returns an empty message.
        /// </summary>
        private string m_caseId = "";

        private QBRegInfo m_qbRegInfo;
        /// <summary>
        /// Written by the registration thread. isUploadAvailable and the failure-screen choices
        /// read IsValid from it.
        /// </summary>
        private QBRegInfo.ValidationResult m_registrationValidation;
        #endregion

        /// <summary>
        /// Static, so the launch-tracking client created by the latest constructor replaces any
        /// earlier one.
        /// </summary>
        private static Utilities.CYNORIXUploadDataToQuickBase.CYNORIXUploadDataToQuickbase cynorixUploadData;

        /// <summary>
        /// Compared in lower case against the end of the selected path in FileSelected.
        /// </summary>
        private string[] m_supportedFileTypes = { ".qbw", ".qba" };

        /// <summary>
        /// Collects counters, results and network values during the session. UpdateTrackingData and
        /// DataUpload send them.
        /// </summary>
        public CleanSheetTracker m_tracker = null;
        private bool m_trackData = false;
        /// <summary>
        /// Counts installed product versions. Several methods recreate it if it is null before
        /// reading NumberOfQBVersions.
        /// </summary>
        public QBProducts m_qbProducts = null;
        /// <summary>
        /// When true, selecting a file outside local-host mode turns RunNDT off, so the file flow
        /// ends without the network results query.
        /// </summary>
        public bool m_RunCYNORIXOnly = false;
        #region Constructor and Destructor
        /// <summary>
        /// Order matters here: the paths come before the INI files are created, the network core
        /// before the admin checks, and the product count before the no-install override. Most
        /// setup sits in one outer try, so an exception skips every later step and leaves those
        /// fields unset.
        /// </summary>
        public Controller()
        {
            try
            {
                try
                {
                    // Launch tracking has its own try, so a failure to reach the tracking service
                    // is logged and startup continues.
                    cynorixUploadData = new Utilities.CYNORIXUploadDataToQuickBase.CYNORIXUploadDataToQuickbase();
                    cynorixUploadData.LogToolLaunchAndFeedbackToQuickbaseAsync("ToolLaunched", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),"LaunchCount");
                }
                catch (Exception x)
                {
                    Logger.WriteToLog("CYNORIXUploadData: " + x.ToString());
                }

                NetworkCheckStatus = null;
                NeedAdminProcess = false;
                RunNDT = true;
                HostName = string.Empty;

                // Some paths use Application.StartupPath and others use the folder of the
                // executing assembly. They can point at different folders when the tool is hosted
                // differently.
                INI_FILE = Application.StartupPath + @"\QBDBDiagnostics.ini";
                INI_LOG = Application.StartupPath + @"\QBHistory.ini";

                // The upload log goes under the roaming APPDATA folder, so it stays outside the
                // tool's folder.
                UPLOAD_LOG = Environment.GetEnvironmentVariable("APPDATA") + @"\CYNORIXUpload.log";

                string exeFolder = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
                INI_FILE_NAME = exeFolder + @"\QBDBDiagnosticTool.ini";
                INI_TEMP = Application.StartupPath + @"\Temp.txt";
                CONFIG_INI_FILE = Application.StartupPath + @"\Config.ini";
                NETWORKDIAG_INIFILE = exeFolder + @"\QBConnTool.ini";

                // Both files are created empty so that later reads and saves find them present.
                if (!File.Exists(INI_FILE))
                {
                    StreamWriter st = new StreamWriter(INI_FILE);
                    st.Close();
                }

                if (!File.Exists(INI_LOG))
                {
                    StreamWriter sw = new StreamWriter(INI_LOG);
                    sw.Close();
                }

                // The upload state object is given its log path before any upload or resume reads
                // it.
                m_uploadInfo = new UploadDataState();
                m_uploadInfo.LogFile = UPLOAD_LOG;

                m_fileMetaData = new FileMetaData();

                // Both delegates are bound here. m_statusUpdateDelegate goes to the core login
                // call; m_DelegateUpdateStatus is exposed publicly.
                m_statusUpdateDelegate = new DBRepairCore.DBRepairCore.StatusUpdater(UpdateProgressToLog);
                m_DelegateUpdateStatus = new UpdateStatus(UpdateUploadProgress);

                m_qbProducts = new QBProducts();

                // The product count is read once here. The no-install check below and the network
                // flags depend on it.
                Logger.WriteToFileInfo("No. of QuickBooks products installed on system = " + m_qbProducts.NumberOfQBVersions);

                m_NWCore = new NetworkRepairCore.NetworkRepair();
                m_NWCore.iniFile = NETWORKDIAG_INIFILE;

                // Until the core is created this property stays false.
                IsOSVistaORHigherVer = m_NWCore.IsOSVistaHigher();
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // A non-admin user disables diagnosis only when elevation is not required. An
                // admin without the needed privileges keeps RunNDT and only records whether
                // elevation is needed.
                if (!m_NWCore.IsAdminUser())
                {
                    // For a non-admin user, a fresh status with IsAdminUser false makes
                    // GetAdvancedFixFlags report the network check as disabled.
                    m_extraNetworkDiagnoseMsg = NW_NOT_ADMIN_USER;
                    NetworkCheckStatus = new NetworkRepairCore.NetworkConnectivityStatus();
                    NetworkCheckStatus.IsAdminUser = false;
                    Logger.WriteToFileInfo(NW_NOT_ADMIN_USER);
                    NeedAdminProcess = m_NWCore.IsEelevatedAdminPreviliageReq();
                    RunNDT = !NeedAdminProcess;
                }
                else if(!m_NWCore.IsAdminPvgUser())
                {
                    Logger.WriteToLog("The User is an admin user now check if he has system privileges.");
                    // An admin without the extra privilege gets a status with IsAdminUser true, so
                    // the advanced screen keeps the network check enabled.
                    NetworkCheckStatus = new NetworkRepairCore.NetworkConnectivityStatus();
                    NetworkCheckStatus.IsAdminUser = true;
                    NeedAdminProcess = m_NWCore.IsEelevatedAdminPreviliageReq();
                }
                Logger.WriteToLog("Is Admin Previliage required? " + NeedAdminProcess);
                // When no QuickBooks product is installed, this overrides the admin checks above
                // and always disables network diagnosis.
                if (m_qbProducts.NumberOfQBVersions == 0)
                {
                    m_extraNetworkDiagnoseMsg = NW_QB_NOT_INSTALLED;
                    NetworkCheckStatus = new NetworkRepairCore.NetworkConnectivityStatus();
                    NetworkCheckStatus.IsQBInstalled = false;

                    //its the upload flow, so just warn and do not run NDT
                    RunNDT = false;
                    Logger.WriteToLog("No QB Instances found, Network Fixes are disabled");
                    Logger.WriteToFileInfo(NW_QB_NOT_INSTALLED);
                }

                // Each worker is created once and gets its handlers attached once. Attaching them
                // again would run every handler twice per step.
                m_primaryBackgroundWorker = new BackgroundWorker();
                InitBackgroundWorker();

                m_networkBackgroundThread = new BackgroundWorker();
                InitNetworkBackgroundThread();
                m_tracker = new CleanSheetTracker();
                
                // A default result exists before the registration thread starts, so
                // isUploadAvailable has an object to read from the first moment.
                m_registrationValidation = new QBRegInfo.ValidationResult();
                m_strings = new Strings();
                CurrentScreen = Screen.None;
                try
                {
                    // This inner try only logs a failure to read the last file or to create the
                    // core, and then lets the registration check start.
                    LastCheckedCompanyFile = Util.GetLastCF(INI_FILE);
                    m_DBCore = new DBRepairCore.DBRepairCore();
                    m_tracker.ToolVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    // QFDMode is 3 here and after the RunNDT action, 1 after RemoteHostNDT, 2
                    // after LocalHostNDT, and 0 once network diagnosis is started.
                    m_tracker.QFDMode = 3;
                }
                catch (Exception x)
                {
                    Logger.WriteToLog("Exception in Controller(), " + x.ToString());
                    Logger.WriteToLog("Aborting loading of QuickBooks Company File Diagnostics Tool!");
                }

                // Registration checking starts last and runs in parallel with the rest of the
                // session.
                DoLicenseValidation();
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception while creating Main Form" + e.ToString());
            }
        }


        /// <summary>
        /// DoWork picks the step, RunWorkerCompleted chains to the next one, and ProgressChanged
        /// forwards any reported text to the diagnose screen.
        /// </summary>
        private void InitBackgroundWorker()
        {
            m_primaryBackgroundWorker.DoWork += new DoWorkEventHandler(m_primaryBackgroundWorker_DoWork);
            m_primaryBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_primaryBackgroundWorker_RunWorkerCompleted);
            m_primaryBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(m_primaryBackgroundWorker_ProgressChanged);
        }

        /// <summary>
        /// Runs on a pool thread and boxes each core result into e.Result: a bool for BACKUP, an
        /// int for LOGIN and REPAIRLOGIN, and a string for DIAGNOSE and REPAIR. The completion
        /// handler casts according to the same action.
        /// </summary>
        private void m_primaryBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The action field is read on the worker thread and is set just before
				// RunWorkerAsync on the UI thread. It must not change while a step is running,
				// because the completion switch relies on the same value.
				if (m_backgroundAction == BackgroundAction.BACKUP)
				{
					// The copy is made from the current CompanyFileFullPath, so the path must
					// already be qualified when the backup starts.
					e.Result = Util.CreateCompanyFileBackup(CompanyFileFullPath);
				}
				else if (m_backgroundAction == BackgroundAction.LOGIN)
				{
					// The credentials come from m_loginInfo. If that is null, the property read
					// throws, and the catch below leaves the result null.
					e.Result = m_DBCore.ValidateUserIdPwd(m_statusUpdateDelegate, CompanyFileFullPath, m_loginInfo.UserName, m_loginInfo.Password);
				}
				else if (m_backgroundAction == BackgroundAction.DIAGNOSE)
				{
					e.Result = m_DBCore.DiagnoseFileProblem(CompanyFileFullPath);
				}
				else if (m_backgroundAction == BackgroundAction.REPAIRLOGIN)
				{
					e.Result = m_DBCore.RepairLogin();
				}
				else if (m_backgroundAction == BackgroundAction.REPAIR)
                {
                    e.Result = m_DBCore.RepairCompanyFile(m_forceFix6130);
                }
			}
			catch (Exception ex)
			{
				// Logging here leaves e.Result unset. The completion handler treats that null as
				// an unrepaired problem.
				Logger.WriteToLog(ex.ToString());
			}
		}

        /// <summary>
        /// Forwards text from a progress report to the diagnose-and-repair status area.
        /// </summary>
        private void m_primaryBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string logMessage = e.UserState as string;
            UpdateUIMessage(UpdateState.DiagnoseRepair, logMessage);
        }

        /// <summary>
        /// Runs on the synchronization context of the thread that started the worker. Each branch
        /// either starts the next worker step, which is allowed because the worker is no longer
        /// busy, or ends the flow.
        /// </summary>
        private void m_primaryBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				// A core call that threw left no result (DoWork only logs it): the check then
				// ends as a problem that was not repaired.
				if (e.Result == null)
				{
					m_issueDetected = true;
					m_issueRepaired = false;
					DoDiagnoseRepairCompleted();
					return;
				}
				// Example chain for a good login on a fixable damaged file: LOGIN 1, BACKUP true,
				// DIAGNOSE "Failed", REPAIR "Success", DIAGNOSE passes, then
				// DoDiagnoseRepairCompleted.
				switch (m_backgroundAction)
				{
					// The unboxing cast assumes DoWork stored an int.
					case BackgroundAction.LOGIN: m_validateLoginResult = (int)e.Result;

						// The login codes are -103 for bad credentials, 1 for success and 0 for a
						// login problem. Any other value matches no case and the flow stalls
						// silently.
						switch (m_validateLoginResult)
						{
							case -103:
							{
								Logger.WriteToFileInfo("Invalid Username and password " + m_tracker.Result);
								// No step is queued after this, so the worker stays idle until the
								// user submits new credentials through the Login action.
								GoToScreen(Screen.LoginWithMessage);
							}
							break;

							case 1:
							{
								// The diagnose screen is requested before the next step starts, so
								// the step's status text goes to that screen.
								m_loginSuccess = true;
								GoToScreen(Screen.DiagnoseRepair);

								// After a good login the backup runs first if it has not run yet.
								// The BACKUP completion then continues with diagnose, so diagnose
								// always follows a finished backup.
								if (!m_backupDone)
								{
									DoBackup();
								}
								else
								{
									DoDiagnose();
								}
							}
							break;

							case 0:
							{
								m_issueDetected = true;
                                m_tracker.ProblemFound += 1;
								// The tracking result is captured only the first time, so later
								// diagnose or repair passes never overwrite the first problem
								// string.
								if (m_tracker.Result.Length == 0)
									m_tracker.Result = m_DBCore.GetResultForTracking();
								// A login problem counts as a detected issue whether or not it can
								// be repaired.
								GoToScreen(Screen.DiagnoseRepair);
								if (m_DBCore.IsFileFixable())
								{
									Logger.WriteToFileInfo("file has Login problem " + m_tracker.Result + " and can be repaired");
									DoRepairLogin();
								}
								else
								{
									Logger.WriteToFileInfo("Login issue with the file " + m_tracker.Result + " cannot repair file. ");
									m_issueRepaired = false;
									DoDiagnoseRepairCompleted();
								}
							}
							break;
						}

						break;

					// The cast to bool assumes CreateCompanyFileBackup returned a bool. A failed
					// backup skips diagnose and repair entirely and jumps straight to completion.
					case BackgroundAction.BACKUP: m_backupDone = (bool)e.Result;
						
						if (m_backupDone)
						{
							if (m_loginSuccess)
							{
								DoDiagnose();
								// GetFileData fills the version, release and flavour fields that
								// the tracker and a later upload read.
								GetFileData();
							}
							else
							{
								// If backup succeeds without a good login, a login repair is
								// attempted only when the core reports the file fixable.
								if (m_DBCore.IsFileFixable())
								{
									DoRepairLogin();									
								}
								else
								{
									DoDiagnoseRepairCompleted();
								}
							}
						}
						else
						{
							DoDiagnoseRepairCompleted();
						}
						break;

					// The result is the int from RepairLogin.
					case BackgroundAction.REPAIRLOGIN: m_repairLoginErrorCode = (int)e.Result;

						// These repair-login codes mirror the login codes. Any other value leaves
						// the flow with no next step.
						switch (m_repairLoginErrorCode)
						{
							// -103 sends the user back to the login screen with its message, the
							// same as a failed login.
							case -103:

								GoToScreen(Screen.LoginWithMessage);						
								break;

							// After a repaired login, DoDiagnose sees REPAIRLOGIN as the previous
							// action and shows the after-repair status text.
							case 1:
								Logger.WriteToFileInfo("login issue is fixed with the File" + m_repairLoginErrorCode.ToString() + "now file can be diagnosed for the errors ");
								m_loginSuccess = true;								
								m_issueRepaired = true;
                                m_tracker.ProblemFixed += 1;
								DoDiagnose();
								break;

							case 0:
								Logger.WriteToFileInfo("login issue with the File tool cannot repair the file error code= " + m_repairLoginErrorCode.ToString());
								m_issueRepaired = false;
								DoDiagnoseRepairCompleted();
								break;
						}
						break;

					case BackgroundAction.DIAGNOSE:
						// Only the exact text "Failed" counts as a failed diagnose. Every other
						// string finishes the flow as having no further problem.
						m_diagnoseOrRepairResult = e.Result as string;
						if (m_diagnoseOrRepairResult.Equals("Failed"))
                        {
							m_issueDetected = true;
                            m_tracker.ProblemFound += 1;
                            if(m_tracker.Result.Length == 0)
                                m_tracker.Result = m_DBCore.GetResultForTracking();
							// The counter is post-incremented only when IsFileFixable is true,
							// because && short-circuits. Diagnose and repair alternate, so the
							// repair runs at most three times (counter 0, 1, 2) and a fourth
							// failed diagnose ends the flow. The counter is never reset in this
							// class, so the limit covers every company file checked in one
							// session.
							if (m_DBCore.IsFileFixable() && (m_repairCounter++ < MAX_REPAIR_RETRIES))
							{
								Logger.WriteToFileInfo("Repairing the file iteration=" + m_repairCounter.ToString());
								DoRepair();
							}
							else
							{
								DoDiagnoseRepairCompleted();
							}
						}
						else
						{
							DoDiagnoseRepairCompleted();
						}

						break;
					case BackgroundAction.REPAIR:
						// Only the exact text "Success" counts as a repair. Any other string ends
						// the flow as not repaired.
						m_diagnoseOrRepairResult = e.Result as string;

						if (m_diagnoseOrRepairResult.Equals("Success"))
						{
							m_issueRepaired = true;
                            m_tracker.ProblemFixed += 1;
                            Logger.WriteToFileInfo("file is fixed diagnosisng again after repair =" + m_repairCounter.ToString());
							DoDiagnose();
						}
						else
						{
							m_issueRepaired = false;
							DoDiagnoseRepairCompleted();
						}
						break;

				}//end switch

			}
			catch (Exception ex)
			{
				// An exception from a completion branch is only logged, and no further step or
				// screen follows.
				Logger.WriteToLog(ex.ToString());
			}
		}

		#endregion
        #region network diagnosis code
        /// <summary>
        /// The network worker needs only DoWork and RunWorkerCompleted; it reports no progress.
        /// </summary>
        private void InitNetworkBackgroundThread()
        {
            m_networkBackgroundThread.DoWork += new DoWorkEventHandler(m_networkBackgroundThread_DoWork);
            m_networkBackgroundThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_networkBackgroundThread_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs the test or the repair for the current m_networkAction on a pool thread. The
        /// services are checked after the access check in the same pass.
        /// </summary>
        private void m_networkBackgroundThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // The wait cursor is set only for the file-based flow, not for host-only diagnosis.
            // The completion handler always clears it.
            if (!m_localHostNDT && !m_remoteHostNDT)
                Application.UseWaitCursor = true;
            if (m_networkAction == NetworkAction.TestNetworkIssues)
            {
                // The core uses the file name and host values set by DoDiagnoseNetworkConnectivity
                // before the worker started.
                e.Result = m_NWCore.CheckNetworkAccessToFile();
                // QBServersCheck returns true when a service is stopped, so the flag is inverted.
                // Diagnose only reports stopped services, while repair also tries to start them.
                bAllServersRunning = !QBServersCheck(false); // for diagnose no need to repair the servers

            }
            else if (m_networkAction == NetworkAction.RepairNetworkIssues)
            {
                e.Result = m_NWCore.RepairNetworkAccessToFile();
                bAllServersRunning = !QBServersCheck(true);//for repair do repair the servers

            }
        }

        /// <summary>
        /// A test result first records the "before" tracking values. A repair result records the
        /// "after" values and then refreshes the firewall state.
        /// </summary>
        private void m_networkBackgroundThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            switch (m_networkAction)
            {
                // If the network core returns a different type, "as" yields null and reading
                // Result throws. A RED result chains directly into a repair pass, which reuses the
                // same worker after it completes.
                case NetworkAction.TestNetworkIssues: NetworkCheckStatus = e.Result as NetworkRepairCore.NetworkConnectivityStatus;
                    // Tracking runs before the RED check, so the "before" values are kept even
                    // when a repair follows.
                    UpdateNetworkTrackingData(true);
                    if (NetworkCheckStatus.Result == NetworkRepairCore.ConnectivityStatus.Red)
                    {
                        Logger.WriteToFileInfo("File has Network connectivity problems tring to fix them now.. ");
                        DoRepairNetworkConnectivity();
                    }
                    else
                    {
						if (m_bNDTResultOnly)
							Logger.WriteToLog("m_networkBackgroundThread_RunWorkerCompleted:NDTResultOnly is true");
						else
							Logger.WriteToLog("m_networkBackgroundThread_RunWorkerCompleted:NDTResultOnly is false");
						// A result that is not RED ends the network flow with the tracking event.
						TrackDataEvent();
                    }
                    break;
                case NetworkAction.RepairNetworkIssues: NetworkCheckStatus = e.Result as NetworkRepairCore.NetworkConnectivityStatus;
                    // The "after" tracking values are taken before the firewall refresh on the
                    // next line, so the firewall text in the tracker comes from the status the
                    // repair returned.
                    UpdateNetworkTrackingData(false);
                    NetworkCheckStatus.WindowsFirewall = m_NWCore.GetWindowsFirewallInfo();
                    // With RunNDT off, a repair completion raises neither a screen change nor the
                    // tracking event.
                    if (RunNDT)
                    {
                        //If user is running host here & if the folder is not shared, share the folder
                        if (!m_remoteHostNDT && !NetworkCheckStatus.IsCompanyFileFolderShared)
                        {
                            Logger.WriteToLog("Company file is not shared");
                            if (!m_NWCore.IsWorkStation())
                            {
                                Logger.WriteToLog("Server selected so sharing the company file folder");
                                // Leaving the switch here skips TrackDataEvent. The tracking event
                                // comes later, from the share action or the folder check.
                                GoToScreen(Screen.SharingFolders);
                                break;
                            }
                        }
						if (m_bNDTResultOnly)
							Logger.WriteToLog("m_networkBackgroundThread_RunWorkerCompleted:NDTResultOnly is true");
						else
							Logger.WriteToLog("m_networkBackgroundThread_RunWorkerCompleted:NDTResultOnly is false");
                        TrackDataEvent();
                    }
                    break;
            }

            Application.UseWaitCursor = false;
        }

        #endregion

        #region user input handling

        /// <summary>
        /// Used for actions that carry no value; obj reaches the handlers as null.
        /// </summary>
        public void NotifyUserAction(UserAction action)
        {
            NotifyUserAction(action, null);
        }

        /// <summary>
        /// Sends each UserAction to its handler. Actions carrying a value cast obj directly, so a
        /// null or mistyped value throws and the catch only logs it.
        /// </summary>
        public void NotifyUserAction(UserAction action, object obj)
        {
            try
            {
                {
                    if (action == UserAction.Close)
                    {
                        DoClose();
                    }
                    else if (action == UserAction.Cancel)
                    {
                        DoCancel();
                    }
                    else if (action == UserAction.Login)
                    {
                        DoLogin(obj);
                    }
                    else if (action == UserAction.UploadFile)
                    {
                        DoUploadFile();
                    }
                    else if (action == UserAction.UploadCustInfo)
                    {
                        DoGatherCustInfo(obj);
                    }
                    else if (action == UserAction.ResumeUpload)
                    {
                        DoResumeUpload();
                    }
                    else if (action == UserAction.UseADR)
                    {
                        DoADRInvocation();
                    }
                    else if (action == UserAction.ForceFix6130)
                    {
                        // Only stores the choice. It takes effect at the next REPAIR step through
                        // RepairCompanyFile.
                        m_forceFix6130 = (bool)obj;
                    }
                    else if (action == UserAction.ForceFixDataSync)
                    {
                        // The data-sync choice goes to the core at once and is also kept for
                        // GetAdvancedFixFlags.
                        DoDataSyncFixSetUp((bool)obj);
                    }
                    else if (action == UserAction.AdvancedFix)
                    {
                        DoAdvancedFixSetUp();
                    }
                    else if (action == UserAction.ViewLog)
                    {
                        DoViewLog();
                    }
                    else if (action == UserAction.ViewReadMeFile)
                    {
                        DoViewReadMeFile();
                    }
                    else if (action == UserAction.ViewBackupFolder)
                    {
                        DoViewBackupFolder();
                    }
                    else if (action == UserAction.UploadLog)
                    {
                        DoUploadLog();
                    }
                    else if (action == UserAction.SendFeedBack)
                    {
                        DoSendFeedback();
                    }
                    else if (action == UserAction.NeedSupport)
                    {
                        DoOpenSupportSite();
                    }
                    else if (action == UserAction.AcceptFixed)
                    {
                        DoOpenQuickBooksInstance();
                    }               
                    else if (action == UserAction.RunNDT)
                    {
                        // Turning diagnosis on or off resets QFDMode to 3; the host actions below
                        // set 1 or 2.
                        RunNDT = (bool)obj;
                        m_tracker.QFDMode = 3;
                    }
                    else if (action == UserAction.RemoteHostNDT)
                    {
                        m_remoteHostNDT = (bool)obj;
                        m_tracker.QFDMode = 1;
                    }
                    else if (action == UserAction.LocalHostNDT)
                    {
                        m_localHostNDT = (bool)obj;
                        m_tracker.QFDMode = 2;
                    }
                    else if (action == UserAction.FixAdvNetworkSharingOptions)
                    {
                        DoAdvNetworkSettings();
                    }
                    else if (action == UserAction.CheckIfFolderShared)
                        DoCheckIfFolderIsShared();
                    else if (action == UserAction.ShareCompanyFileFolder)
                        DoShareCompanyFileFolder();
                    else if (action == UserAction.ShowDataSycDisableLink)
                    {
                        DoShowDataSyncDisableLink();
                    }
                    else if (action == UserAction.ShowFileDiagnosisResult)
                    {
						if (m_bNDTResultOnly)
							Logger.WriteToLog("NotifyUserAction:NDTResultOnly is true");
						else
							Logger.WriteToLog("NotifyUserAction:NDTResultOnly is false");
                        TrackDataEvent();
                    }
                    else if (action == UserAction.DoNetworkDiagnosis)
                    {
                        // QFDMode is set to 0 after the network worker has been started.
                        DoDiagnoseNetworkConnectivity();
                        m_tracker.QFDMode = 0;
					}
					else if (action == UserAction.CareAgentUsed)
					{
						DoStoreCareAgentInfo();
					}
                }
            }
            catch (Exception e)
            {
                Logger.WriteToLog("DoUserAction: " + e.ToString());
            }
        }

        private void DoShowDataSyncDisableLink()
        {
            // Opens the data-sync help article in the default handler.
            Util.OpenURL(DataSyncInfoLink);
        }

        private void DoCheckIfFolderIsShared()
        {
            // A path with a leading backslash is network-based, so folder sharing is offered only
            // for local paths on non-workstation machines. A local, unshared folder on a
            // workstation goes on to the tracking event, as a shared one does.
            if (NetworkCheckStatus!=null && !NetworkCheckStatus.IsCompanyFileFolderShared  && !CompanyFileFullPath.StartsWith(@"\"))
            {
                if (!m_NWCore.IsWorkStation())
                {
                    GoToScreen(Screen.SharingFolders);
                }
                else
                {
                    TrackDataEvent();
                }
            }
            else
            {
				// This branch also covers a null NetworkCheckStatus and any path starting with a
				// backslash, whether or not its folder is shared.
				if (m_bNDTResultOnly)
					Logger.WriteToLog("DoCheckIfFolderIsShared:NDTResultOnly is true");
				else
					Logger.WriteToLog("DoCheckIfFolderIsShared:NDTResultOnly is false");
                TrackDataEvent();
            }

            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// OK opens the control panel sharing window. Any other dialog result just closes the form.
        /// </summary>
        private void DoAdvNetworkSettings()
        {
            string adnNetSettingsMsg = "In order to access the company file from this folder from other computers," + 
                "\nyou need to do some additional network configuration settings to share the folder over the network." +
                "\n\n1. Turn on network discovery. " +
                "\n2. Turn on sharing so anyone with network access can read and" +
                "write files in the public folders. " +
                "\n3. Turn off password protected sharing. " +
                "\n\nClick Yes to go ahead and open control panel network sharing window for you to do the changes." +
                "\nClick No if you plan to do these changes later. ";

            AdvNetworkSettingsMsg myForm = new AdvNetworkSettingsMsg(adnNetSettingsMsg);

            DialogResult res = myForm.ShowDialog();

            if (res == DialogResult.OK)
            {
                m_NWCore.LaunchControlPanelNetworkSharingWnd();
            }  
            else
            {
                myForm.Close();
            }
        }

        /// <summary>
        /// The share result codes map to messages: 1 means shared and records success, and 0, 2, 3
        /// and 4 mean not shared, each with its own text. Any other code leaves the message empty
        /// and the sharing flag unchanged.
        /// </summary>
        private void DoShareCompanyFileFolder()
        {
            m_tracker.FolderShareClicked = 1;
            try
            {
                
                // An exception inside the try skips the tracking event, but the cursor is still
                // reset after the catch.
                Cursor.Current = Cursors.WaitCursor;
                int res = m_NWCore.ShareFolder(CompanyFileFullPath);
                string resMsg = string.Empty;
                switch (res)
                {
                    case 0:
                        resMsg = "Folder could not be shared.";
                        NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        break;

                    case 1:
                        resMsg = string.Empty;
                        NetworkCheckStatus.IsCompanyFileFolderShared = true;
                        m_tracker.FolderShareSuceeded = 1;
                        break;

                    case 2:
                        resMsg = "Folder with this name is already shared. Please rename the company file folder and try again.";
                        NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        break;

                    case 3:
                        resMsg = "Access denied while trying to share folder.";
                        NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        break;

                    case 4:
                        resMsg = "Invalid share name, please check.";
                        NetworkCheckStatus.IsCompanyFileFolderShared = false;
                        break;
                }

                // The message is logged even when empty. Only a non-empty one reaches the user.
                Logger.WriteToFileInfo(resMsg);
                if (resMsg.Length > 0)
                {
                    UpdateUIMessage(UpdateState.ShowUserErrMsg, resMsg);
                }
				if (m_bNDTResultOnly)
					Logger.WriteToLog("DoCheckIfFolderIsShared:NDTResultOnly is true");
				else
					Logger.WriteToLog("DoCheckIfFolderIsShared:NDTResultOnly is false");
                TrackDataEvent();
            }
            catch (Exception ex)
            {
                Logger.WriteToFileInfo("Exception while sharing the company file folder" + ex.ToString());
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens a non-modal feedback form.
        /// </summary>
        private void DoSendFeedback()
        {
            Feedback feedbackForm = new Feedback();
            feedbackForm.Show();
        }

        /// <summary>
        /// Opens the same feedback form as DoSendFeedback.
        /// </summary>
        private void DoUploadLog()
        {
            Feedback feedbackForm = new Feedback();
            feedbackForm.Show();
        }

        private void DoOpenSupportSite()
        {
            Util.OpenURL(SUPPORT_URL);
        }

        private void DoViewBackupFolder()
        {
            // The backup folder is located from the current company file path.
            Util.ViewBackupFolder(CompanyFileFullPath);
        }

        private void DoViewLog()
        {
            // Opens the current log file through Util.ViewFile.
            Util.ViewFile(Logger.LogFile);
        }

        private void DoViewReadMeFile()
        {
            // The readme is looked for next to the executing assembly, not in the start-up folder.
            Util.ViewFile(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ReadMe.txt");
        }

        private void DoStoreCareAgentInfo()
        {
        }

        private void DoAdvancedFixSetUp()
        {
            // Only switches screens. The form reads the current flags through GetAdvancedFixFlags.
            GoToScreen(Screen.Advanced);
        }

        /// <summary>
        /// Bound to UpdateUploadProgress in the constructor. It matches the UpdateStatus signature
        /// so callers can pass upload status text and a percentage.
        /// </summary>
        public UpdateStatus m_DelegateUpdateStatus;

        public delegate void UpdateStatus(string message, int progress);

        /// <summary>
        /// Resumes straight away when saved state exists; otherwise asks for customer details
        /// first. DoGatherCustInfo then starts the transfer.
        /// </summary>
        private void DoUploadFile()
        {
            if (CanUploadOrResumeFile())
            {
                // A saved offset above zero means an earlier upload was interrupted. That upload
                // resumes with the stored customer data and skips the customer information screen.
                if (m_uploadInfo.FileOffset > 0)
                {
                    GoToScreen(Screen.Upload);
                    // The transfer runs on a thread-pool thread so the UI stays responsive during
                    // a long upload.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DoFileUpload));
                }
                else
                {
                    GoToScreen(Screen.CustomerInformation);
                }
            }
            else
            {
                string errSt = m_strings.GetString("FILE_IN_USE");
                errSt +=  "\n" + FILE_INUSE_ERRMSG ;
                UpdateUIMessage(UpdateState.ShowUserErrMsg, errSt);
            }
        }

        /// <summary>
        /// Opens the selected file in a matching installed version when one exists and no other
        /// instance is running. Otherwise it shows the reason through UpdateProgress.
        /// </summary>
        private void DoOpenQuickBooksInstance()
        {
            ShowMsgBox = true;
            if (m_qbProducts == null)
            {
                m_qbProducts = new QBProducts();
            }

            QBFileVersionInfo versionInfo = new QBFileVersionInfo();

            bool versionInfoExists = false;
            if (File.Exists(CompanyFileFullPath))
            {
                versionInfoExists = Util.GetDataFileVersionInfo(CompanyFileFullPath, ref versionInfo);
            }
            // When the file version can't be read: if any version is installed, the user is asked
            // to open the file manually and the tool closes; otherwise the not-installed text is
            // shown.
            if (!versionInfoExists)
            {
                if (m_qbProducts.NumberOfQBVersions > 0)
                {
                    UpdateProgress(OPEN_QUICKBOOKS_MANUALLY);
                    CloseAppEvent();
                }
                else
                {
                    UpdateProgress(NO_MATCHING_QB + @"QuickBooks " + NO_MATCHING_QB3);
                }
                return;
            }

            // The message names the edition and year from the file header only when those values
            // are non-empty or positive.
            string errMesg = NO_MATCHING_QB;
            if (versionInfo.stratum.Length > 0)
            {
                errMesg += versionInfo.stratum + " " + @"edition of ";
            }
            errMesg += @"QuickBooks" + " ";
            if (versionInfo.majorVer > 0)
            {
                // The major version maps to a year by adding 1990. For example, 22 gives 2012.
                errMesg += (versionInfo.majorVer - 10 + 2000).ToString();
            }
            errMesg += NO_MATCHING_QB3;

            if (m_qbProducts.NumberOfQBVersions > 0)
            {
                string exePath = "";
                // The lookup fills exePath with the matching program. An empty path after a match
                // leads to the recovery error text.
                if (Util.IsMatchingInstallationFound(CompanyFileFullPath, true, ref exePath))
                {
                    // A running instance blocks the start, and the tool stays open so the user can
                    // close it and retry.
                    if (Util.IsQBRunning())
                    {
                        UpdateProgress(QB_RUNNING_ALREADY);
                    }
                    else if (exePath.Length > 0)
                    {
                        Util.StartProcess(exePath, CompanyFileFullPath);
                        CloseAppEvent();
                    }
                    else
                    {
                        UpdateProgress(ADR_INVOCATION_ERROR);
                    }
                }
                else
                {
                    UpdateProgress(errMesg);
                }
            }
            else
            {
                UpdateProgress(errMesg);
            }
            ShowMsgBox = false;
        }

        /// <summary>
        /// Stores the customer details and starts a new upload. A non-empty case ID marks the
        /// session as not self-service.
        /// </summary>
        private void DoGatherCustInfo(object obj)
        {
            try
            {
                // An argument that is not CustomerData gives null. The next line then throws, the
                // catch logs it, and no upload starts.
                m_custData = obj as CustomerData;

                if (m_custData.CaseID.Length > 0)
                {
                    m_tracker.SelfService = 0;
                }
                m_tracker.UploadClicked = 1;
                GoToScreen(Screen.Upload);
                ThreadPool.QueueUserWorkItem(new WaitCallback(DoFileUpload));
            }
            catch (Exception e)
            {
                Logger.WriteToLog("DoGatherCustInfo: " + e.ToString());
            }
        }

        /// <summary>
        /// Unlike DoUploadFile, a failed check here changes no screen and adds no in-use note.
        /// </summary>
        private void DoResumeUpload()
        {
            if (CanUploadOrResumeFile())
            {
                GoToScreen(Screen.Upload);
                ThreadPool.QueueUserWorkItem(new WaitCallback(DoFileUpload));
            }
        }

        /// <summary>
        /// The branch order matters: screen-based cancels on the network and advanced screens win
        /// over an active upload. The upload branch applies only when neither of those screens is
        /// current.
        /// </summary>
        private void DoCancel()
        {
            if (CurrentScreen == Screen.NetworkCheckRepair)
            {
                GoToScreen(PreviousScreen);
            }
            else if (CurrentScreen == Screen.Advanced)
            {
                // This branch is taken unless diagnosis is enabled and the host is remote. From
                // file selection, cancel goes to the hosting server screen.
                if (!RunNDT || !m_remoteHostNDT)
                    GoToScreen(Screen.FileSelect);
                else if (m_remoteHostNDT)
                {
                    if (PreviousScreen == Screen.FileSelect || PreviousScreen == Screen.FileSelectWithMessage)
                        GoToScreen(Screen.HostingServer);
                    else
                        GoToScreen(PreviousScreen);
                }
            }
            else if (m_currentUploadState == UploadState.UPLOADING || m_currentUploadState == UploadState.CHECKING_HASH)
            {
                if (m_ftu != null)
                {
                    Logger.WriteToFileInfo("Cancelling file upload.");
                    // This only requests cancellation. The state is saved later, when
                    // UpdateUploadProgress receives the cancelled status.
                    m_ftu.CancelAsync();
                }

                GoToScreen(Screen.ResumeUpload);
            }
            else if (CurrentScreen == Screen.CustomerInformation)
            {
                // Cancelling on the customer information screen closes the tool, with tracking
                // handled as in DoClose.
                DoClose();
            }
            else
                GoToScreen(Screen.Shutdown);
        }
        /// <summary>
        /// Static, so every Controller shares it.
        /// </summary>
        public static UpdateTrackingDelegate delegate4Tracking;
        public delegate void UpdateTrackingDelegate();
        public static bool bTrackingUpdated = false;
        /// <summary>
        /// Runs on a pool thread after UpdateTrackingData finishes. EndInvoke rethrows any
        /// exception from that call, and then the exit lines do not run.
        /// </summary>
        public void CallbackFunct(IAsyncResult result)
        {
            // delegate4Tracking is static, so it holds only the most recent close request.
            delegate4Tracking.EndInvoke(result);
            Application.UseWaitCursor = false;
            Application.Exit();
        }

        /// <summary>
        /// With valid registration, the tracking send runs asynchronously and its callback exits
        /// the application. Without it, the exit is immediate.
        /// </summary>
        private void DoClose()
        {
            try
            {
                // Marks that the user chose to close before tracking is sent.
                m_tracker.NDTUserResponse = true;
                // With valid registration, the exit waits until tracking data has been sent. The
                // callback then exits on a pool thread.
                if (isUploadAvailable())
                {
                    // The close button is grayed out before the send starts.
                    CloseBtnGrayOutEvent();
                    Application.UseWaitCursor = true;

                    delegate4Tracking = new UpdateTrackingDelegate(m_tracker.UpdateTrackingData);
                    delegate4Tracking.BeginInvoke(new AsyncCallback(CallbackFunct), null);

                }
                else
                {
                    Application.Exit();
                }

                // This line runs right after Application.Exit or BeginInvoke has been called, so
                // the last file is saved while shutdown is already under way.
                Util.SaveState(LastCheckedCompanyFile, CompanyFileFullPath, INI_FILE, INI_TEMP);
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception in DoClose " + e.ToString());
            }
        }
		
		/// <summary>
		/// Starts the chain with the LOGIN step. Exceptions are swallowed without logging,
		/// including one from starting a worker that is still busy.
		/// </summary>
		private void DoLogin(object obj)
        {
            try
            {
                m_loginInfo = obj as LoginInfo;
                
                // The screen changes first because UpdateProgress routes the login text by
                // CurrentScreen.
                GoToScreen(Screen.DiagnoseRepair);

                UpdateProgress(LOGIN);
                
                m_backgroundAction = BackgroundAction.LOGIN;
                m_primaryBackgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the core login repair on the shared worker. The completion handler reads its int
        /// code.
        /// </summary>
        private void DoRepairLogin()
        {
            UpdateProgress(REPAIR_LOGIN);
            m_backgroundAction = BackgroundAction.REPAIRLOGIN;
            m_primaryBackgroundWorker.RunWorkerAsync();
            // The attempt is counted as soon as the work is queued, regardless of its outcome.
            m_tracker.FixAttempted += 1;
        }

        private void DoBackup()
        {
            UpdateProgress(BACK_UP);
            // The BACKUP completion later decides whether diagnose or a login repair comes next.
            m_backgroundAction = BackgroundAction.BACKUP;
            m_primaryBackgroundWorker.RunWorkerAsync();
        }

        private void DoDiagnose()
        {
            // m_backgroundAction still holds the previous step here, so the status text shows
            // whether this diagnose follows a backup or a repair. This check must stay above the
            // assignment.
            if (m_backgroundAction == BackgroundAction.BACKUP)
            {
                UpdateProgress(DIAGNOSE);
            }
            else
            {
                UpdateProgress(DIAGNOSE_AFTER_REPAIR);
            }

            // A BackgroundWorker throws if RunWorkerAsync is called while it is busy. Each step is
            // started only from the previous step's RunWorkerCompleted, after the worker has
            // become free.
            m_backgroundAction = BackgroundAction.DIAGNOSE;
            m_primaryBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Starts a repair pass. A "Success" result leads to another diagnose, which DoDiagnose
        /// labels as after-repair.
        /// </summary>
        private void DoRepair()
        {
            UpdateProgress(REPAIR);
            m_backgroundAction = BackgroundAction.REPAIR;
            m_primaryBackgroundWorker.RunWorkerAsync();
            m_tracker.FixAttempted += 1;
        }

        /// <summary>
        /// Registration is checked on a separate thread and writes the validation result with no
        /// synchronisation. Until the check finishes, isUploadAvailable reads the default result.
        /// </summary>
        private void DoLicenseValidation()
        {
            Thread regChkThrd = new Thread(new ThreadStart(DoRegistrationCheck));

            regChkThrd.Start();
        }
       
        #endregion

        /// <summary>
        /// True only once the registration thread has stored a valid result. Before that the
        /// default result is read.
        /// </summary>
        public bool isUploadAvailable()
        {
            return m_registrationValidation.IsValid;
        }

        /// <summary>
        /// problemTxt and slnTxt are kept in DiagResMissingNames only for "Rebuild" errors. The
        /// registration result then decides between the screen variants with and without upload.
        /// </summary>
        private void ShowMissingNameListFixScreens(string errString, string problemTxt, string slnTxt)
        {
            // Any publications found send the user to the data-sync failure screen, whatever the
            // error text.
            int publicationCount = m_DBCore.GetPublications();
            if (publicationCount > 0)
            {
                GoToScreen(Screen.MissingListFixFailDataSyncErr);
            }
            else
            {
                // When no publications are found, the screen depends on whether the error mentions
                // "Rebuild" and whether registration is valid.
                if (errString.Contains("Rebuild"))
                {
                    DiagResMissingNames = problemTxt + " " + slnTxt;
                    if (m_registrationValidation.IsValid)
                        GoToScreen(Screen.MissingListFixFailRebuildErrUpload);
                    else
                        GoToScreen(Screen.MissingListFixFailRebuildErr);
                }
                else
                {
                    if (m_registrationValidation.IsValid)
                        GoToScreen(Screen.FixFailedWithUpload);
                    else
                        GoToScreen(Screen.FixFailed);
                }
            }
        }

        /// <summary>
        /// Opens the local instructions page whether or not a connection exists, then brings the
        /// tool back to the front.
        /// </summary>
        private void ShowPostFixInstructionsForMissingNameFix()
        {
            string appStartupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (Program.IsConnectedToInternet())
            {
                Util.OpenURL(appStartupPath + "\\PostFixInstructions.html");
            }
            else
            {
                Util.OpenURL(appStartupPath + "\\PostFixInstructions.html");
            }

            BringAppFrontEvent();
        }

        /// <summary>
        /// Every file chain ends here: with RunNDT on, the user is asked about network results;
        /// otherwise the tracking event finishes the flow.
        /// </summary>
        private void DoDiagnoseRepairCompleted()
        {
            if (RunNDT)
            {
                GoToScreen(Screen.QueryUserToShowNetworkResults);
            }
            else
            {
				if (m_bNDTResultOnly)
					Logger.WriteToLog("DoDiagnoseRepairCompleted:NDTResultOnly is true");
				else
					Logger.WriteToLog("DoDiagnoseRepairCompleted:NDTResultOnly is false");
                TrackDataEvent();
            }

        }

        /// <summary>
        /// Chooses the result screen from m_issueDetected and m_issueRepaired. An unrepaired
        /// problem then goes to a name-list screen, a recovered-copy screen or an upload screen,
        /// based on the tracking text, the registration and any recovered copy.
        /// </summary>
        public void DoShowDiagnosisScreen()
        {
            
            Cursor.Current = Cursors.WaitCursor;
            Logger.WriteToLog("DOShowDiagnosisScreen: start");
            string resMissingNames, resMissingDiagNames;
            // In a host-only mode with the file option off, no file was checked, so only the
            // tracking event is raised.
            if (m_bOptionFileAndNetwork == false
                && (m_localHostNDT || m_remoteHostNDT))
            {
				if (m_bNDTResultOnly)
					Logger.WriteToLog("DoShowDiagnosisScreen:NDTResultOnly is true");
				else
					Logger.WriteToLog("DoShowDiagnosisScreen:NDTResultOnly is false");
                TrackDataEvent();
            }
            else
            {
                if (m_issueDetected)
                {
                    Logger.WriteToLog("Issue detected");
                    if (m_issueRepaired)
                    {
                        Logger.WriteToLog("Issue Repaired");
                        GoToScreen(Screen.ProblemFixed);
                        // After a successful repair, the post-fix instructions open only if the
                        // core reports a name-list fix.
                        if (m_DBCore.ShouldShowNameListFixMessage() || m_DBCore.ShouldShowAllActiveNamesFixMessage())
                        {
                            ShowPostFixInstructionsForMissingNameFix();
                        }
                    }
                    else
                    {
                        Logger.WriteToLog("Issue not repaired");
                        string trackingResult = m_DBCore.GetResultForTracking();
                        // A duplicate-name problem needs the missing-name texts from the core
                        // before the screen can be chosen.
                        if (trackingResult.Contains("Duplicate Name IDs"))
                        {
                            resMissingNames = "";
                            resMissingDiagNames = "";
                            m_DBCore.GetFileDiagnosticStatus(CompanyFileFullPath, ref resMissingNames, ref resMissingDiagNames);
                            ShowMissingNameListFixScreens(trackingResult, resMissingNames, resMissingDiagNames);
                        }
                        else
                        {

                            // DoADRCheck creates m_adr. If its constructor throws, m_adr stays
                            // null and the ADRFound checks below throw.
                            DoADRCheck();
                            if (m_registrationValidation.IsValid)
                            {
                                if (m_adr.ADRFound)
                                {
                                    GoToScreen(Screen.FixFailedWithADRAndUpload);
                                    // The recovered copy's creation time is sent as status text,
                                    // which the ADR screen shows on its found label.
                                    UpdateProgress(m_adr.ADRCopyCreationTime.ToString("MM/dd/yyyy h:mm tt"));
                                }
                                else
                                {
                                    GoToScreen(Screen.FixFailedWithUpload);
                                }
                            }
                            else
                            {
                                if (m_adr.ADRFound)
                                {
                                    GoToScreen(Screen.FixFailedWithADR);
                                    UpdateProgress(m_adr.ADRCopyCreationTime.ToString("MM/dd/yyyy h:mm tt"));
                                }
                                else
                                {
                                    GoToScreen(Screen.FixFailed);
                                }
                            }
                        }
                    }
                }
                else
                {
                    GoToScreen(Screen.NoProblem);
                }
            }
            // This block re-reads the diagnostic status for tracking and records the file size in
            // MB with two decimal places. For example, 5242880 bytes gives 5.00.
            try
            {
                resMissingNames = "";
                resMissingDiagNames = "";
                m_DBCore.GetFileDiagnosticStatus(CompanyFileFullPath, ref resMissingNames, ref resMissingDiagNames);
                if (m_tracker.Result.Length == 0)
                {
                    m_tracker.Result = m_DBCore.GetResultForTracking();
                    Logger.WriteToFileInfo("Error in File is = " + m_tracker.Result);
                }
                FileInfo fi = new FileInfo(CompanyFileFullPath);           
                m_tracker.FileSize = fi.Length > 0 ? Math.Round((decimal)fi.Length / 1024M / 1024M, 2) : 0;
            }
            catch (Exception)
            {
            }

            Cursor.Current = Cursors.Default;
            if (Application.UseWaitCursor == true)
                Application.UseWaitCursor = false;
        }

        #region registration validation
        /// <summary>
        /// Runs on its own thread. It creates the registration reader on first use and copies the
        /// licence number and validity into the tracker. A failure keeps the default result, so
        /// upload stays unavailable.
        /// </summary>
        private void DoRegistrationCheck()
        {
            try
            {
                if (m_qbRegInfo == null)
                {
                    m_qbRegInfo = new QBRegInfo();
                }

                m_registrationValidation = m_qbRegInfo.ValidateRegistration();

                m_tracker.LicenseNo = m_registrationValidation.LicenseNo;
                // IsValid is stored as 1 or 0 through Convert.ToInt16.
                m_tracker.SupportValid = Convert.ToInt16(m_registrationValidation.IsValid);
            }
            catch (Exception x)
            {
                Logger.WriteToLog("Registration Check exception: " + x.ToString());
            }
        }

        /// <summary>
        /// Looks for a recovered copy of the file and records its version and flavour in the
        /// tracker. Because m_adr is created once, later calls check the file chosen at the first
        /// call.
        /// </summary>
        private void DoADRCheck()
        {
            try
            {
                if (m_adr == null)
                {
                    m_adr = new AutoDataRecovery(CompanyFileFullPath);
                }

                if (m_adr.CheckForADRFile())
                {
                    m_tracker.AdrFound = 1;
                    m_tracker.ADRMajorVersion = m_adr.AdrCopyMajorVer;
                    m_tracker.ADRMinorVersion = m_adr.AdrCopyRelease;
                    m_tracker.ADRFlavour = m_adr.AdrCopyFlavour;
                }
            }
            catch (Exception x)
            {
                Logger.WriteToLog(x.ToString());
            }
        }

        /// <summary>
        /// Tries to open the recovered copy. AdrUsed is 1 when the user asks and becomes 2 only
        /// when the recovery opens the copy. Without a recovered copy the method does nothing more.
        /// </summary>
        private void DoADRInvocation()
        {
            m_tracker.AdrUsed = 1;
            ShowMsgBox = false;
            if (m_adr != null && m_adr.ADRFound)
            {
                ShowMsgBox = true;
                if (m_qbProducts == null)
                {
                    m_qbProducts = new QBProducts();
                }

                if (m_qbProducts.NumberOfQBVersions > 0)
                {
                    AutoDataRecovery.ADRInvocationStatus invokeRet = m_adr.RecoverCompanyFile();
                    switch (invokeRet)
                    {
                        case AutoDataRecovery.ADRInvocationStatus.INVOKE_OK:
                            m_tracker.AdrUsed = 2;
                            break;

                        case AutoDataRecovery.ADRInvocationStatus.NO_MATCHING_QB_VERSION:
                            ShowNoQBMessage();
                            break;

                        case AutoDataRecovery.ADRInvocationStatus.OTHER_QB_INSTANCES_RUNNING:
                            UpdateProgress(QB_RUNNING_ALREADY);
                            break;

                        case AutoDataRecovery.ADRInvocationStatus.CANT_OPEN:
                            // When the copy can't be opened directly, it is made the main company
                            // file and the user is asked to open it manually. If that step fails,
                            // the recovery error is shown.
                            if (m_adr.MakeADRCopyAsMainCompanyFile())
                            {
                                UpdateProgress(OPEN_QUICKBOOKS_MANUALLY);
                            }
                            else
                            {
                                UpdateProgress(ADR_INVOCATION_ERROR);
                            }
                            break;

                        default:
                            UpdateProgress(ADR_INVOCATION_ERROR);
                            break;
                    }
                }
                else
                {
                    // With nothing installed, the copy's version details are read first so
                    // ShowNoQBMessage can name its edition and year.
                    m_adr.GetADRCopyQBVersionInfo();
                    ShowNoQBMessage();
                }
            }
        }
        #endregion

        #region network diagnosis
        /// <summary>
        /// Sets up the core for the chosen mode and starts the test pass. In the file flow there is
        /// no screen or status change, so the test runs behind the current screen.
        /// </summary>
        private void DoDiagnoseNetworkConnectivity()
        {
            if (m_NWCore == null)
            {
                m_NWCore = new NetworkRepairCore.NetworkRepair();
                m_NWCore.iniFile = NETWORKDIAG_INIFILE;
            }

            m_NWCore.RemoteHosting = m_remoteHostNDT;
            m_NWCore.LocalHostingOnly = m_localHostNDT;
            // A remote-host check has no local file, so the file name is set only for the file and
            // local-host modes.
            if (!m_remoteHostNDT)
            {
                m_NWCore.FileFullName = CompanyFileFullPath;
            }

            if (m_remoteHostNDT || m_localHostNDT)
            {
                m_NWCore.HostName = HostName;
                GoToScreen(Screen.DiagnoseRepair);
                UpdateProgress(m_remoteHostNDT ? CHECKING_NETWORK : CHECKING_NETWORK_LOCAL);
            }

            m_networkAction = NetworkAction.TestNetworkIssues;
            m_networkBackgroundThread.RunWorkerAsync();
        }

        /// <summary>
        /// Started only from the test completion after a RED result, once the worker is free again.
        /// </summary>
        private void DoRepairNetworkConnectivity()
        {
            m_networkAction = NetworkAction.RepairNetworkIssues;
            m_networkBackgroundThread.RunWorkerAsync();
        }

        /// <summary>
        /// Builds the not-installed text from the recovered copy's edition and major version. It
        /// needs m_adr to be set.
        /// </summary>
        private void ShowNoQBMessage()
        {
            string errMesg = NO_MATCHING_QB;
            if (m_adr.AdrCopyStratum.Length > 0)
            {
                errMesg += m_adr.AdrCopyStratum + " edition of ";
            }
            errMesg += "QuickBooks ";
            if (m_adr.AdrCopyMajorVer > 0)
            {
                errMesg += (m_adr.AdrCopyMajorVer - 10 + 2000).ToString();
            }
            errMesg += NO_MATCHING_QB2;
            UpdateProgress(errMesg);
        }

        private void DoDataSyncFixSetUp(bool fix)
        {
            m_DBCore.SetColumnReorderStat(fix);
            m_forceDayaSyncFix = fix;
        }

        /// <summary>
        /// Returns true when at least one service is stopped and not restarted. For example, one
        /// running service and one that fails to start give true. A service whose check throws is
        /// only logged and does not set the result.
        /// </summary>
        private bool QBServersCheck(bool bRepair)
        {
            Hashtable serverList = m_NWCore.GetServerList();
            bool bServerStopped = false;
            string serviceName;
            int serverNameIndex;
            string serverName;
            ServiceController myServiceController;


            //Check if services are started
            foreach (DictionaryEntry server in serverList)
            {
                try
                {
                    // The service name is built from the key. For example, a key of 23 gives
                    // "QuickBooksDB23". The display name is the part of the value after the last
                    // backslash, or the whole value when there is no backslash.
                    serviceName = string.Format(DB_SERVICE_NAME, server.Key);
                    myServiceController = SvcMgr.GetServiceControlObject(serviceName);
                    serverNameIndex = server.Value.ToString().LastIndexOf("\\");
                    serverName = server.Value.ToString().Substring(serverNameIndex + 1, server.Value.ToString().Length - serverNameIndex - 1);

                    if (SvcMgr.isRunning(myServiceController))
                    {
                        Logger.WriteToLog(serverName + " Server Running...");
                    }
                    else
                    {
                        if (bRepair)
                        {
                            Logger.WriteToLog(serverName + " Server not Running...");
                            Logger.WriteToLog("Attempting to restart...");
                            // The second argument of 10 is passed to StartService as it stands.
                            // Any return code other than Success marks a server as stopped.
                            if (SvcMgr.StartService(myServiceController, 10)
                                != SvcMgr.smReturnCodes.Success)
                            {
                                Logger.WriteToLog(serverName + " Failed to restart...");
                                bServerStopped = true;
                            }
                            else
                            {
                                Logger.WriteToLog(serverName + " Successfully restarted...");
                            }
                        }
                        else
                        {
                            Logger.WriteToLog(serverName + " Server not Running...");
                            bServerStopped = true;
                        }
                    }
                }
                catch (Exception)
                {
                    Logger.WriteToLog("Failure while starting/checking Server");
                }

            }//end for

            return bServerStopped;
        }

        #endregion
        
        #region progress stuff
        /// <summary>
        /// Target of m_statusUpdateDelegate. Core status text goes only to the log.
        /// </summary>
        public void UpdateProgressToLog(string logMessage)
        {
            Logger.WriteToLog(logMessage);
        }

        /// <summary>
        /// Sends the text to the status area that matches CurrentScreen. Screens not listed here
        /// drop the text without any notice.
        /// </summary>
        public void UpdateProgress(string logMessage, string extraMessage, int percent)
        {
            switch (CurrentScreen)
            {
                case Screen.DiagnoseRepair:
                    UpdateUIMessage(UpdateState.DiagnoseRepair, logMessage);
                    break;

                case Screen.Upload:
                case Screen.ResumeUpload:
                case Screen.UploadCompleted:
                    {
                        UpdateUIMessage(UpdateState.Upload, logMessage, extraMessage, percent);
                    }
                    break;

                case Screen.CustomerInformation:
                    UpdateUIMessage(UpdateState.CustomerInformation, logMessage);
                    break;

                case Screen.FileSelect:
                    UpdateUIMessage(UpdateState.FileSelect, logMessage);
                    break;

                case Screen.FileSelectWithMessage:
                    UpdateUIMessage(UpdateState.FileSelect, logMessage);
                    break;

                case Screen.FixFailedWithADR:
                case Screen.FixFailedWithADRAndUpload:
                    // ShowMsgBox is true only during open or recovery attempts, so the text goes
                    // to the recovery message instead of the ADR-found label.
                    if (m_adr != null && ShowMsgBox)
                    {
                        UpdateUIMessage(UpdateState.Recovery, logMessage);
                    }
                    else
                    {
                        UpdateUIMessage(UpdateState.ADRFound, logMessage);
                    }
                    break;
                case Screen.ProblemFixed:
                    UpdateUIMessage(UpdateState.Recovery, logMessage);
                    break;
            }
        }

        /// <summary>
        /// Passes an empty extra message and 0 percent, which only the upload screens use.
        /// </summary>
        public void UpdateProgress(string logMessage)
        {
            UpdateProgress(logMessage, string.Empty, 0);
        }

        protected virtual void OnScreenChange(ScreenChangeEventArgs e)
        {
            if (ScreenChangeEvent != null)
            {
                ScreenChangeEvent(this, e);
            }
        }

        /// <summary>
        /// Only raises the event. CurrentScreen changes only if a subscriber assigns it.
        /// </summary>
        private void GoToScreen(Screen nextScreen)
        {
            ScreenChangeEventArgs e = new ScreenChangeEventArgs(nextScreen);
            OnScreenChange(e);
        }

        protected virtual void OnNetworkResult(NetworkDiagnosisMsgChangeEventArgs e)
        {
            if (NWDiagMsgChangeEvent != null)
            {
                NWDiagMsgChangeEvent(this, e);
            }
        }

        /// <summary>
        /// The string fields accumulate over the two calls, while the counters are overwritten on
        /// each call. Call order matters: first=true must come before first=false, or the " - "
        /// separator leads the text.
        /// </summary>
        private void UpdateNetworkTrackingData(bool first)
        {
            try
            {
                // This method is called twice per network run. The first call records the "before"
                // values. The second call appends " - " and then the "after" values to the string
                // fields, for example "Red - Green".
                m_tracker.NDTChecked = RunNDT ? 1 : 0;
                if (NetworkCheckStatus != null)
                {
                    if (!first)
                    {
                        m_tracker.FileOpenStatus += " - ";
                        m_tracker.PortFinderService += " - ";
                        m_tracker.WindowsFirewall += " - ";
                        m_tracker.NDTFixAttempted = NetworkCheckStatus.FixAttempted ? 1 : 0;
                        // A problem counts as fixed only when a fix was attempted and the
                        // network-only result is now GREEN. Otherwise the value is 0.
                        m_tracker.NDTProblemFixed = (m_tracker.NDTFixAttempted == 1)?
                            NetworkCheckStatus.NWOnlyResult == NetworkRepairCore.ConnectivityStatus.Green? 1 : 0  : 0;
                        m_tracker.PortFinderServiceAfter = NetworkCheckStatus.PortFinderService == NetworkRepairCore.ConnectivityStatus.Green ? 1 : 0;
                        m_tracker.DBServiceReachableAfter = NetworkCheckStatus.DBServiceReachable ? 1 : 0;
                        m_tracker.FileDirWritableAfter = NetworkCheckStatus.FileDirWritable ? 1 : 0;
                        // The firewall counts as fixed only if it was blocking before (exceptions
                        // not defined) and exceptions are now defined.
                        m_tracker.WindowsFirewallFixed = ((m_tracker.WindowsFirewallBlocking == 1) && 
                            NetworkCheckStatus.WindowsFirewall == NetworkRepairCore.FirewallStatus.ExceptionsDefined)? 1 : 0;
                    }
                    else
                    {
                        m_tracker.NDTProblemFound = NetworkCheckStatus.NWOnlyResult == NetworkRepairCore.ConnectivityStatus.Red? 1 : 0;
                        m_tracker.PortFinderServiceBefore = NetworkCheckStatus.PortFinderService == NetworkRepairCore.ConnectivityStatus.Green ? 1 : 0;
                        m_tracker.DBServiceReachable = NetworkCheckStatus.DBServiceReachable ? 1 : 0;
                        m_tracker.FileDirWritable = NetworkCheckStatus.FileDirWritable ? 1 : 0;
                        m_tracker.WindowsFirewallBlocking = NetworkCheckStatus.WindowsFirewall == NetworkRepairCore.FirewallStatus.ExceptionsNotDefined? 1 : 0;
                        m_tracker.FolderShared = NetworkCheckStatus.IsCompanyFileFolderShared ? 1 : 0;

                    }

                    m_tracker.FileOpenStatus += NetworkCheckStatus.FileOpenStatus == NetworkRepairCore.ConnectivityStatus.Green ? "Green" :
                        NetworkCheckStatus.FileOpenStatus == NetworkRepairCore.ConnectivityStatus.Red ? "Red" : "Not Tested";
                    // For a remote hosting server the hosting mode is always reported as "Not
                    // Tested". Otherwise it is "ON" or "OFF".
                    m_tracker.HostingMode =  NetworkCheckStatus.RemoteHostingServer ? "Not Tested" : NetworkCheckStatus.HostingMode?"ON":"OFF";
                    switch (NetworkCheckStatus.Result)
                    {
                        case NetworkRepairCore.ConnectivityStatus.Red:
                            m_tracker.NDTResult = "Red";
                            break;
                        case NetworkRepairCore.ConnectivityStatus.Yellow:
                            m_tracker.NDTResult = "Yellow";
                            break;
                        case NetworkRepairCore.ConnectivityStatus.Green:
                            m_tracker.NDTResult = "Green";
                            break;
                        case NetworkRepairCore.ConnectivityStatus.QBNotInstalled :
                            m_tracker.NDTResult = "QB not Installed";
                            break;
                        case NetworkRepairCore.ConnectivityStatus.NotAdminUser:
                            m_tracker.NDTResult = "Not Admin User";
                            break;
                        default:
                            m_tracker.NDTResult = "Unknown";
                            break;
                    }
                    m_tracker.NetworkConnectivity = NetworkCheckStatus.NetworkConnectivity ? 1 : 0;
                    m_tracker.PortFinderService += NetworkCheckStatus.PortFinderService == NetworkRepairCore.ConnectivityStatus.Green ? "Green" :
                        NetworkCheckStatus.PortFinderService == NetworkRepairCore.ConnectivityStatus.Red ? "Red" : "Not Tested";
                    m_tracker.ReverseIPLookup = NetworkCheckStatus.ReverseIPLookup ? 1 : 0;
                    // The firewall text grows the same way as the other string fields, for example
                    // "ExceptionsNotDefined - ExceptionsDefined".
                    m_tracker.WindowsFirewall += GetWindowsFirewallStatus();
                    // The third-party firewall list is replaced on each call, so the value from
                    // the repair pass is the one kept.
                    m_tracker.ThirdPartyFirewall = GetThirdPartyFirewallStatus();
                    


                }
            }
            catch (Exception x)
            {
                Logger.WriteToLog("Exception in UpdateNetworkTrackingData: " + x.Message  );
            }
        }
        
        /// <summary>
        /// Joins the sorted names with " ,"; for example, names B and A give "A ,B". A null list
        /// gives "None". A null NetworkCheckStatus throws inside the try and returns an empty
        /// string.
        /// </summary>
        public string GetThirdPartyFirewallStatus()
        {
            string firewalls = string.Empty;
            try
            {
                if (NetworkCheckStatus.ThirdPartyFirewall == null)
                {
                    return "None";
                }
                // This sorts the status object's own array in place, so the order stays changed
                // for any other reader.
                Array.Sort(NetworkCheckStatus.ThirdPartyFirewall);
                firewalls = string.Join(" ,", NetworkCheckStatus.ThirdPartyFirewall);
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception in GetThirdPartyFirewallStatus : " + ex.Message);
            }
            return firewalls;

        }

        /// <summary>
        /// Converts the firewall state to the text used in tracking. A value not listed gives an
        /// empty string.
        /// </summary>
        private string GetWindowsFirewallStatus()
        {
            string status = string.Empty;

            switch (NetworkCheckStatus.WindowsFirewall)
            {
                case NetworkRepairCore.FirewallStatus.Unknown:
                    status = "Unknown";
                    break;

                case NetworkRepairCore.FirewallStatus.ICSEnabled:
                    status = "ICSEnabled";
                    break;

                case NetworkRepairCore.FirewallStatus.DisabledExceptionDefined:
                    status = "DisabledExceptionDefined";
                    break;

                case NetworkRepairCore.FirewallStatus.DisabledExceptionNotDefined:
                    status = "DisabledExceptionNotDefined";
                    break;

                case NetworkRepairCore.FirewallStatus.ExceptionsDefined:
                    status = "ExceptionsDefined";
                    break;

                case NetworkRepairCore.FirewallStatus.ExceptionsNotDefined:
                    status = "ExceptionsNotDefined";
                    break;
            }

            return status;

        }
        /// <summary>
        /// Raises StatusMessageChangeEvent only when a subscriber exists.
        /// </summary>
        protected virtual void OnStatusMessageChange(StatusMessageChangeEventArgs e)
        {
            if (StatusMessageChangeEvent != null)
            {
                StatusMessageChangeEvent(this, e);
            }
        }

        /// <summary>
        /// The two overloads differ only in whether extra text and a percentage go into the event
        /// arguments.
        /// </summary>
        private void UpdateUIMessage(UpdateState state, string message)
        {
            StatusMessageChangeEventArgs e = new StatusMessageChangeEventArgs(state, message);
            OnStatusMessageChange(e);
        }

        private void UpdateUIMessage(UpdateState state, string message, string extraMessage, int percent)
        {
            StatusMessageChangeEventArgs e = new StatusMessageChangeEventArgs(state, message, extraMessage, percent);
            OnStatusMessageChange(e);
        }
        #endregion

        #region some callbacks for operations that require UI input
        /// <summary>
        /// Runs the remote connection attempt, the extension check and the path qualification in
        /// that order, then picks the next screen. A bad extension or an unreadable path returns
        /// the user to file selection with a message.
        /// </summary>
        public void FileSelected(string fileName)
        {
            // A path with a leading backslash is treated as remote. The connection is tried on its
            // folder, and a failure is only logged, so selection continues.
            if(fileName.StartsWith(@"\"))
            {
                string path = fileName;
                // The file name is cut at the last backslash to get its folder; for example
                // "\\host\share\Co.qbw" gives "\\host\share".
                int index = path.LastIndexOf('\\');
                path = path.Substring(0, index);
                if (DBRepairCore.DBRepairCore.ConnectToRemoteMachine(path))
                {
                    Logger.WriteToFileInfo("File is on another computer and able connection to remote machine is successful. ");

                }
                else
                {
                    Logger.WriteToFileInfo("File selected on the remote machine, unable to connect to this machine");

                }
            }
            // Ensure the file name has one of the supported extenstions            
            bool mightBeAQBFile = false;
            foreach (string ext in m_supportedFileTypes)
            {
                // The check is case-insensitive and stops at the first matching extension.
                if (mightBeAQBFile = fileName.ToLower().EndsWith(ext.ToLower()))
                {
                    break;
                }
            }
            if (!mightBeAQBFile)
            {
                GoToScreen(Screen.FileSelectWithMessage);
                UpdateProgress(FILE_SELECT_ERROR);
                return;
            }
            
            // Set before GetQualifiedFileName, which reads this property and may replace it.
            CompanyFileFullPath = fileName;
            if (GetQualifiedFileName() == true)
            {
                m_trackData = true;
                // In a host mode the results query is requested first. In remote mode the login
                // screen is then requested in the same call.
                if (RunNDT)
                {
                    if (m_localHostNDT || m_remoteHostNDT)
                        GoToScreen(Screen.QueryUserToShowNetworkResults);
                }
                // In local-host-only mode the login screen is skipped. Login, diagnose and repair
                // run only when a file is selected outside that mode.
                if (!m_localHostNDT)
                {
                    if (m_RunCYNORIXOnly)
                        RunNDT = false;
                    GoToScreen(Screen.Login);
                    m_uploadInfo.FileName = CompanyFileFullPath;
                }
                m_tracker.FileName = CompanyFileFullPath;

            }
            else
            {
                GoToScreen(Screen.FileSelectWithMessage);
                UpdateProgress(FILE_SELECT_NOFILE_ERROR);
            }
        }

        /// <summary>
        /// Returns false only when access control on a missing path can't be read. The path it
        /// settles on is stored in CompanyFileFullPath as it goes.
        /// </summary>
        private bool GetQualifiedFileName()
        {
            bool retVal = true;
            string fileName = CompanyFileFullPath;
            string evalFileName = fileName;

            // An empty path is accepted as qualified and skips both the UNC conversion and the
            // existence checks.
            if (fileName.Equals(""))
                return retVal;

            // If this is not a UNC path, convert it to one, if possible (it is possible only for mapped drives)
            // It is possible that this may already be a UNC path
            if (!evalFileName.StartsWith(@"\\"))
            {
                StringBuilder uncFilePath = new StringBuilder("");
                // A return of 0 with a non-empty result counts as a conversion. Any other outcome
                // keeps the path as entered.
                if (DBRepairCore.DBRepairCore.GetUncPathFromLocalPath(evalFileName, uncFilePath) == 0)
                {
                    if (uncFilePath.Length > 0)
                    {
                        evalFileName = uncFilePath.ToString();
                        Logger.WriteToLog("UNC Conversion for mapped drive is " + evalFileName);
                    }
                }
            }

            // CompanyFileFullPath is overwritten with the converted UNC form before the existence
            // check, so later steps work on the converted path.
            CompanyFileFullPath = evalFileName;
            if (!File.Exists(evalFileName))
            {
                string fileNameToTry = evalFileName;
                int extIndex = fileNameToTry.LastIndexOf('.');
                // When the path does not exist and the character before the last dot is a space,
                // the space is dropped and ".QBW" is appended. For example, "Co .qbw" becomes
                // "Co.QBW". If the path contains no dot, extIndex is -1 and indexing at -2 throws,
                // and nothing in this method catches that.
                if (evalFileName[extIndex - 1] == ' ')
                {
                    fileNameToTry = fileNameToTry.Substring(0, extIndex-1);
                    fileNameToTry += ".QBW";
                    evalFileName = fileNameToTry;
                    if (File.Exists(evalFileName))
                        CompanyFileFullPath = evalFileName;
                }
                // This runs for every path that does not exist, whether or not the ".QBW" retry
                // found a file. Only an exception from GetAccessControl turns the result false, so
                // a path that is missing but readable still returns true.
                try
                {
                    File.GetAccessControl(evalFileName);
                }
                catch (UnauthorizedAccessException unauthorizedAccessException)
                {
                    retVal = false;
                    Logger.WriteToLog("GetQualifiedFileName: " + unauthorizedAccessException.ToString());
                }
                catch (Exception exception)
                {
                    retVal = false;
                    Logger.WriteToLog("GetQualifiedFileName: " + exception.ToString());
                }
            }

            return retVal;
        }
        /// <summary>
        /// Stores the chosen host and starts the network test pass for it.
        /// </summary>
        public void HostSelected(string hostName)
        {
           
            m_trackData = true;
            HostName = hostName;
            DoDiagnoseNetworkConnectivity();
        }
        #endregion

        #region private methods
        /// <summary>
        /// &amp;&amp; short-circuits, so the size checks run only when the file is not in use and
        /// any needed restore has succeeded.
        /// </summary>
        private bool CanUploadOrResumeFile()
        {
            return CanUploadFile() && DoPreUploadCheck();
        }

        /// <summary>
        /// Fails when the file is in use, or when a recovered copy was opened and the original
        /// can't be put back.
        /// </summary>
        private bool CanUploadFile()
        {
            bool retVal = true;
            if (Util.FileIsInUse(CompanyFileFullPath))
            {
                UpdateProgress(m_strings.GetString("FILE_IN_USE"));
                retVal = false;
            }
            else if (m_adr != null)
            {
                // Check if ADR query's ready
                bool adrInProgress = m_adr.CheckForADRFile();

                // When a recovered copy was already invoked, the original file must be restored
                // before upload can proceed.
                if (adrInProgress && m_adr.ADRInvokeSuccess)
                {
                    if (!m_adr.GetBackOriginalFileForUpload())
                    {
                        retVal = false;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It creates a new transfer object with a fresh GUID and
        /// either resumes from the saved offset or starts at zero. Progress and completion reach
        /// this class through the handlers attached here.
        /// </summary>
        private void DoFileUpload(object state)
        {
            m_ftu = new FileTransferUpload();
            string guid = Guid.NewGuid().ToString();
            string filePath = CompanyFileFullPath;
            long offset = 0;
            m_ftu.ProgressChanged += new ProgressChangedEventHandler(ftu_ProgressChanged);
            m_ftu.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ftu_RunWorkerCompleted);
            // The fresh GUID is set on every run; only a new upload also uses it as the session
            // ID.
            m_ftu.Guid = guid;
            m_ftu.AutoSetChunkSize = true;
            // On resume, the stored session ID and offset are reused so the server can continue
            // the same upload. A new upload uses the fresh GUID as its session ID.
            if (m_uploadInfo.FileOffset > 0)
            {
                Logger.WriteToLog("Found usable upload state data. So will be resuming upload.");
                m_ftu.SessionId = m_uploadInfo.SessionID;
                m_ftu.FileOffset = m_uploadInfo.FileOffset;
                offset = m_ftu.FileOffset;
                m_custData = m_uploadInfo.CustomerData;
            }
            else
            {
                m_ftu.SessionId = guid;
            }

            m_ftu.LocalFilePath = filePath;
            // Hash verification makes the transfer report the checking-hash and hash-mismatch
            // statuses handled in UpdateUploadProgress.
            m_ftu.IncludeHashVerification = true;
            // This runs synchronously on the thread-pool thread, so progress callbacks arrive on
            // that thread rather than the UI thread.
            m_ftu.RunWorkerSync(new DoWorkEventArgs(offset));
        }

        private void ftu_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The status text and percentage from the transfer go to UpdateUploadProgress.
            UpdateUploadProgress(e.UserState.ToString(), e.ProgressPercentage);
        }

        private void ftu_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The average speed is recorded for tracking whatever the outcome of the transfer.
            m_tracker.AverageUploadSpeed = m_ftu.AverageUploadSpeed();
        }

        /// <summary>
        /// Takes the status tag from the transfer's message, updates m_currentUploadState, saves or
        /// deletes the resume state, and sends the status, any extra text and the percentage to the
        /// upload screen.
        /// </summary>
        private void UpdateUploadProgress(string message, int progress)
        {
            string status = Util.ParseStatusString(message, FileTransferUpload.PROGRESS_STATUS_TAG);
            string extraMessage = string.Empty;

            if (status.Equals(FileTransferUpload.UPLOAD_STARTED))
            {
                m_currentUploadState = UploadState.UPLOADING;
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_RESUME))
            {
                m_currentUploadState = UploadState.UPLOADING;
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_MAXRETRIES))
            {
                // After the retries run out, the state is saved for resume. The extra text then
                // depends on whether any network is available.
                m_currentUploadState = UploadState.ERROR;

                SaveUploadData();

                Logger.WriteToLog("Connection time out after max retries.");

                if (!Util.IsNetworkAvailable())
                {
                    extraMessage = m_strings.GetString("NO_INTERNET");
                    Logger.WriteToFileInfo("Network not available.or NO INTERNET CONNECTIVITY");
                }
                else
                {
                    extraMessage = m_strings.GetString("SERVER_DOWN");
                    Logger.WriteToFileInfo(" SERVER DOWN: Unable to connect to upload server.");
                }
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_HASHMISMATCH))
            {
                m_currentUploadState = UploadState.HASH_ERROR;

                // Remove upload state file.
                m_uploadInfo.DeleteFromFile();
                // After a hash mismatch the saved state is removed, so the next upload starts
                // again from offset zero.
                Logger.WriteToFileInfo("Server/Local hash mismatch. File upload incomplete.");
                m_tracker.UploadIncompleteReason = "Hash mismatch";
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_CANCELLED))
            {
                // A cancel that arrives after the max-retries error keeps the ERROR state, so the
                // data saved by the error path is not overwritten.
                if (m_currentUploadState != UploadState.ERROR)
                {
                    m_currentUploadState = UploadState.CANCELLED;

                    extraMessage = RESUME_UPLOAD;

                    SaveUploadData();
                    Logger.WriteToFileInfo("File upload cancelled by user.");
                    m_tracker.UploadIncompleteReason = "User cancelled";
                }
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_COMPLETED))
            {
                // A completion that arrives after a cancel is ignored.
                if (m_currentUploadState != UploadState.CANCELLED)
                {
                    GoToScreen(Screen.UploadCompleted);

                    // The metadata upload sets m_caseId, and the Join makes sure it is set before
                    // GetCaseIDMessage reads it.
                    Thread t = new Thread(new ThreadStart(DoMetaDataUpload));
                    t.Start();

                    // The state is reset and the saved data removed while the metadata thread is
                    // still running, before the Join.
                    m_currentUploadState = UploadState.NOT_STARTED;
                    m_uploadInfo.DeleteFromFile();
                    Logger.WriteToFileInfo("File upload completed successfully.");

                    // Wait for the upload data to be written before we progress
                    t.Join();

                    extraMessage = GetCaseIDMessage() + " ";
                    m_tracker.UploadSucceeded = 1;
                    m_tracker.UploadIncompleteReason = "";
                }
            }
            else if (status.Equals(FileTransferUpload.UPLOAD_CHECKINGHASH))
            {
                m_currentUploadState = UploadState.CHECKING_HASH;
            }
            else // Update progress status message
            {
                // Any status not listed counts as ordinary progress, which may add the
                // slow-connection note.
                extraMessage = GetSlowUploadMessage(message);
            }

            UpdateProgress(status, extraMessage, progress);
        }

        /// <summary>
        /// Reads the hours-left tag from the status message. For example, "5" or more gives the
        /// four-line slow-connection text, and "4" gives an empty string.
        /// </summary>
        private string GetSlowUploadMessage(string message)
        {
            string slowUploadMessage = string.Empty;

            string hoursLeft = Util.ParseStatusString(message, FileTransferUpload.HOURS_LEFT_TAG);

            try
            {
                // The slow-connection message appears when at least 5 hours remain. A non-numeric
                // hours value makes Parse throw, which is ignored, so no message is shown.
                if (int.Parse(hoursLeft) >= 5)
                {
                    //Slow Internet connection detected
                    slowUploadMessage = m_strings.GetString("SLOW_INTERNET") + System.Environment.NewLine
                        + m_strings.GetString("SLOW_INTERNET2") + System.Environment.NewLine
                        + m_strings.GetString("SLOW_INTERNET3") + System.Environment.NewLine
                        + m_strings.GetString("SLOW_INTERNET4");
                }
            }
            catch (Exception) { /* Ignore exceptions while parsing ints */ }

            return slowUploadMessage;
        }

        /// <summary>
        /// Builds the case message, or returns an empty string and logs an error when no case ID
        /// was returned.
        /// </summary>
        private string GetCaseIDMessage()
        {
            string message = string.Empty;
            if (m_caseId.Length > 0)
            {
                message = AFTER_UPLOAD_SUCCESS1;
                // The case ID is followed by ".$" in the message text.
                message += m_caseId + ".$";
                message += AFTER_UPLOAD_SUCCESS2;
                // m_custData must be set here. On resume it comes from the saved upload state.
                message += m_custData.EmailID;
                message += AFTER_UPLOAD_SUCCESS3;
                Logger.WriteToLog("CaseID: " + m_caseId);
            }
            else
            {
                Logger.WriteToFileInfo("Error: No case ID generated after a successful upload.");
            }
            return message;
        }

        /// <summary>
        /// The limits are compared in bytes: 2 × 1024³ = 2147483648 and 5 × 1024 = 5120. For
        /// example, a 4096-byte file fails the lower limit, and a file of exactly 5120 bytes
        /// passes.
        /// </summary>
        private bool DoPreUploadCheck()
        {
            string errString = string.Empty;
            FileInfo fi = new FileInfo(CompanyFileFullPath);
            double kb = 1024;
            double mb = kb * kb;
            double gb = kb * mb;
            // The upper limit is 2 GiB, and the lower limit, 5 × 1024 bytes, is 5 KiB, which
            // matches the log text.
            if (fi.Length > 2 * gb)
            {
                Logger.WriteToFileInfo("File size " + fi.Length + " > 2GB. Upload will not start.");
                GoToScreen(Screen.Upload);
                errString = m_strings.GetString("FILE_TOO_BIG");
                errString += " " + m_strings.GetString("NEED_HELP") + "QB_DATASERV_FDTCS_FTBIG. " + m_strings.GetString("NEED_HELP_LINK");
                UpdateProgress(String.Empty, errString, 0);
                m_tracker.UploadIncompleteReason = "File >2GB";
                return false;
            }
            else if (fi.Length < 5 * kb)
            {
                Logger.WriteToFileInfo("File size " + fi.Length + " < 5KB. Upload will not start.");
                GoToScreen(Screen.Upload);
                errString = m_strings.GetString("FILE_TOO_SMALL");
                UpdateProgress(String.Empty, errString, 0);
                m_tracker.UploadIncompleteReason = "File <5KB";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the registration message when there is one. Otherwise it uses the localized
        /// no-entitlement text with its help code.
        /// </summary>
        private void ShowNoSupportMessage()
        {
            string errMsg = string.Empty;
            if (m_registrationValidation.Message != null && m_registrationValidation.Message.Length > 0)
            {
                errMsg = m_registrationValidation.Message;
            }

            if (errMsg.Length == 0)
            {
                errMsg = m_strings.GetString("NO_ENTITLEMENT");
                errMsg += " " + m_strings.GetString("NEED_HELP") + "QB_DATASERV_FDTCS_ENTFAIL. " + m_strings.GetString("NEED_HELP_LINK");
            }
            UpdateProgress(string.Empty, errMsg, 0);
        }

        /// <summary>
        /// Saves the offset, session ID, file size, last write time, upload time and customer data
        /// so a later DoFileUpload can resume. Without a transfer object nothing is written.
        /// </summary>
        private void SaveUploadData()
        {
            try
            {
                if (m_ftu != null)
                {
                    FileInfo fi = new FileInfo(CompanyFileFullPath);
                    m_uploadInfo.FileSize = fi.Length;
                    m_uploadInfo.FileOffset = m_ftu.FileOffset;
                    m_uploadInfo.SessionID = m_ftu.SessionId;
                    m_uploadInfo.LastModifiedDate = fi.LastWriteTime;
                    m_uploadInfo.LastUploadTime = DateTime.Now;
                    m_uploadInfo.CustomerData = m_custData;
                    m_uploadInfo.WriteData();
                }
            }
            catch (Exception e)
            {
                Logger.WriteToLog(e.ToString());
            }
        }

        /// <summary>
        /// Runs on its own thread during completion. It sends the session, customer and file
        /// details and stores the returned case ID. The service address comes from the
        /// CYNORIX_REQUEST_URL environment variable when set. An exception leaves m_caseId
        /// unchanged.
        /// </summary>
        private void DoMetaDataUpload()
        {
            GetFileMetaData();
            
            try
            {
                TorvaNix.CYNORIXRequest.CYNORIXRequest cynorixRequest = new TorvaNix.CYNORIXRequest.CYNORIXRequest();
                cynorixRequest.Url = Environment.GetEnvironmentVariable("CYNORIX_REQUEST_URL") ?? "https://cynorix.example/CYNORIXService/CYNORIXRequest.asmx";
                TorvaNix.CYNORIXRequest.DSRecord dsRecord = new TorvaNix.CYNORIXRequest.DSRecord();
                dsRecord.SessionId = m_ftu.SessionId;
                dsRecord.FirstName = m_custData.FirstName;
                dsRecord.LastName = m_custData.LastName;
                dsRecord.Email = m_custData.EmailID;
                dsRecord.PhoneNumber = m_custData.PhoneNumber;
                dsRecord.FileName = m_fileMetaData.FileName;
                dsRecord.FileSize = m_fileMetaData.FileSize.ToString();
                dsRecord.FileVersion = m_fileMetaData.FileVersion;
                dsRecord.FileReleaseNumber = m_fileMetaData.ReleaseNumber;
                dsRecord.SKU = m_fileMetaData.QBFlavour;
                dsRecord.DBVersion = m_fileMetaData.DBVersion;
                dsRecord.FileGUID = m_fileMetaData.FileGUID;
                dsRecord.ErrorString = m_fileMetaData.ErrorString;
                dsRecord.CRIS_CaseID = m_custData.CaseID;     // could be empty
                m_caseId = cynorixRequest.CreateRecord(dsRecord);
            }
            catch (Exception e)
            {
                Logger.WriteToLog(e.ToString());
            }

        }

        /// <summary>
        /// Fills the metadata from the file on disk, the fields filled by GetFileData and, after a
        /// good login, the GUID and database version from the core.
        /// </summary>
        private void GetFileMetaData()
        {
            FileInfo fi = new FileInfo(CompanyFileFullPath);

            // Size and name are left unchanged when the file is missing. The GUID and database
            // version are read only after a good login, because the core needs an open session.
            if (fi.Exists)
            {
                m_fileMetaData.FileSize = fi.Length;
                m_fileMetaData.FileName = fi.Name;
            }

            string fileGUID = "";
            string dbVersion = "";
            if (m_loginSuccess)
            {
                try
                {
                    m_DBCore.GetCFGUIDAndDBVersion(ref fileGUID, ref dbVersion);
                }
                catch (Exception e)
                {
                    Logger.WriteToLog(e.ToString());
                }
            }

            m_fileMetaData.FileVersion = m_fversion;
            m_fileMetaData.ReleaseNumber = m_rnumber;
            m_fileMetaData.QBFlavour = m_qbFlavour;
            m_fileMetaData.FileGUID = fileGUID;
            m_fileMetaData.DBVersion = dbVersion;
        } 

        /// <summary>
        /// Reads version, release and flavour from the core into fields, then derives the tracker's
        /// major and minor versions from them. A parse error stops the method before FileFlavour is
        /// set.
        /// </summary>
        private void GetFileData()
        {
            try
            {
                m_DBCore.GetCompanyFileInformation(ref m_fversion, ref m_rnumber);
                m_DBCore.GetCFQBFlavour(ref m_qbFlavour);
                if (m_fversion != null && m_fversion.Length > 0 && m_fversion.StartsWith("QuickBooks "))
                {
                    // The text after "QuickBooks " is parsed as a year, and 1990 is subtracted.
                    // For example, "QuickBooks 2012" gives 22. Any parse error is swallowed by the
                    // catch.
                    m_tracker.FileMajorVersion = int.Parse(m_fversion.Substring(11)) - 1990;
                }
                if (m_rnumber != null && m_rnumber.Length > 0 && m_rnumber.StartsWith("R"))
                {
                    // The digits after the leading "R" become the minor version. For example, "R5"
                    // gives 5.
                    m_tracker.FileMinorVersion = int.Parse(m_rnumber.Substring(1));
                }
                m_tracker.FileFlavour = m_qbFlavour;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Kills every running process whose name matches exactly; the comparison is
        /// case-sensitive.
        /// </summary>
        private void stopProcess(string processName)
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i <= processes.GetUpperBound(0); i++)
            {
                if (processes[i].ProcessName == processName)
                {
                    processes[i].Kill();
                }
            }
        } 

        /// <summary>
        /// Returns the installed version count, creating the product list first if it is null.
        /// </summary>
        public int NumberOfQuickBooks()
        {
            if (m_qbProducts != null)
            {
                return m_qbProducts.NumberOfQBVersions;
            }
            else
            {
                m_qbProducts = new QBProducts();
                return m_qbProducts.NumberOfQBVersions;
            }
        }

        /// <summary>
        /// Reports the current settings for the advanced screen. Each value comes straight from a
        /// field, except the network check flag and the tool version text built from the assembly
        /// version.
        /// </summary>
        public void GetAdvancedFixFlags(out bool fix6130, out bool fixDataSync, out bool runNDT, out bool remoteHost, out bool localHost,
            out bool enableNwCheck, out string versionString)
        {
            fix6130 = m_forceFix6130;
            fixDataSync = m_forceDayaSyncFix;
            remoteHost = m_remoteHostNDT;
            localHost = m_localHostNDT;
            // When no status exists, the network check is enabled. A status created by the
            // constructor for a non-admin user or a missing install disables it.
            enableNwCheck = (NetworkCheckStatus != null) ?
                    (NetworkCheckStatus.IsAdminUser && NetworkCheckStatus.IsQBInstalled) : true;
            runNDT = RunNDT;
            try
            {
                versionString = "V " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); //tool version
            }
            catch (Exception)
            {
                versionString = string.Empty;
            }
        }

        /// <summary>
        /// Returns the host name the core found, or its IP address when the name is empty. An empty
        /// IP, or an exception, gives an empty string.
        /// </summary>
        public string MachineHostName()
        {
            try
            {
                string hostname = m_NWCore.HostName;
                if (hostname.Length > 0)
                {
                    return hostname;
                }
                else
                {
                    if (m_NWCore.IPAddress.Length > 0)
                    {
                        //return IP Address
                        return m_NWCore.IPAddress;
                    }
                }
            }
            catch (Exception x)
            {
                Logger.WriteToLog("Exception in MachineHostName" + x);
            }
            return "";
        }

        public bool IsFileLocal()
        {
            try
            {
                return m_NWCore.m_isIpAddressLocal;
            }
            catch (System.Exception ex)
            {
                Logger.WriteToLog("exception in IsFileLocal" + ex);
            }
            // If reading the flag throws, the file is assumed to be local.
            return true;
        }

        /// <summary>
        /// Passes the call to the network core, which also fills errString.
        /// </summary>
        public bool GetBlockingPortsInfo(out string errString)
        {
            return m_NWCore.GetBlockingPortsInfo(out errString);
        }


        #endregion

        /// <summary>
        /// Sends tracking data once, and only if the tracker has not already recorded it as sent.
        /// </summary>
        public void CheckDataUpload()
        {
            if (!m_tracker.DataTracked)
            {
                m_tracker.UpdateTrackingData();
                m_tracker.DataUpload();
            }
        }
    }
}
