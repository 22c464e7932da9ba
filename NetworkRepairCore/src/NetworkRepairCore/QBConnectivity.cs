using System;
using Utilities;
using Intuit.SYBEVAN.DataHelper.CFScan;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.IO;
using NETCONLib;
using NetFwTypeLib;
using System.ServiceProcess;
using System.Management;
using System.Runtime.InteropServices;
using QBInstanceFinder;
using System.Collections.Generic;

namespace NetworkRepairCore

{
	/// <summary>
	/// Instances hold the INI-derived strings and the app templates, while the lists, ports and
	/// version fields are static and shared across instances. Constructing any instance clears
	/// m_ProgApps, m_AddedApps and m_ServerList, so a second instance discards what an earlier one
	/// gathered.
	/// </summary>
	public class QBConnectivity
	{		
		/// <summary>
		/// Holds boxed QBFWException values in the order they were built. Because the element is a
		/// struct, code that updates flags must cast out a copy, change it and store it back by
		/// index, as IsApplicationExceptionDefined and IsPortExceptionDefined do; changing the copy
		/// alone leaves the list untouched.
		/// </summary>
		private static ArrayList m_ProgApps = new ArrayList();
		/// <summary>
		/// File-name patterns read by Init from the Email section keys log-com-1 to log-com-9;
		/// GetLogFilesList matches them inside the common log folder.
		/// </summary>
		private static ArrayList m_CommonLogsList = new ArrayList();
		/// <summary>
		/// Patterns from keys log-app-1 to log-app-9, matched by GetLogFilesList inside the
		/// per-version application log folder.
		/// </summary>
		private static ArrayList m_AppLogsList = new ArrayList();
		/// <summary>
		/// Description of the first adapter that NetworkAdaptersEnabled found with NetEnabled
		/// false. EnableNetworkAdapter targets adapters with exactly this description and returns
		/// true at once while it is still empty.
		/// </summary>
		private static string m_disabledCard = "";
		/// <summary>
		/// Suffix, with its leading space, that GetAntiVirusProdInfo appends to a product's text
		/// when it judges the product active.
		/// </summary>
		private static string AV_ACTIVE = " is active";
		/// <summary>
		/// One firewall exception to look up or create. An application entry carries exePath and
		/// exeName; a port-only entry (IsPortException true) has null exe fields and relies on
		/// portRange. The check methods set the Is*ExceptionDefined flags, and AddApplication and
		/// AddPort read them to skip a direction already present, while the Is*PortRight flags tell
		/// AddApplication whether an existing rule's ports must be rewritten.
		/// </summary>
		private struct QBFWException
		{
			public string appName;
            public string exeName;
            public bool IsInboundExceptionDefined;
            public bool IsInboundPortRight;
            public bool IsOutboundExceptionDefined;
            public bool IsOutboundPortRight;
            public string exePath;
			/// <summary>
			/// Comma-separated port list from GetPortRangeForApp. For the launcher and monitor
			/// entries, PortsForIndividualQBVersions joins the lists of several versions with
			/// commas.
			/// </summary>
			public string portRange;
			/// <summary>
			/// QB major version; AddPort and IsPortExceptionDefined pass it to GetDBPort and
			/// GetPortRangeForApp.
			/// </summary>
			public int productVersion;
            public bool IsPortException;
			
		}


        /// <summary>
        /// A QB major version and the engine folder that GetAllQBServers derived for it from
        /// CheckServerOnly's result.
        /// </summary>
        private struct QBServers
        {
            public int m_productVersion;
            public string m_installPath;

            public QBServers(int productVersion, string installPath)
            {
                m_productVersion = productVersion;
                m_installPath = installPath;
            }
        }

        /// <summary>
        /// Filled by GetAllQBServers, cleared by the constructor and read by GetQBAppsForException,
        /// so servers must be scanned after construction and before Init to get firewall entries.
        /// </summary>
        private static List<QBServers> m_ServerList = new List<QBServers>();

		/// <summary>
		/// Keyed by full exe path; keeps PortsForIndividualQBVersions from adding the same
		/// executable twice when several versions share a folder. The first version seen wins, so
		/// its productVersion and portRange are the ones kept.
		/// </summary>
		private static Dictionary<string, QBFWException> m_AddedApps = new Dictionary<string, QBFWException>();
		
		public enum QBProductVersionsEnum { Emerald = 21, Blaze = 22, Nirvana = 23, Ruby = 24 };

        /// <summary>
        /// Maps a major version to the same engine folder stored in m_ServerList; a later hit for
        /// an existing version overwrites the value.
        /// </summary>
        public static Hashtable m_SybaseDatabaseLists = new Hashtable();
		private const int MAX_FIREWALLS = 20;
		private const int MAX_APP_FOR_EXCEPTION = 15;
		/// <summary>
		/// Serves two roles: the loop bound for the log keys (1 to 9) and a fixed offset of 10 in
		/// version arithmetic. That offset sets the log folder in GetLogFileLoc, the year text in
		/// GetExceptionsResultMessage and GetPortStatusString, and the line argument of the INI
		/// reads.
		/// </summary>
		private const int MAX_LOGS = 10;
		/// <summary>
		/// Profile bit values. AddPort ORs DOMAIN and PRIVATE into 3 for new rules, and the profile
		/// lookups cast PRIVATE to NET_FW_PROFILE_TYPE_ on NT 6 and later.
		/// </summary>
		private const int NET_FW_PROFILE2_DOMAIN = 1;
		private const int NET_FW_PROFILE2_PRIVATE = 2;
		private const int NET_FW_PROFILE2_PUBLIC = 4;
		/// <summary>
		/// Lowest major version reached by the service scans in GetAllQBServers and
		/// GetInstallationType, which count down from 30. It is also one of the versions with a
		/// fixed port in GetDBPort.
		/// </summary>
		private const int DENALI_QB_MAJOR_VERSION = 16;

		/// <summary>
		/// CSIDL folder ids passed to SHGetFolderPath: local app data, common app data and common
		/// program files.
		/// </summary>
		private const int CSIDL_LOCAL_APPDATA = 28;
		private const int CSIDL_COMMON_APPDATA = 35;
		private const int CSIDL_PROGRAM_FILES_COMMON = 43;

		/// <summary>
		/// Single-bit product type flags that GetProdStateFirstByteInfo turns into labels; a value
		/// combining several bits matches no case and yields an empty label.
		/// </summary>
		private const int PROD_STATUS_FLAG_NONE = 0;
		private const int PROD_STATUS_FLAG_FIREWALL = 1;
		private const int PROD_STATUS_FLAG_AUTOUPDATE = 2;
		private const int PROD_STATUS_FLAG_ANTIVIRUS = 4;
		private const int PROD_STATUS_FLAG_ANTISPYWARE = 8;
		private const int PROD_STATUS_FLAG_INETSETTINGS = 16;
		private const int PROD_STATUS_FLAG_UAC = 32;
		private const int PROD_STATUS_FLAG_SERVICE = 64;
		/// <summary>
		/// Compared against the state byte, not the type byte, so sharing the value 16 with
		/// PROD_STATUS_FLAG_INETSETTINGS causes no clash.
		/// </summary>
		private const int PROD_STATUS_FLAG_ACTIVE = 16;

		/// <summary>
		/// Used only by AddPortExp; every other path reaches the firewall manager through
		/// PROGID_FIREWALL_MANAGER.
		/// </summary>
		private const string CLSID_FIREWALL_MANAGER = "{304CE942-6E39-40D8-943A-B913C40C9CD4}";

		/// <summary>
		/// FWOpenPort, FwAuthorizedApplication and FwMgr belong to the older profile API used when
		/// IsOSVista is false; FWRule and FwPolicy2 create and list rules on NT 6 and later.
		/// </summary>
		private const string PROGID_OPEN_PORT = "HNetCfg.FWOpenPort";
		private const string PROGID_SHARING_MANAGER = "HNetCfg.HNetShare.1";
		private const string PROGID_AUTHORIZED_APPLICATION = "HNetCfg.FwAuthorizedApplication";
		private const string PROGID_RULE = "HNetCfg.FWRule";
		private const string PROGID_POLICY2 = "HNetCfg.FwPolicy2";
		private const string PROGID_FIREWALL_MANAGER = "HNetCfg.FwMgr";
				
		/// <summary>
		/// HKLM paths; the two key paths end in a backslash so a subkey name can be appended
		/// directly.
		/// </summary>
		private const string TCPIP_INTERFACE_KEY = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\";
		private const string NW_CARDS = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkCards\";
		private const string NET_CONTEXT = "NTEContextList";
		private const string DESCRIPTION = "Description";
		/// <summary>
		/// Multi-string values under each interface key that FilteringOK inspects.
		/// </summary>
		private const string TCP_ALLOWED_PORTS = "TCPAllowedPorts";
		private const string UDP_ALLOWED_PORTS = "UDPAllowedPorts";

		/// <summary>
		/// Names used for port exceptions. AddPort also compares its portName with
		/// QB_FILE_MONITOR_SERVICE to decide which port to open on older systems.
		/// </summary>
		private const string QB_FILE_MONITOR_SERVICE = "QuickBooks Port Finder Service";
		private const string QB_DBMGR_TCP = "QuickBooks Database Port Service";

		private const string QBW32 = "QuickBooks";

		private const string QBDBMGRN = "QuickBooks Database Manager";
	
		private const string QBCF = "QuickBooks File Monitor Service";

		/// <summary>
		/// NetworkAdaptersEnabled returns ENABLED or a message, and TcpIpProtocolStatus treats
		/// anything other than ENABLED as the error text.
		/// </summary>
		private const string ENABLED = "Enabled";
		private const string DISABLED = "Disabled";

		/// <summary>
		/// Compared as text to spot a host whose only resolved address is the IPv4 loopback.
		/// </summary>
		private const string LOCALHOST_IP = "127.0.0.1";

		/// <summary>
		/// Format strings taking the exception kind ("Port" or "Application") and a name. Only the
		/// failure form is written into the summary returned to callers; the success form is only
		/// logged.
		/// </summary>
		private const string appExceptionSuccess = "Exception configured successfully for {0} {1}";
		private const string appExceptionFailed = "Exception could not be configured for {0} {1}";    

		private const string QBLAUNCH = "qblaunch.exe";
		private const string QBCFMONITOR = "QBCFMonitorService.exe";
		private const string appName1 = "QuickBooks Database Manager";
		private const string appExe1 = "qbdbmgrn.exe";
		private const string appName2 = "QuickBooks Application";
		private const string appExe2 = "qbw32.exe";
		private const string appName3 = "Quickbooks Launcher";
		private const string appExe3 = "qblaunch.exe";
		private const string appName4 = "Quickbooks DB Manager Exe";
		private const string appExe4 = "dbmanagerexe.exe";
		private const string appName5 = "Quickbooks File Management";
		private const string appExe5 = "filemanagement.exe";
		private const string appName6 = "QuickBooks File Monitor Service";
		private const string appExe6 = "QBCFMonitorService.exe";
		

		/// <summary>
		/// Runs InitializeExceptions, which resets static lists shared by every instance.
		/// </summary>
		public QBConnectivity()
		{
			InitializeExceptions();
		}

		/// <summary>
		/// Creates a fresh QBProducts, clears the three static lists and seeds ExceptionsAppExe
		/// with four name-and-exe templates. PortsForIndividualQBVersions later copies each
		/// template per install folder and fills in path, version and port range.
		/// </summary>
		private void InitializeExceptions()
		{
			m_QBProducts = new QBProducts();
			m_AddedApps.Clear();
			m_ProgApps.Clear();
			m_ServerList.Clear(); 
		    ExceptionsAppExe = new List<QBFWException>();
			QBFWException appQBDBMgr = new QBFWException();
			appQBDBMgr.appName = QBDBMGRN;
			appQBDBMgr.exeName = "qbdbmgrn.exe";
            appQBDBMgr.IsOutboundExceptionDefined = false;
            appQBDBMgr.IsInboundExceptionDefined = false;
			ExceptionsAppExe.Add(appQBDBMgr);

			QBFWException appQBW32 = new QBFWException();
			appQBW32.appName = "QuickBooks Application";
			appQBW32.exeName = "qbw32.exe";
			appQBW32.IsOutboundExceptionDefined = false;
			appQBW32.IsInboundExceptionDefined = false;
			ExceptionsAppExe.Add(appQBW32);

			QBFWException appDbMgrExe = new QBFWException();
			appDbMgrExe.appName = "Quickbooks DB Manager Exe";
			appDbMgrExe.exeName = "dbmanagerexe.exe";
			appDbMgrExe.IsOutboundExceptionDefined = false;
			appDbMgrExe.IsInboundExceptionDefined = false;
			ExceptionsAppExe.Add(appDbMgrExe);

			QBFWException appQBFileMgr = new QBFWException();
			appQBFileMgr.appName = "Quickbooks File Management";
			appQBFileMgr.exeName = "filemanagement.exe";
			appQBFileMgr.IsOutboundExceptionDefined = false;
			appQBFileMgr.IsInboundExceptionDefined = false;
			ExceptionsAppExe.Add(appQBFileMgr);
		}

		

		/// <summary>
		/// Win32 error codes. GetUncPathFromLocalPath compares against ERROR_MORE_DATA to decide
		/// whether to retry with a larger buffer and treats NO_ERROR (0) as success.
		/// </summary>
		public const int NO_ERROR=0;
		public const int UNIVERSAL_NAME_INFO_LEVEL=1;
		public const int ERROR_BAD_DEVICE=1200;
		public const int ERROR_CONNECTION_UNAVAIL=1201;
		public const int ERROR_EXTENDED_ERROR=1208;
		public const int ERROR_MORE_DATA=234;
		public const int ERROR_NOT_SUPPORTED=50;
		public const int ERROR_NO_NET_OR_BAD_PATH=1203;
		public const int ERROR_NO_NETWORK= 1222;
		public const int ERROR_NOT_CONNECTED=2250;

		/// <summary>
		/// Settings read by Init from the INI's QBConnectivityTool and Email sections; each builder
		/// is created with capacity 100, and 100 is passed as the buffer size to the profile
		/// reader.
		/// </summary>
		public  StringBuilder m_reversepingURL;
		public  StringBuilder m_dbserviceURL;
		public StringBuilder m_portserviceURL;
		public StringBuilder m_diraccessURL;
		public StringBuilder m_fileopenURL;
		public StringBuilder m_lookupErrorUrl;
		public StringBuilder m_CheckUpdatesURL;
		public StringBuilder m_ToolVersion;
		public StringBuilder m_helpUrl;
		public StringBuilder m_emailTo;
		public StringBuilder m_emailSubject;
		public StringBuilder m_emailBody;
		public StringBuilder m_EmailTimeout;
        public StringBuilder m_liveCommunityURL;
        public StringBuilder m_TrackerURL;
		/// <summary>
		/// Returned by GetInstallationType. QB_Server_Only means only a database engine was found
		/// through the service scan, and QB_Enterprise changes the log folder chosen by
		/// GetLogFileLoc.
		/// </summary>
		public enum QBInstallationType
		{
			QB_Unknown = 0,
			QB_Basic = 1,
			QB_SimpleStart = 2,
			QB_Pro = 3,
			QB_Premier = 4,
			QB_Enterprise = 5,
			QB_Server_Only = 6

		}

		/// <summary>
		/// ProblemFixed means a repair step succeeded, as in FixPermission, or that
		/// CFRetCodeToQBConnectivityRetCode saw NdFileHasProblem.
		/// </summary>
		public enum QBConnectivityReturnCodes
		{
			Success = 0,
			Failure = 1,
			ProblemFixed = 2
		};

		/// <summary>
		/// Set by Init and by IsExceptionDefinedAlready, and overwritten with 8019 by
		/// AddPortFirewall for versions 19 and later. It is the first entry of every range from
		/// GetPortRangeForApp.
		/// </summary>
		private static int m_PortFinderPort = 0;
		/// <summary>
		/// Database port from GetDBPort for the version given to Init or IsExceptionDefinedAlready.
		/// It is used for port exceptions, the DBPort out value and GetPortStatusString.
		/// </summary>
		public static int m_DBPort = 0;
		public static string  m_strPortRange;
		/// <summary>
		/// Set by GetInstallationType only when a recognised flavor is found; the server-only path
		/// returns without touching it. GetLogFileLoc reads it.
		/// </summary>
		public static QBInstallationType m_InstallType ;
		/// <summary>
		/// Version passed to Init. Rules get explicit ports only when it is above 19, and
		/// CheckQBFileConnectivity builds the service account name from it.
		/// </summary>
		private static int m_ProductVersion = 0;
        public static QBProducts  m_QBProducts;
		/// <summary>
		/// Per-instance app templates from InitializeExceptions.
		/// </summary>
		private List<QBFWException> ExceptionsAppExe;
		/// <summary>
		/// Folder prefix for the launcher and monitor executable paths built in
		/// PortsForIndividualQBVersions; it is read but not assigned in this class.
		/// </summary>
		public string commonFilesDir;
		//WINUTIL_FUNC_DEF(SSBSTATUS, SetServiceUserRWPermission, (LPCSTR filePath, LPCSTR serviceUsername, LPSTR ownerName, UINT bufLen, BOOL *errorOccurred)),
		[DllImport("PermissionMgr.dll", SetLastError = true,CharSet = CharSet.Ansi)]static extern bool SetServiceUserRWPermission(string filePath, string serviceUsername, ref string ownerName, int bufLen, ref bool errorOccurred);

		//WINUTIL_FUNC_DEF(SSBSTATUS, GetServerPort, (INT32 majorVersion, LPCSTR ipAddress, INT32 *port, BOOL *isPortFinderReachable)),
		[DllImport("NetworkRepairUtil.dll")]static extern void GetServerPort(int majorVersion, string ipAddress, ref int port, ref bool isPortFinderReachable);		

		/// <summary>
		/// Native test that fills isAbleToConnect and status; CheckQBFileConnectivity calls it only
		/// after its own checks pass or cannot run.
		/// </summary>
		[DllImport("NetworkRepairUtil.dll")] static extern void CheckFileConnectivity(string companyFilePath, string installPath, ref bool isAbleToConnect, ref int status);

		//WINUTIL_FUNC_DEF(SSBSTATUS, StartServer, (LPCSTR installPath, BOOL *status)),
		[DllImport("NetworkRepairUtil.dll")] static extern void StartServer(string installPath, ref bool status);

		//WINUTIL_FUNC_DEF(SSBSTATUS, DBServerPing, (LPCSTR serverMachineName, LPCSTR ipAddress, LPCSTR installPath, INT32 qbMajorVersion, INT16 dbPort, BOOL *isServerReachable)),				
		[DllImport("NetworkRepairUtil.dll")] static extern void DBServerPing(string serverMachineName, string ipAddress, string installPath, int qbMajorVersion, int dbPort, ref bool isServerReachable);
      
		/// <summary>
		/// Writes the folder for nFolder into pszPath, which callers size at 260 characters.
		/// Callers ignore the returned code and treat an empty builder as failure.
		/// </summary>
		[DllImport("shell32.dll")]static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

		//_UtilGetPrivateProfileInt@@YAIPBD0H00H@Z
        [DllImport("QBUtilities.DLL", EntryPoint = "?_UtilGetPrivateProfileInt@@YAIPBD0H00H@Z")]static extern uint _UtilGetPrivateProfileInt(string lpAppName, string lpAppKey, int nDefault, string lpFileName,string lpSourceFileName, int lineNum);


		//_UtilGetPrivateProfileString@@YAKPBD00PADK00H@Z
        [DllImport("QBUtilities.DLL", EntryPoint = "?_UtilGetPrivateProfileString@@YAKPBD00PADK00H@Z")]static extern uint _UtilGetPrivateProfileString(string lpAppName, string lpAppKey, string nDefault, [Out] StringBuilder returnValue, int nSize,  string lpFileName, string lpSourceFileName, int lineNum);

		//WNetGetUniversalName

		[DllImport("mpr.dll", CharSet = CharSet.Auto)]private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize);

		/// <summary>
		/// Receives the universal name when the first WNetGetUniversalName call can marshal
		/// straight into the struct.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		struct UNIVERSAL_NAME_INFO
		{
			[MarshalAs(UnmanagedType.LPTStr)] public string lpUniversalName;
		}
         
        /// <summary>
        /// Raw-buffer overload used for the retry after ERROR_MORE_DATA, when cb holds the size the
        /// API asked for.
        /// </summary>
        [DllImport("mpr", CharSet = CharSet.Auto)]
		protected static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);

		/// <summary>
		/// Probes only when the monitor service can be queried and is Running or Stopped.
		/// ServiceController reports a missing service when Status is read, so such failures land
		/// in the catch blocks: the inner one lets the scan go on to the next version, and the
		/// outer one ends it. For each version found, the enterprise path is tried before the
		/// standard one.
		/// </summary>
		public void GetAllQBServers()
		{
            // Shared across iterations, but CheckServerOnly sets its out value to "" before
            // anything else, so after each version's checks it holds that version's result only.
            string outInstallPath = "";
            try
            {
                ServiceController myService = new ServiceController("QBCFMonitorService");
                if (myService != null)
                {
                    if (myService.Status == ServiceControllerStatus.Running || myService.Status == ServiceControllerStatus.Stopped)
                    {
                        // Counts down from 30 to 16 inclusive, 15 versions, so newer versions are
                        // added first.
                        for (int i = 30; i >= QBConnectivity.DENALI_QB_MAJOR_VERSION; i--)
                        {
                            try
                            {
                                Console.WriteLine("checking Service QuickBooksDB" + i);
                                Logger.WriteToLog("checking Service QuickBooksDB" + i + "....");
                                ServiceController dbService = new ServiceController("QuickBooksDB" + i);
                                if (dbService != null)
                                {
                                    if (dbService.Status == ServiceControllerStatus.Running || dbService.Status == ServiceControllerStatus.Stopped)
                                    {
                                        if (CheckServerOnly(i, "EnterpriseServerPath", out outInstallPath)==true)
                                        {
                                            Logger.WriteToLog("found Enterprise");
                                        }
                                        else if (CheckServerOnly(i, "StandardServerPath", out outInstallPath) == true)
                                        {
                                            Logger.WriteToLog("found Pro/Prem");
                                        }

				                        // An empty value means neither registry path qualified, so
				                        // the version is skipped even though its service exists.
				                        if(outInstallPath != string.Empty)
				                        {
					                        // Trim the exe name off the end of the path
					                        string enginePath = outInstallPath;
					                        // Cuts at the last backslash: "C:\A\qbw32.exe" and the
					                        // server-only path "C:\A\" both give "C:\A".
					                        int lastSlash = enginePath.LastIndexOf(@"\");
					                        enginePath = enginePath.Substring(0, lastSlash);

					                        // Both stores get the same entry; m_ServerList is what
					                        // later turns this engine into firewall entries in
					                        // GetQBAppsForException.
					                        m_ServerList.Add(new QBServers(i, enginePath));
					                        m_SybaseDatabaseLists[i] = enginePath;                        
				                        }
                                    }
                                }
                            }
                            catch (System.Exception localException)
                            {
                                Logger.WriteToLog("Exception in service control manager: " + localException);
                            }
                        }
                    }
                }
            }
            catch (System.Exception localException)
            {
                Logger.WriteToLog("Exception in service control manager: " + localException);
            }
		}

		/// <summary>
		/// Checks for the engine DLL that matches the version: 18 uses dblib9, 19 uses dblib10, 25
		/// uses dblib11 and every other version uses dblib16. For example, ("C:\S", 24) tests
		/// "C:\S\dblib16.dll". exePath must not end in a backslash, which CheckServerOnly ensures
		/// before calling.
		/// </summary>
		public bool VerifyPathExists(string exePath, int ProdVersion)
		{
			if (ProdVersion == 18)
			{
				exePath += @"\dblib9.dll";
			}
			else if(ProdVersion == 19)
			{
				exePath += @"\dblib10.dll";
			}
			else if(ProdVersion == 25)
			{
                exePath += @"\dblib11.dll";
			}
            else
            {
                exePath += @"\dblib16.dll";
            }
			return File.Exists(exePath);
		}

		/// <summary>
		/// Runs cmd with /c so the text can use shell syntax, and logs stdout once the process
		/// closes it; ReadToEnd blocks until then. Standard error is not redirected and the exit
		/// code is not read, so the outcome shows only in the logged output.
		/// </summary>
		public void RunCommand(string cmd)
		{
			ProcessStartInfo sinfo = new ProcessStartInfo("cmd", "/c " + cmd);
			Logger.WriteToLog(cmd);
			sinfo.RedirectStandardOutput = true;
			sinfo.UseShellExecute = false;
			sinfo.CreateNoWindow = true;
			using (Process p = new Process())
			{
				p.StartInfo = sinfo;
				p.Start();
				string op = p.StandardOutput.ReadToEnd();
				Logger.WriteToLog(op);
			}
		}

		/// <summary>
		/// Requests a stop and waits up to 25 seconds; WaitForStatus throws on timeout, which the
		/// catch turns into false. If the service is still not Stopped after Refresh, a second Stop
		/// is sent but false is still returned.
		/// </summary>
		public bool StopService(string strServ)
		{
			Logger.WriteToLog("stopping " + strServ);
			ServiceController theSvc = new ServiceController(strServ);
			bool retVal = false;
            try
            {
                theSvc.Stop();
                theSvc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(25));
                theSvc.Refresh();
                if (theSvc.Status == ServiceControllerStatus.Stopped)
                {
                    Logger.WriteToLog(" Service Stopped ");
                    retVal = true;
                }
                else
                {
                    Logger.WriteToLog(" Trying to stop the service again");
                    theSvc.Stop();
                }
                
            }
            catch (System.Exception localException)
            {
                Logger.WriteToLog("Exception in Stop service: " + localException);
                retVal = false;
            }
            return retVal;
		}

		/// <summary>
		/// Stops one service per installed product, named from the major part of its Version
		/// string, so "24.0" gives "24". A version string without a dot is used whole.
		/// </summary>
		public void StopQBDBServices()
		{
			for(int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
			{
				FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
				DirectoryInfo di = fi.Directory;
				string version = m_QBProducts.InstalledQBProducts[i].Version;
                int iPos = version.IndexOf('.');
                if (iPos != -1)
                {
                    version = version.Substring(0, iPos);
                }
                // StopService's result is not checked here, so a service that fails to stop shows
                // only in the log.
                string serv = "QuickBooksDB" + version;
				StopService(serv);
			}
		}

		/// <summary>
		/// Opens a TCP port on every scope in the current profile through the older firewall API.
		/// Any COM failure, such as a missing firewall service, returns false.
		/// </summary>
		private bool AddPortExp(int portNum, string portName)
		{
			try
			{

				Type typeFWOpenPort = Type.GetTypeFromProgID(PROGID_OPEN_PORT);
				INetFwOpenPort openPort = Activator.CreateInstance(typeFWOpenPort) as INetFwOpenPort;
				Type typeFWMgr = Type.GetTypeFromCLSID(new Guid ( CLSID_FIREWALL_MANAGER ));
				INetFwMgr fwMgr = Activator.CreateInstance(typeFWMgr) as INetFwMgr;
				INetFwProfile fwProfile = null;
				fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
				openPort.Name = portName;
				openPort.Port = portNum;
				openPort.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
				openPort.Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
				fwProfile.GloballyOpenPorts.Add(openPort);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
          }

		public void StartQBDBServices()
		{
			for(int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
			{
				FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
				DirectoryInfo di = fi.Directory;
				string version = m_QBProducts.InstalledQBProducts[i].Version;
                int iPos = version.IndexOf('.');
                if (iPos != -1)
                {
                    version = version.Substring(0, iPos);
                }
                
				// Sets the versioned DB service to manual start before starting it. The space
				// after "start=" is part of sc syntax, and results appear only in the log through
				// RunCommand.
				RunCommand("sc config QuickBooksDB" + version + " start= demand");
				RunCommand("sc start QuickBooksDB" + version);
           }
		}

	

		/// <summary>
		/// Builds the firewall entries for every installed product and every server in
		/// m_ServerList, then adds the launcher and monitor entries once, carrying the port lists
		/// gathered across versions. When the profile forbids application exceptions, each version
		/// adds a port-only entry instead, and one port entry for the port finder is added here.
		/// Entries go into the static m_ProgApps, which is also the list Init passes as ProgApps.
		/// </summary>
		public void GetQBAppsForException(string iniFile, ref ArrayList ProgApps)
		{		

			// Passed by ref to each per-version call so each call can add its version's ports to
			// the same two entries.
			QBFWException appExceptionForQBLauncher = new QBFWException();
			QBFWException appExceptionForQBCFMonitorService = new QBFWException();

			for(int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
			{
				FileInfo fi = new FileInfo(m_QBProducts.InstalledQBProducts[i].Path);
				string exePath = fi.DirectoryName;
				string version = m_QBProducts.InstalledQBProducts[i].Version;
                int iPos = version.IndexOf('.');
                if (iPos != -1)
                {
                    version = version.Substring(0, iPos);
                }
				PortsForIndividualQBVersions(version, exePath, ref appExceptionForQBLauncher, ref appExceptionForQBCFMonitorService);
			}

            // Server-only engines go through the same expansion. A server whose folder matches an
            // installed product's adds no new app entries, because m_AddedApps already holds those
            // paths.
            foreach (QBServers server in m_ServerList)
            {
                int version = server.m_productVersion;
                string exePath = server.m_installPath;
                PortsForIndividualQBVersions(version.ToString(), exePath, ref appExceptionForQBLauncher, ref appExceptionForQBCFMonitorService);               
            }

			// IsApplicationExceptionAllowed is not guarded here, so a COM failure propagates to
			// Init's catch and Init returns false.
			if(IsApplicationExceptionAllowed()==true)
			{
				m_ProgApps.Add(appExceptionForQBCFMonitorService);
				m_ProgApps.Add(appExceptionForQBLauncher);
				
			}
			else
			{
				// Port-only entry for the port finder; its portRange is just m_PortFinderPort as
				// text.
				QBFWException appPortExceptionForMonitorService = new QBFWException();
				appPortExceptionForMonitorService.appName = QB_FILE_MONITOR_SERVICE;
				appPortExceptionForMonitorService.exeName = null;
				appPortExceptionForMonitorService.exePath = null;
				appPortExceptionForMonitorService.portRange = m_PortFinderPort.ToString();
				appPortExceptionForMonitorService.IsOutboundExceptionDefined = false;
				appPortExceptionForMonitorService.IsInboundExceptionDefined = false;
				appPortExceptionForMonitorService.IsPortException = true;
				m_ProgApps.Add(appPortExceptionForMonitorService);
			}

		}

		/// <summary>
		/// ProductVersion must parse as an integer, or Convert.ToInt32 throws. In application mode
		/// each template becomes an entry with exePath = Path + "\" + exe name and this version's
		/// port range, added only if the path is new. The launcher and monitor entries get fixed
		/// paths under commonFilesDir and accumulate ranges. Otherwise one port-only DB entry is
		/// added for every call, with no duplicate check.
		/// </summary>
		private void PortsForIndividualQBVersions(string ProductVersion, string Path, ref QBFWException appExceptionForQBLauncher, ref QBFWException appExceptionForQBCFMonitorService)
		{	
			if(IsApplicationExceptionAllowed() == true)
			{
				foreach (QBFWException exceptionApp in ExceptionsAppExe)
				{
					QBFWException appException = exceptionApp;
					if (exceptionApp.appName.Length > 0 && exceptionApp.exeName.Length > 0)
					{
						appException.IsInboundExceptionDefined = false;
						appException.IsOutboundExceptionDefined = false;
						appException.productVersion = Convert.ToInt32(ProductVersion);
						appException.exePath = Path + "\\" + exceptionApp.exeName;
						appException.portRange = GetPortRangeForApp(appException.productVersion);
						// The first version seen for a path is kept; later versions sharing that
						// folder add neither an entry nor their port range.
						if (!m_AddedApps.ContainsKey(appException.exePath))
						{
							m_AddedApps.Add(appException.exePath, appException);
							m_ProgApps.Add(appException);
							appException.IsPortException = false;
							Logger.WriteToFileInfo("Added windows firewall Exception for application =" + exceptionApp.appName.ToString() + "  ExeName =" + exceptionApp.exeName.ToString());
						}
					}
				}
				string strPortRange = GetPortRangeForApp(Convert.ToInt32(ProductVersion));
				// Launcher and monitor paths do not depend on the version, so every call writes
				// the same values and only portRange grows.
				appExceptionForQBLauncher.exePath = commonFilesDir + "\\" + @"qblaunch.exe";
				appExceptionForQBLauncher.IsInboundExceptionDefined = false;
				appExceptionForQBLauncher.IsOutboundExceptionDefined = false;
				appExceptionForQBLauncher.IsPortException = false;
				appExceptionForQBLauncher.appName = "Quickbooks Launcher";
				appExceptionForQBLauncher.exeName = "qblaunch.exe";
				if (appExceptionForQBLauncher.portRange != null && appExceptionForQBLauncher.portRange.Length > 0)
				{
					// Appends only when this version's whole list is not already a substring, so a
					// repeated version adds nothing. With ranges "A" and then "B", portRange
					// becomes "A,B".
					if (!appExceptionForQBLauncher.portRange.Contains(strPortRange))
						appExceptionForQBLauncher.portRange = appExceptionForQBLauncher.portRange + "," + strPortRange;

				}
				else
				{
					appExceptionForQBLauncher.portRange = strPortRange;

				}

                appExceptionForQBCFMonitorService.exePath = commonFilesDir + "\\" + @"QBCFMonitorService.exe";
				appExceptionForQBCFMonitorService.IsInboundExceptionDefined = false;
				appExceptionForQBCFMonitorService.IsOutboundExceptionDefined = false;
				appExceptionForQBCFMonitorService.IsPortException = false;
				appExceptionForQBCFMonitorService.appName = "QuickBooks File Monitor Service";
				appExceptionForQBCFMonitorService.exeName = "QBCFMonitorService.exe";
				if (appExceptionForQBCFMonitorService.portRange != null && appExceptionForQBCFMonitorService.portRange.Length > 0)
				{
					if (!appExceptionForQBCFMonitorService.portRange.Contains(strPortRange))
						appExceptionForQBCFMonitorService.portRange = appExceptionForQBCFMonitorService.portRange + "," + strPortRange;
				}
				else
				{
					appExceptionForQBCFMonitorService.portRange = strPortRange;
				}

				

			}
			else
			{
				QBFWException appPortException = new QBFWException();
				appPortException.appName = QB_DBMGR_TCP;
				appPortException.exeName = null;
				appPortException.exePath = null;
				appPortException.productVersion  = Convert.ToInt32(ProductVersion);
				appPortException.portRange = GetPortRangeForApp(appPortException.productVersion);
				appPortException.IsOutboundExceptionDefined = false;
				appPortException.IsInboundExceptionDefined = false;
				appPortException.IsPortException = true;
				m_ProgApps.Add(appPortException);
			}
		}

		/// <summary>
		/// Reads sections CommonApp-1 to CommonApp-14 (the loop stops before 15) for AppName and
		/// ExeName, and adds an entry for each section where both are non-empty after trimming.
		/// Paths point into the folder of the path from GetCommonFolderPath, and ranges use
		/// m_ProductVersion, so Init should run first. An empty common path makes FileInfo throw,
		/// and nothing here catches it.
		/// </summary>
		public void GetQBCommonAppsForException(string iniFile, ref ArrayList ProgApps)
		{
			string emptyStr = "";

			FileInfo fi = new FileInfo(GetCommonFolderPath());
			string exePath = fi.DirectoryName;
			for (int i = 1; i < MAX_APP_FOR_EXCEPTION; i++)
			{
				QBFWException app = new QBFWException();
				StringBuilder appNameStr = new StringBuilder(100);
				_UtilGetPrivateProfileString("CommonApp-" + i, "AppName", emptyStr, appNameStr, 100, iniFile, "", 0);

				StringBuilder appExeNameStr = new StringBuilder(100);
				_UtilGetPrivateProfileString("CommonApp-" + i, "ExeName", emptyStr, appExeNameStr, 100, iniFile, "", 0);

				app.appName = appNameStr.ToString().Trim();
				app.exeName = appExeNameStr.ToString().Trim();
				if (app.appName.Length > 0 && app.exeName.Length > 0)
				{
					app.exePath = exePath + "\\" + app.exeName.Trim();
					app.portRange = GetPortRangeForApp(m_ProductVersion);
					ProgApps.Add(app);
					Logger.WriteToFileInfo("Added windows firewall Exception for application =" + app.appName.ToString() + "  ExeName =" + app.exeName.ToString());
				}
			}
		}

		/// <summary>
		/// Sets the port finder port, DB port and product version before the try, so they stay set
		/// even if a later step fails. Then it reads the help links and mail settings, builds
		/// m_ProgApps, and collects up to nine common and nine app log patterns. Any exception is
		/// logged and returns false, leaving whatever was read so far.
		/// </summary>
		public bool Init(string iniFile, int QBProductVersion, int PortFinderPort)
		{
            Logger.WriteToLog("Entered the QBConnectivity.cs Init Method");
            Logger.WriteToLog("Init Method parameters: INI File = " + iniFile + " QBProductVersion = " + QBProductVersion.ToString() + " PortFinderPort =" + PortFinderPort.ToString());
			m_PortFinderPort = PortFinderPort;
			// GetDBPort reads the global INI for versions 19 and later, so that file's port
			// settings decide m_DBPort.
			m_DBPort = GetDBPort(QBProductVersion);
			m_ProductVersion = QBProductVersion;
			// Replaces the QBProducts made in the constructor. GetQBAppsForException and the
			// service start and stop methods read this object.
			m_QBProducts = new QBProducts();
            Logger.WriteToLog("Reading some settings");
			try 
			{
				string emptyStr = "";

				m_reversepingURL = new StringBuilder(100);
				m_dbserviceURL = new StringBuilder(100);
				m_portserviceURL = new StringBuilder(100);
				m_diraccessURL = new StringBuilder(100);
				m_fileopenURL = new StringBuilder(100);
				_UtilGetPrivateProfileString("QBConnectivityTool", "ReversePingHelpURL", emptyStr, m_reversepingURL, 100, iniFile, "", 0);
				_UtilGetPrivateProfileString("QBConnectivityTool", "DBServiceHelpURL", emptyStr, m_dbserviceURL, 100, iniFile, "", 0);
				_UtilGetPrivateProfileString("QBConnectivityTool", "PortServiceHelpURL", emptyStr, m_portserviceURL, 100, iniFile, "", 0);
				_UtilGetPrivateProfileString("QBConnectivityTool", "DirAccessHelpURL", emptyStr, m_diraccessURL, 100, iniFile, "", 0);
				_UtilGetPrivateProfileString("QBConnectivityTool", "FileOpenHelpURL", emptyStr, m_fileopenURL, 100, iniFile, "", 0);
				m_lookupErrorUrl = new StringBuilder(100);
				_UtilGetPrivateProfileString("QBConnectivityTool", "LookupErrorMsg", emptyStr, m_lookupErrorUrl, 100, iniFile, "", 0);
				m_CheckUpdatesURL = new StringBuilder(100);
				_UtilGetPrivateProfileString("QBConnectivityTool", "CheckUpdates", emptyStr, m_CheckUpdatesURL, 100, iniFile, "", 0);
				m_helpUrl = new StringBuilder(100);
				_UtilGetPrivateProfileString("QBConnectivityTool", "HelpUrl", emptyStr, m_helpUrl, 100, iniFile, "", 0);

                m_liveCommunityURL = new StringBuilder(100);
                _UtilGetPrivateProfileString("QBConnectivityTool", "LiveCommunityURL", emptyStr, m_liveCommunityURL, 100, iniFile, "", 0);

                

				m_emailTo = new StringBuilder(100);
				_UtilGetPrivateProfileString("Email", "emailto", emptyStr, m_emailTo, 100, iniFile, "", 0);

				m_emailSubject = new StringBuilder(100);
				_UtilGetPrivateProfileString("Email", "subject", emptyStr, m_emailSubject, 100, iniFile, "", 0);

				m_emailBody = new StringBuilder(100);
				_UtilGetPrivateProfileString("Email", "body", emptyStr, m_emailBody, 100, iniFile, "", 0);

				m_EmailTimeout = new StringBuilder(100);
				_UtilGetPrivateProfileString("Email", "timeout", emptyStr, m_EmailTimeout, 100, iniFile, "", 0);

				// m_ServerList must already be filled by GetAllQBServers for server-only engines
				// to get entries.
				GetQBAppsForException(iniFile, ref m_ProgApps);

                Logger.WriteToLog("Reading common log info");
				for (int i = 1; i < MAX_LOGS; i++)
				{
					StringBuilder logNameStr = new StringBuilder(100);
					_UtilGetPrivateProfileString("Email", "log-com-" +  i.ToString(), emptyStr, logNameStr, 100, iniFile, "", 0);
					// Missing keys come back as the empty default and are skipped, so gaps in the
					// numbering are allowed.
					if(logNameStr.Length > 0)
					{
						m_CommonLogsList.Add(logNameStr.ToString());
					}
				}

                Logger.WriteToLog("Reading app log info");
				for (int i = 1; i < MAX_LOGS; i++)
				{
					StringBuilder logNameStr = new StringBuilder(100);
					_UtilGetPrivateProfileString("Email", "log-app-"+i.ToString(), emptyStr, logNameStr, 100, iniFile, "" , 0);
					if(logNameStr.Length > 0)
					{
						m_AppLogsList.Add(logNameStr.ToString());
					}
				}
			} 
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception in initializing app: " + e);
				return false;
			}
            Logger.WriteToLog("returning from init");            
			return true;
		}

		/// <summary>
		/// For an enterprise install, the version is lowered by MAX_LOGS (10) before it names the
		/// app log folder, so version 24 gives a folder named "14.0". Both paths are built under
		/// SHGetFolderPath folders and end with a backslash. Returns false when either folder
		/// lookup gives an empty result; the out strings keep "" for anything not yet built.
		/// </summary>
		private bool GetLogFileLoc(int QBProductVersion, out string AppLogPath, out string CommLogPath)
		{
			Logger.WriteToLog("Entered the GetLogFileLoc method");
			Logger.WriteToLog("GetLogFileLoc Method Parameters: QBProductVersion = " + QBProductVersion); 
			if (m_InstallType == QBInstallationType.QB_Enterprise)
			{
				QBProductVersion = QBProductVersion - MAX_LOGS;
			}
			AppLogPath = "";
			CommLogPath = "";

			StringBuilder szPath = new StringBuilder(260);
			SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_APPDATA, IntPtr.Zero, 0, szPath);
            if (szPath.Length > 0)
            {
                szPath.Append(@"\Intuit\QuickBooks DB Server Manager\");
                CommLogPath = szPath.ToString();
                Logger.WriteToLog("CommLogPath is :" + CommLogPath);
            }
            else
            {
                return false;
            }

			StringBuilder szAppPath = new StringBuilder(260);
			SHGetFolderPath(IntPtr.Zero, CSIDL_LOCAL_APPDATA, IntPtr.Zero, 0, szAppPath);
            if (szAppPath.Length > 0)
            {
                szAppPath.Append(@"\Intuit\QuickBooks\Log\" + QBProductVersion + ".0\\");
                AppLogPath = szAppPath.ToString();
                Logger.WriteToLog("AppLogPath is :" + AppLogPath);
            }
            else
            { 
                return false;
            }
            return true;         
		}
		/// <summary>
		/// Collects the full paths of files matching each pattern, each followed by ";", so two
		/// matches give "C:\x\a.log;C:\x\b.log;". GetLogFileLoc's result is not checked. An empty
		/// folder path makes DirectoryInfo throw, and each pattern's catch logs it and moves on, as
		/// it does for a missing folder.
		/// </summary>
		public string GetLogFilesList()
		{
            Logger.WriteToLog("Entered the GetLogFilesList Method");
			string logFilesList = "";
            string CommonLogsPath = "";
            string AppLogsPath = "";
            GetLogFileLoc(m_ProductVersion, out AppLogsPath, out CommonLogsPath);
			foreach (string pattern in m_CommonLogsList)
			{
				try
				{
					DirectoryInfo di = new DirectoryInfo(CommonLogsPath);
					FileInfo[] logFiles = di.GetFiles(pattern);
					foreach (FileInfo fi in logFiles)
					{
						logFilesList += fi.FullName;
						logFilesList += ";";
                        Logger.WriteToLog("Log Files list = " + fi.FullName.ToString());
					}
				}
				catch(Exception e)
				{
                    Logger.WriteToLog("Could not find log file in directory : " + CommonLogsPath + " " + e);
				}
			}

			foreach (string pattern in m_AppLogsList)
			{
				try
				{
					DirectoryInfo di = new DirectoryInfo(AppLogsPath);
					FileInfo[] logFiles = di.GetFiles(pattern);
					foreach (FileInfo fi in logFiles)
					{
						logFilesList += fi.FullName;
						logFilesList += ";";
                        Logger.WriteToLog("Log Files list = " + fi.FullName.ToString());
					}
				}
				catch(Exception e)
				{
                    Logger.WriteToLog("Could not find log file in directory : " + AppLogsPath + " " + e);
				}
			}
            Logger.WriteToLog("Exiting GetLogFilesList Method. Returning logFilesList");
			return logFilesList;
		}

		/// <summary>
		/// Counts non-loopback adapters with at least one unicast address, whatever their
		/// operational status, which is only logged. If enumeration throws partway, the count
		/// reached so far is returned.
		/// </summary>
		public int GetNumNetInterfaces()
		{
			Logger.WriteToLog("Entering GetNumNetInterfaces method");
			int number = 0;

			try
			{
				NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in adapters)
				{	
					IPInterfaceProperties properties = adapter.GetIPProperties();
                    Logger.WriteToLog("Interface: " + adapter.Name + "...  Operational Status: " + adapter.OperationalStatus);
                    if (properties.UnicastAddresses.Count > 0 && (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback))
                    {
                        number++;
                    }
                    if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        Logger.WriteToLog("Network interface points to localhost.. NetworkInterfaceType is LOOPBACK ");
                    }
				}
				Logger.WriteToLog("Number of network cards found : " + number);
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while getting number of network cards: " + e);
			}			
			return number;
		}

		/// <summary>
		/// Asks CFFinder to create the ND file for the company file and maps its code through
		/// CFRetCodeToQBConnectivityRetCode; any exception leaves Failure.
		/// </summary>
		public QBConnectivityReturnCodes CheckNDFile(string companyFileName)
		{
			Logger.WriteToLog("Entering Check ND file method");
			Logger.WriteToLog("CheckNDFile method: Parameters: CompanyFileName =" + companyFileName);
			CFFinder cfFinder = new CFFinder();
			QBConnectivityReturnCodes returnVal = QBConnectivityReturnCodes.Failure;


			try
			{
				FileInfo fi = new FileInfo(companyFileName);
				CFFinder.cfReturnCodes returnCode = cfFinder.CreateNdFile(companyFileName,true);
                returnVal = CFRetCodeToQBConnectivityRetCode(returnCode);				
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while Checking ND file: " + e);
			}

			return returnVal;
		}
		/// <summary>
		/// Runs three checks in order and stops at the first failure: adapters enabled, loopback
		/// resolvable, then allowed-port filtering. ErrorString then holds the adapter message,
		/// "Absent / Broken" or the blocked port list. An exception returns false with ErrorString
		/// possibly still empty.
		/// </summary>
		public bool TcpIpProtocolStatus(out string ErrorString)
		{
			Logger.WriteToLog("Entering TcpIPProtocolStatus method");
			ErrorString = "";
			string netstat = ENABLED;
			try
			{
				netstat = NetworkAdaptersEnabled();
				if (netstat == ENABLED)
				{
					if (IsLocalHostResolvable())
					{
						string blockedPortNum = ""; 
						if (FilteringOK(out blockedPortNum)==true)
							Logger.WriteToLog("TCPIPProtocol Method Successful!!!");
						else
						{
							ErrorString = "Some ports " + blockedPortNum + " may have blocked";
							Logger.WriteToLog("Error String =" + ErrorString + " Returning False");
							return false;

						}
					}
					else
					{ 
						ErrorString = "Absent / Broken";
						Logger.WriteToLog("Error String =" + ErrorString + " Returning False");
						return false	;
					}
				}
				else
				{
					ErrorString = netstat;
					Logger.WriteToLog("Error String =" + ErrorString + " Returning False");
					return false;
				}	
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while getting TCP IP adaptor status: " + e);
				return false;
			}
			Logger.WriteToLog("TcpIPProtocolStatus method Successfuly completed!");
			return true;
		}
        /// <summary>
        /// Builds the account name "QBDataServiceUser" + version (24 gives "QBDataServiceUser24")
        /// and checks the ACL of the path as a file, or else as a directory. If no rule names the
        /// account, the ACL could not be read, or the path is neither, it asks CFFinder to grant
        /// that account rights and returns ProblemFixed or Failure. Success means the account was
        /// already listed.
        /// </summary>
        public QBConnectivityReturnCodes FixPermission(int QBProductVersion, string localPath)
        {
            Logger.WriteToLog("Entering FixPermission Method");
            Logger.WriteToLog("FixPermission parameters: QBProductversion =" + QBProductVersion + "Local path = " + localPath);
            AuthorizationRuleCollection acl = null;
            bool permissionSet = false;
            QBConnectivityReturnCodes returnVal = QBConnectivityReturnCodes.Failure;
            string user = "QBDataServiceUser" + QBProductVersion;


            if (File.Exists(localPath))
            {
                FileInfo fi = new FileInfo(localPath);

                try
                {
                    // A failure leaves acl null; IsUserAllowedToAccessFilePath then catches the
                    // resulting error and returns false, which leads to the set step.
                    acl = File.GetAccessControl(localPath).GetAccessRules(true, true, typeof(NTAccount));
                    Logger.WriteToLog("Successful in getting Authorization Rule Collection for file name" + localPath);
                }
                catch (System.Exception e)
                {
                    Logger.WriteToLog("Exception while getting Authorization Rule Collection for file name: " + localPath + " " + e);
                }

                permissionSet = IsUserAllowedToAccessFilePath(user, acl);
            }
            else if (Directory.Exists(localPath))
            {
                DirectoryInfo di = new DirectoryInfo(localPath);
                try
                {
                    acl = di.GetAccessControl().GetAccessRules(true, true, typeof(NTAccount));
                    Logger.WriteToLog("Successful in getting Authorization Rule Collection for directory name: " + localPath);
                }
                catch (System.Exception e)
                {
                    Logger.WriteToLog("Exception while getting Authorization Rule Collection for file name: " + localPath + " " + e);
                }

                permissionSet = IsUserAllowedToAccessFilePath(user, acl);

            }
            else
            {
                Logger.WriteToLog("The file path is invalid");
            }
            
            if(permissionSet == false)
            {
                Logger.WriteToLog("Current Directory before loading Permission Mgr: " + Directory.GetCurrentDirectory());
                Logger.WriteToLog("Proper permission was not set for " + localPath + ".Setting the permission..");
                
                try
                {
                    bool errorOccured;
                    // errorOccured decides the result; an exception from this call leaves Failure.
                    CFFinder.SetPermissionsForSpecificQBDataServiceUser(localPath, user, out errorOccured);
                    if (errorOccured == true)
                    {
                        returnVal = QBConnectivityReturnCodes.Failure;
                        Logger.WriteToLog("Permission for " + user + " for the folder " + localPath + " is not set error occured");
                    }
                    else
                    {
                        returnVal = QBConnectivityReturnCodes.ProblemFixed;
                        Logger.WriteToLog("Permission for " + user + " for the folder " + localPath + "is successfully set");
                    }
                }
                catch (System.Exception e)
                {
                    Logger.WriteToLog("Exception while setting permission for " + localPath + " " + e);

                }
            }
            else
            {
                returnVal = QBConnectivityReturnCodes.Success;
                Logger.WriteToLog("Permissions set correctly for user.");
            }

            Logger.WriteToLog("Fixed the permissions for folder ");
            return returnVal;
        }

		/// <summary>
		/// The first call marshals straight into the struct. If the API reports ERROR_MORE_DATA, it
		/// has put the needed size into cb, so the call is repeated with an unmanaged buffer of
		/// that size and the result is copied out; the buffer is freed in finally. For a
		/// mapped-drive path like "Z:\data\co.qbw", success appends the share form, such as
		/// "\\server\share\data\co.qbw". Returns the Win32 code, and uncPath changes only on 0.
		/// </summary>
		public static int GetUncPathFromLocalPath(string localPath, StringBuilder uncPath)
		{
			UNIVERSAL_NAME_INFO universalnameinfo = new UNIVERSAL_NAME_INFO();
			int cb = Marshal.SizeOf(universalnameinfo);
			int i = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ref universalnameinfo, ref cb);
			if (ERROR_MORE_DATA == i)
			{
				IntPtr intptr = Marshal.AllocHGlobal(cb);
				try
				{
					i = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, intptr, ref cb);
					if (i == 0)
						universalnameinfo = (UNIVERSAL_NAME_INFO) Marshal.PtrToStructure(intptr, typeof(UNIVERSAL_NAME_INFO));
				}
				finally
				{
					Marshal.FreeHGlobal(intptr);
				}
			}
			if(i == 0)
				uncPath.Append(universalnameinfo.lpUniversalName);
			return i;
		}

		/// <summary>
		/// Calls the native port lookup for the given version and address. The reachability flag
		/// starts true and only the native call changes it. The port argument and the port found
		/// are both only logged.
		/// </summary>
		public bool PingPortFinder(string ipAddress, int port, int QBProductVersion)
		{
			Logger.WriteToLog("Entered PingPortFinder method.");
			Logger.WriteToLog("PingPortFinder Method parameters: IP Address = " + ipAddress + "Port =" + port + "QBProductVersion =" + QBProductVersion);
			int returnedPort = 0;
			bool isPortFinderReachable = true;
			try
			{
				GetServerPort(QBProductVersion, ipAddress, ref returnedPort, ref isPortFinderReachable);
				Logger.WriteToLog("Get Server Port method completed");
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while pinging port finder: " + e);
			}
			Logger.WriteToFileInfo("PingPortFinderMethod completed. Port Number = " + returnedPort + " Return Value = " + isPortFinderReachable);
			return isPortFinderReachable;
		}

		

		/// <summary>
		/// Resumes the monitor service if it is paused and otherwise asks it to start; neither call
		/// waits for the new state. Start on a service that is already running throws, which
		/// returns false here.
		/// </summary>
		public bool StartMonitorService()
		{
            Logger.WriteToLog("Entered StartMonitorService method. No Parameters");
			bool status = true;
			string serviceName = "QBCFMonitorService";
			ServiceController monSvc = new ServiceController(serviceName);
			try
			{
					if (monSvc.Status.Equals(ServiceControllerStatus.Paused))
					{
						monSvc.Continue();
					}
					else
					{
						monSvc.Start();
					}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while starting Monitor service: " + e);
				status = false;
			}
			finally
			{
				monSvc.Close();
			}
            Logger.WriteToFileInfo("Sevice Name: " + serviceName + " started status=" + status);
			return status;
		}

		/// <summary>
		/// status starts false and only the native StartServer sets it; exceptions are logged and
		/// leave it as it was.
		/// </summary>
		public void StartDBService(string installPath, out bool status)
		{
            Logger.WriteToLog("Entered StartDBService method.");
            Logger.WriteToFileInfo("StartDBService Method parameters: installPath = " + installPath);
			status = false;
			try
			{
				StartServer(installPath, ref status);
				Logger.WriteToLog("Start Server method completed");
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while starting DB service: " + e);
			}
            Logger.WriteToFileInfo("StartDBService completed. Return Value = " + status);
		}

        

		/// <summary>
		/// A paused service gets Continue and any other state gets Stop; neither call waits for the
		/// result. Errors such as a missing service return false, and the handle is closed in every
		/// case.
		/// </summary>
		public bool StopQBService(string strSVCName)
		{
            Logger.WriteToLog("Entered Stop Service method. No Parameters");
			bool status = true;
			ServiceController serv = new ServiceController(strSVCName);
			try
			{
				if (serv.Status.Equals(ServiceControllerStatus.Paused))
				{
					serv.Continue();
				}
				else
				{
					serv.Stop();
				}
			}
			catch(System.Exception e)
			{
                Logger.WriteToLog("Exception while stopping Monitor service: " + e);
				status = false;
			}
			finally
			{
				serv.Close();
			}
            Logger.WriteToFileInfo("Sevice Name: " + strSVCName + " stopped status=" + status);
			return status;
		}

		/// <summary>
		/// Tests the company file's folder by creating a GUID-named .tmp file there, writing to it,
		/// reading one character back and deleting it, so "C:\Data\co.qbw" gives
		/// "C:\Data\&lt;guid&gt;.tmp". A path whose last backslash is absent or at index 0 is not
		/// tested and returns true. Any IO error returns false, and a file whose delete failed
		/// stays behind.
		/// </summary>
		public bool CheckWritable(string companyFilePath)
		{
			try
			{				
				Logger.WriteToLog("Checking Readability/Writability on file ");
				int iPos = companyFilePath.LastIndexOf('\\');
				
				if(iPos > 0)
				{				
					string tempfilename = Guid.NewGuid().ToString() + ".tmp";
					string tempfilepath = companyFilePath.ToString();
					tempfilepath = tempfilepath.Remove(iPos+1);
					tempfilepath += tempfilename;

					Logger.WriteToLog("Checking writability on file " + tempfilepath);

					using (TextWriter writer = new StreamWriter(tempfilepath))
					{
						writer.Write("CAT Tool");
					}
					 
					Logger.WriteToLog("Checking readability on file " + tempfilepath);

					using (TextReader reader = new StreamReader(tempfilepath))
					{
						reader.Read();
					}
					 
					Logger.WriteToLog("Checking Deletability on file " + tempfilepath);
					File.Delete(tempfilepath);
				}
				Logger.WriteToFileInfo("Readability/Writability is ok on file ");								
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while checking file dir accessibility: " + e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// dirWritable is reported separately and never changes the return value. A UNC path that
		/// resolves to this machine is mapped to the local share path, the ND file is checked
		/// through ReWriteNDFileWithNotification, and the service account's rights are checked
		/// before the native test; a remote UNC path goes straight to the native test. Status -6000
		/// marks an ND file problem and -6177 missing rights. An exception returns false, and the
		/// out values keep what was set before it.
		/// </summary>
		public bool CheckQBFileConnectivity(string companyFilePath, string installPath, out bool isAbletoConnect, out int statusCode, out bool dirWritable)
		{
			dirWritable = true;
			Logger.WriteToLog("Entered CheckQBFileConnectivity method");
			Logger.WriteToLog("CheckQBFileConnectivity method parameters: CompanyFilePath = " + companyFilePath + " Install Path =" + installPath);
			statusCode = 0;
			isAbletoConnect = true;
			CFFinder cfFinder = new CFFinder();
			// Uses m_ProductVersion, so Init must have run; otherwise the name ends in 0.
			string user = "QBDataServiceUser" + m_ProductVersion; 

			try
			{
				dirWritable = CheckWritable(companyFilePath);
				if (companyFilePath.StartsWith(@"\\") == true)
				{
                    Logger.WriteToLog("File path is UNC path");
					// The ACL is read from the original UNC path, before any conversion to a local
					// path.
					AuthorizationRuleCollection acl = File.GetAccessControl(companyFilePath).GetAccessRules(true, true, typeof(NTAccount));

					if (IsUNCPathLocal(companyFilePath))
					{
						string localFilePath = companyFilePath;
                        Logger.WriteToLog("UNC path points to local machine");
						if (ConvertUNCToLocalPath(ref localFilePath) == true)
						{
							companyFilePath = localFilePath;
                            Logger.WriteToLog("The Local resolved path is: " + localFilePath);
							if (cfFinder.ReWriteNDFileWithNotification(companyFilePath, false) == CFFinder.cfReturnCodes.NdFileHasProblem)
							{
								statusCode = -6000;
								isAbletoConnect = false;
								Logger.WriteToFileInfo("Status code is 6000! Cannot Connect!");
							}
							else if (IsUserAllowedToAccessFilePath(user, acl) == false)
							{
								statusCode = -6177;
								isAbletoConnect = false;
                                Logger.WriteToLog("IsUserAllowedToAccessFilePath method failed! Status Code  = 6177. Cannot Connect!");
							}
							else
							{
								CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
							}					
						}
                        else
                        {
                            Logger.WriteToLog("UNC Conversion failed!");

                            // If the share cannot be mapped, the UNC path is tested as is, without
                            // the ND and rights checks.
                            CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                        }
					}
					else
					{
                        Logger.WriteToLog("This is UNC path of remote machine");
						CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
					}
				}
                else
                {
                    Logger.WriteToLog("File path is Local path, Not UNC Path");
                    AuthorizationRuleCollection acl = File.GetAccessControl(companyFilePath).GetAccessRules(true, true, typeof(NTAccount));

                    if (cfFinder.ReWriteNDFileWithNotification(companyFilePath, false) == CFFinder.cfReturnCodes.NdFileHasProblem)
                    {
                        statusCode = -6000;
                        isAbletoConnect = false;
                        Logger.WriteToFileInfo("ND file has a problem! 6000 error");
                    }
                    else if (IsUserAllowedToAccessFilePath(user, acl) == false)
                    {
                        statusCode = -6177;
                        isAbletoConnect = false;
                        Logger.WriteToFileInfo("User not allowed to access file path! Status Code: 6177. Cannot Connect!");

                    }
                    else
                    {

                        CheckFileConnectivity(companyFilePath, installPath, ref isAbletoConnect, ref statusCode);
                    }

                }
                    
            }
            catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while checking file connectivity: " + e);
				return false;
			}
            Logger.WriteToLog("Finished CheckQBFileConnectivity method");
			return isAbletoConnect;
		}

		/// <summary>
		/// Takes the host part after the leading two characters, so "\\srv\share\f.qbw" gives
		/// "srv". It resolves that host, by address when the text is an address, and reports local
		/// when any of its addresses is a loopback address or equals one of this machine's
		/// addresses. A lookup failure returns false.
		/// </summary>
		private bool IsUNCPathLocal(string companyFilePath)
		{
			Logger.WriteToLog("Entered IsUNCPathLocal method. Parameter: CompanyFile Path =" + companyFilePath);

			IPAddress[] hostAddresses, localAddresses;
			bool isLocalIP = false;
            string unc;
			string[] IpOrMachineName;			
			try
			{
				unc = companyFilePath.Substring(2);
				IpOrMachineName = unc.Split('\\');
				IPHostEntry ipHostEntries = null;
				Logger.WriteToFileInfo("Machine Name/ IP Address is : " + IpOrMachineName[0]);
				IPAddress ipAddress;
				if (IsIPAddressString(IpOrMachineName[0], out ipAddress))
				{
					ipHostEntries = Dns.GetHostEntry(ipAddress);
				}
				else
				{
					ipHostEntries = Dns.GetHostEntry(IpOrMachineName[0]);
				}
				hostAddresses = ipHostEntries.AddressList;
				localAddresses = Dns.GetHostAddresses(Dns.GetHostName());
				foreach (IPAddress hostAddress in hostAddresses)
				{
					if (IPAddress.IsLoopback(hostAddress))
					{
						Logger.WriteToLog("UNC path is Local!");
						isLocalIP = true;
						break;
					}
					foreach (IPAddress localAddress in localAddresses)
					{
						if (hostAddress.Equals(localAddress))
						{
							Logger.WriteToFileInfo("IP Address is Local");
							isLocalIP = true;
							break;
						}
					}
					if (isLocalIP)
						break;
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while dermining if UNC path points to Local Host: " + e);
				return false;
			}
			Logger.WriteToLog("FinishedIsUNCPathLocal Method. Reutrn Value: " + isLocalIP);
			return isLocalIP;
		}

		/// <summary>
		/// Only paths starting with a backslash are handled. The share name lies between the
		/// backslash after the host and the next one, so "\\srv\Data\Co\f.qbw" gives share "Data"
		/// and relative path "Co\f.qbw". The first disk share (Type 0) with that name supplies the
		/// local folder, giving "&lt;share folder&gt;\Co\f.qbw". A path with only host and share,
		/// such as "\\srv\Data", throws in Substring and returns false.
		/// </summary>
		private static bool ConvertUNCToLocalPath(ref string companyFileName)
		{
			Logger.WriteToLog("Entering ConvertUNCToLocalPath method. Parameter: CompanyFileName = " + companyFileName);
			string shareName = "";
			string relFileName = "";
			bool isUNCPath = companyFileName.StartsWith("\\");
			if (isUNCPath == true)
			{
				try
				{
					int findl, findr;
					findl = companyFileName.IndexOf("\\", 2);
					findr = companyFileName.IndexOf("\\", findl + 1);
					shareName = companyFileName.Substring(findl + 1, findr - findl - 1);
					relFileName = companyFileName.Substring(findr + 1, companyFileName.Length - findr - 1);
					// Doubling backslashes and escaping single quotes keeps the share name a
					// single WQL string literal.
					shareName = "'" + shareName.Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                    string Prepare;
                    Prepare = "select * from Win32_Share where Type=0 and Name=" + shareName;
                    Logger.WriteToLog("Select Query fired is: " + Prepare);
                    ObjectQuery oq = new ObjectQuery(Prepare);
					ManagementObjectSearcher searcher = new ManagementObjectSearcher(oq);
					ManagementObjectCollection shares = searcher.Get();
					foreach (ManagementObject mo in shares)
					{
						string fullNameShare = "";
						DirectoryInfo di = new DirectoryInfo(mo["Path"] as string);
						fullNameShare = di.FullName;
						fullNameShare = fullNameShare + "\\" + relFileName;
						companyFileName = fullNameShare;
                        Logger.WriteToLog("Full share name is: " + companyFileName);
						return true;
					}
				}
				catch (ArgumentException e)
				{
					Logger.WriteToLog("Unable to convert UNC path to Local path. Error message: " + e);
				}
				catch (System.Exception e)
				{
					Logger.WriteToLog("Unable to convert UNC path to Local path. Error message: " + e);
				}
                Logger.WriteToLog("UNC to local Path conversion failed!");
			}
			return false;

		}

		public static bool IsIPAddressString(string nameOrAddress, out IPAddress ipAddress)
		{
			Logger.WriteToLog("Entering IsIPAddressString method. Parameter: nameOrAddress = " + nameOrAddress);
			IPHostEntry ipHostEntries = Dns.GetHostEntry(nameOrAddress);
			ipAddress = IPAddress.Loopback;
			foreach (IPAddress address in ipHostEntries.AddressList)
			{
				if (address.ToString().Equals(nameOrAddress))
				{
					ipAddress = address;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The version is only logged. The path is the fixed DB startup log under common app data,
		/// returned only if the file exists; otherwise the result is null.
		/// </summary>
		public string GetDBLogFile(int QBProductVersion)
		{
			Logger.WriteToLog("Entering GetDBLogFile Method. Parameter: QBProductVersion = " + QBProductVersion);
			
			StringBuilder szPath = new StringBuilder(260);
			try
			{
				SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_APPDATA, IntPtr.Zero, 0, szPath);
				if (szPath.Length > 0)
				{
					szPath.Append(@"\Intuit\Quickbooks\DBStartup.log");
					if (File.Exists(szPath.ToString()))
					{
                        Logger.WriteToLog("GetDBLogFile Method Completed. Returning string: " + szPath.ToString());
						return szPath.ToString();
					}
					else
					{
						Logger.WriteToLog("Log file does not exist! Search Path szPath= " + szPath.ToString());						
					}
				}							
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while getting DB log file: " + e);
			}
            return null;
		}

		/// <summary>
		/// Opens the DbMgr key for the version under HKLM and reads HostingMode; after trimming and
		/// lowering, "hostingprocess" or "hostingservice" mean true. A missing key or value gives
		/// false, and a non-string value throws on the cast, which also gives false.
		/// </summary>
		public bool GetDBInHostingMode(int QBProductVersion)
		{
			Logger.WriteToLog("Entering GetDBinHosting Mode Method. Parameter: QBProductVersion = " + QBProductVersion);
			try
			{
				RegistryKey dbMgrKey = Registry.LocalMachine.OpenSubKey(@"Software\Intuit\DbMgr\" + QBProductVersion);
				if (dbMgrKey != null)
				{
					string strHostingMode = (string)dbMgrKey.GetValue("HostingMode");
					if (strHostingMode == null)
					{
						strHostingMode = "";
					}
                    Logger.WriteToFileInfo("Hosting Mode of the machine is = " + strHostingMode.Trim());
					strHostingMode = strHostingMode.Trim();
					if (strHostingMode.Length > 0)
					{
						strHostingMode = strHostingMode.ToLower();
						if (strHostingMode == "hostingprocess" || strHostingMode == "hostingservice")
						{
							Logger.WriteToFileInfo("hosting mode for QBProductVersion = " + QBProductVersion + "ON");
							return true;
						}
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToFileInfo("Exception while getting Hosting mode value: " + e);
				return false;
			}
			Logger.WriteToFileInfo("hosting mode for QBProductVersion = " + QBProductVersion + " is OFF");
			return false;
		}

		/// <summary>
		/// Returns the full path of the monitor executable, not a folder; callers take
		/// FileInfo(...).DirectoryName. The CommonFilesPath registry value is used when its key
		/// exists, with a backslash added only if missing, so "C:\CF\" and "C:\CF" both give
		/// "C:\CF\QBCFMonitorService.exe". Only an absent key falls back to the common program
		/// files folder; an existing key with an empty value returns "".
		/// </summary>
		public string GetCommonFolderPath()
		{
			string commonFolderPath = "";
			StringBuilder szPath = new StringBuilder(260);
			try
			{
				RegistryKey commonFilesKey = Registry.LocalMachine.OpenSubKey(@"Software\Intuit\QuickBooksCommon\");

				if (commonFilesKey != null)
				{
					string commonFilesPath = (string)commonFilesKey.GetValue("CommonFilesPath");
					if (commonFilesPath != null)
						commonFilesPath = commonFilesPath.Trim();
					if (commonFilesPath != null && commonFilesPath.Length > 0)
					{
						if (commonFilesPath[commonFilesPath.Length - 1] == '\\')
							commonFilesPath = commonFilesPath + @"QBCFMonitorService.exe";
						else
							commonFilesPath = commonFilesPath + @"\QBCFMonitorService.exe";
						commonFolderPath = commonFilesPath;
                        Logger.WriteToLog("Common folder path extracted is: " + commonFolderPath);
					}
				}
				else
				{
					SHGetFolderPath(IntPtr.Zero, CSIDL_PROGRAM_FILES_COMMON, IntPtr.Zero, 0, szPath);
                    if (szPath.Length > 0)
                    {
                        szPath.Append(@"\Intuit\QuickBooks\");
                        commonFolderPath = szPath.ToString();
                        if (commonFolderPath.Length > 0)
                        {
                            if (commonFolderPath[commonFolderPath.Length - 1] == '\\')
                                commonFolderPath = commonFolderPath + @"QBCFMonitorService.exe";
                            else
                                commonFolderPath = commonFolderPath + @"\QBCFMonitorService.exe";
                        }
                        Logger.WriteToLog("Common folder path extracted is: " + commonFolderPath);
                    }
                    else
                    {
                        Logger.WriteToLog("There was a problem while getting the common Folders Path");
                    }
				}
			}
			catch(System.Exception e)
			{
                Logger.WriteToLog("Exception while getting the Common FIles Folder: " + e);
			}
            Logger.WriteToLog("GetCommonFolderPath method completed successfully: " + commonFolderPath);
			return commonFolderPath;
		}

		public int GetNumIpAddress()
		{
			try
			{
				IPHostEntry localHostEntries = Dns.GetHostEntry(Dns.GetHostName());
				if (localHostEntries != null)
				{
					int size = localHostEntries.AddressList.Length;
					if (size == 1)
					{
						if (localHostEntries.AddressList.GetValue(0).ToString().Equals(LOCALHOST_IP))
							size = 0;
					}
					Logger.WriteToLog("Number of IP Addresses = " + size);
					return size;
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while getting number of IP addresses: " + e);
			}
            Logger.WriteToLog("Number of IP Addresses = 0");
			return 0;
		}

        /// <summary>
        /// Compares addresses by their text form against every entry of hostInfo.
        /// </summary>
        public bool IsReverseIPAddrsMatching(IPHostEntry hostInfo, IPAddress ip)
        {
            foreach (IPAddress ipadd in hostInfo.AddressList)
            {
                if (ipadd.ToString().Equals(ip.ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ReverseLookup(string machineName)
        {
            Logger.WriteToLog("Entering ReverseLookUp Method. Parameter: Machine Name = " + machineName);
            try
            {
                IPHostEntry HostInfo = Dns.GetHostEntry(machineName);
                if (HostInfo != null)
                {                    					
                    foreach (IPAddress address in HostInfo.AddressList)
                    {
                        string ipAddress = "";
                        ipAddress = address.ToString();
                        if (HostInfo.AddressList.Length == 1 && ipAddress == LOCALHOST_IP)
                        {
                            Logger.WriteToLog("Reverse lookup is local machine itself...");
                            return true;                            
                        }

                        IPHostEntry reverseHostInfo = Dns.GetHostEntry(address);
                        Logger.WriteToLog("Doing reverse lookup for source IP address : " + address.ToString() + " Host Info for Source IP " + reverseHostInfo.HostName);                        
                        if (reverseHostInfo != null)
                        {
                            if (reverseHostInfo.HostName.ToUpper().StartsWith(machineName.ToUpper()) || IsReverseIPAddrsMatching(reverseHostInfo, address))
                            {
                                Logger.WriteToFileInfo("Reverse Lookup is succeeded with values of machineName " + reverseHostInfo.HostName);
                                return true;
                            }
                        }
                    }
                                           
                }
            }
            catch (System.Exception e)
            {
                Logger.WriteToLog("Exception while doing Reverse Lookup: " + e);
            }

            Logger.WriteToFileInfo("Reverse Lookup Failed");
            return false;
        }

        /// <summary>
        /// The port comes from GetDBPort for the given version, not from m_DBPort. An exception
        /// returns false; otherwise the native result is returned.
        /// </summary>
        public bool PingDBService(string serverMachineName, string ipAddress, string installPath, int QBProductVersion)
        {
            Logger.WriteToLog("Entered PingDBService Method: Parameters: ServerMachineName = " + serverMachineName + "IP Address =" + ipAddress + " Install Path =" + installPath + " QBProductVersion =" + QBProductVersion);

            bool isServerReachable = true;
            try
            {
                int port = GetDBPort(QBProductVersion);
                DBServerPing(serverMachineName, ipAddress, installPath, QBProductVersion, port, ref isServerReachable);
            }
            catch (System.Exception e)
            {
                Logger.WriteToFileInfo("Exception while Pinging DB service: " + e);
                return false;
            }
            Logger.WriteToFileInfo("return value from DB ServerPing =" + isServerReachable);
            return isServerReachable;
        }		
		
		/// <summary>
		/// The return value says whether the firewall could be queried, not whether it is on; that
		/// goes into active. exceptionDefinedAlready comes from IsExceptionDefinedAlready, which
		/// also refreshes the flags in m_ProgApps and resets the port fields, and
		/// DefineExceptionWindowsFirewall later relies on that refresh.
		/// </summary>
		public bool IsWindowsFirewallEnabled(int QBProductVersion, int PortFinderPort, string exePath, ref bool active, ref bool exceptionDefinedAlready)
		{
			Logger.WriteToLog("Entered IsWindowsFirewallEnabled Method: Parameters: QBProductVersion=" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath = " + exePath);
			try
			{
				INetFwMgr fwMgr = GetFirewallManager();
				
				INetFwProfile fwProfile = null;
                if (IsOSVista())
                {
					// On NT 6 and later the private profile is read; older systems use the current
					// profile.
					fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
                    Logger.WriteToLog("OS : Vista or Greater");
                }
                else
                {
                    fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
                }
				exceptionDefinedAlready = IsExceptionDefinedAlready(QBProductVersion, PortFinderPort, exePath);
				active = fwProfile.FirewallEnabled;
				Logger.WriteToLog("Populated Reference variables: Active = " + active + " ExceptionDefined Already = " + exceptionDefinedAlready);
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception in method IsWindowsFirewallEnabled. This can be due to Windows Firewall service not running. " + e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when any connection has Internet Connection Sharing enabled; errors are logged and
		/// give false.
		/// </summary>
		public bool IsICSEnabled()
		{
			Logger.WriteToLog("Entered IsICSEnabled Method: Method to check if firewall service is enabled");
			bool enabled = false;
			try
			{
				INetSharingManager sharingManager = GetSharingManager();
				INetSharingEveryConnectionCollection everyConnectionCollection = sharingManager.EnumEveryConnection;
				foreach (INetConnection connection in everyConnectionCollection)
				{
					INetSharingConfiguration config = sharingManager.get_INetSharingConfigurationForINetConnection(connection);
					if (config.SharingEnabled)
					{
						enabled = true;
						Logger.WriteToFileInfo("ICS is installed in the machine.");
						break;
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToFileInfo("Could not find the ICS status. " + e);
			}
			return enabled;
		}

		/// <summary>
		/// Chooses port exceptions when the profile forbids application exceptions and application
		/// exceptions otherwise. On NT 6 and later both paths skip directions the m_ProgApps flags
		/// mark as present, so the flags should be refreshed first. DBPort returns m_DBPort and
		/// summary lists only failures. QBProductVersion and PortFinderPort are only logged.
		/// </summary>
		public bool DefineExceptionWindowsFirewall(int QBProductVersion, int PortFinderPort, string exePath, out int DBPort, out string summary, out bool IsExceptionNotAllowed)
		{
			Logger.WriteToLog("Entering DefineExceptionWindowsFirewall method: Parameters: QBProductVersion =" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath =" + exePath);
			IsExceptionNotAllowed = false;
			bool retVal = true;
            summary = "";
            DBPort = m_DBPort;            
            // m_strPortRange is refreshed from m_ProductVersion on each call.
            m_strPortRange = GetPortRangeForApp(m_ProductVersion);
			try
			{
                
				INetFwProfile fwProfile = null;
				INetFwMgr fwMgr = GetFirewallManager();
				if (IsOSVista())
				{
					fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
				}
				else
				{
					fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
				}
				if (fwProfile.ExceptionsNotAllowed)
				{
					IsExceptionNotAllowed = true;
					Logger.WriteToLog("Adding Port Firewall exception....");
					retVal = AddPortFirewall(out summary);
				}
				else
				{
					Logger.WriteToLog("Adding Application firewall exception.. ExePath = " + exePath);
					retVal = AddApplicationFirewall(exePath, out summary);
				}
				
            }
            catch (System.Exception e)
            {
                Logger.WriteToLog("Exception while defining firewall exceptions: " + e);
				return false;
			}
                        
            Logger.WriteToFileInfo("Firewall exception successfully defined! Summary = " + summary.ToString());
            return retVal;
        }

		/// <summary>
		/// Asks the instance finder for the latest install of any flavor, maps its flavor string to
		/// a type and stores it in m_InstallType. Only an exception from the finder starts the
		/// server-only scan; a null result or an unknown flavor returns QB_Unknown directly. The
		/// scan probes versioned DB services from 30 down to 16 and returns QB_Server_Only at the
		/// first version whose server registry path qualifies, with ProductVersion and exePath set.
		/// </summary>
		public QBInstallationType GetInstallationType(out int ProductVersion, out int releaseNumber, out string exePath)
		{
            Logger.WriteToLog("Entered GetInstallationType method");
			bool bServerOnly = false;
			ProductVersion = 0;
			releaseNumber = 0;
			exePath = "";

            try
            {
				
				QBInstanceFinder.IInstalledInstanceFinder2 pFinder = new InstalledInstanceFinderClass();
				QBInstanceFinder.IInstalledInstanceInfo2 pInfo = (QBInstanceFinder.IInstalledInstanceInfo2)pFinder.GetInstallation(null, QBInstanceFinder.FLAVORMATCHTYPE.fmtANY,0, QBInstanceFinder.VERSIONMATCHTYPE.vmtMATCH_EXACT, 0, QBInstanceFinder.VERSIONSEARCHTYPE.vstLATEST);
				if (pInfo != null)
				{
					exePath = pInfo.exePath;
					ProductVersion = (int)pInfo.majorVersion;
					releaseNumber = (int)pInfo.releaseNumber;
                    Logger.WriteToFileInfo("QuickBooks installed Exe path =" + exePath + " ProductVersion =" + ProductVersion);

					switch(pInfo.flavor)
					{ 
						case "basic":
							m_InstallType = QBInstallationType.QB_Basic;
							Logger.WriteToLog("QB Flavor is BASIC");
							return QBInstallationType.QB_Basic;

						case "pro":
							m_InstallType = QBInstallationType.QB_Pro;
							Logger.WriteToLog("QB Flavor is PRO");
							return QBInstallationType.QB_Pro;
						case "retail" :
						case "professional":
						case "wholesale" :
						case "superpro":
						case "accountant":
						case "contractor":
						case "nonprofit":
						case "convertible":	   
							m_InstallType =  QBInstallationType.QB_Premier;
							Logger.WriteToLog("QB Flavor is PREMIER");
							return QBInstallationType.QB_Premier;

						case "atom":
						case "atomlimited":
							m_InstallType =  QBInstallationType.QB_SimpleStart;
							Logger.WriteToLog("QB Flavor is SIMPLESTART");
							return QBInstallationType.QB_SimpleStart;
					

						case "bel":
						case "belacct":
						case "belcontractor":
						case "belnonprofit":
						case "belprofessional":
						case "belretail":
						case "belwholesale":
						case "belconvertible":
							m_InstallType =  QBInstallationType.QB_Enterprise;
							Logger.WriteToLog("QB Flavor is ENTERPRISE");
							return QBInstallationType.QB_Enterprise;
						
						default:
							break;
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception in QBFlavour. QB maybe Server Only Install. Exception is : " + e);
				bServerOnly = true;
			}

			if (bServerOnly == true)
			{
				try
				{
					ServiceController myService = new ServiceController("QBCFMonitorService");
					if (myService != null)
					{
						if (myService.Status == ServiceControllerStatus.Running || myService.Status == ServiceControllerStatus.Stopped)
						{
							for (int i = 30; i >= QBConnectivity.DENALI_QB_MAJOR_VERSION; i--)
							{
								try
								{
									Console.WriteLine("checking Service QuickBooksDB" + i);
                                    Logger.WriteToLog("checking Service QuickBooksDB" + i + "....");
									ServiceController dbService = new ServiceController("QuickBooksDB" + i);
									if (dbService != null)
									{
										if (dbService.Status == ServiceControllerStatus.Running || dbService.Status == ServiceControllerStatus.Stopped)
										{
											// Set before the checks, so if the scan ends without a
											// match, ProductVersion holds the last version whose
											// service answered.
											ProductVersion = i;
											if (CheckServerOnly(i, "EnterpriseServerPath", out exePath))
											{
												Logger.WriteToLog("found bel");
												return QBInstallationType.QB_Server_Only;
											}
											else if (CheckServerOnly(i, "StandardServerPath", out exePath))
											{
												Logger.WriteToLog("found standard");
												return QBInstallationType.QB_Server_Only;
											}
										}
									}
								}
								catch (System.Exception e)
								{
									Logger.WriteToLog("Exception in service control manager: " + e);
								}
							}

						}
					}
				}
				catch (System.Exception e)
				{
					Logger.WriteToLog("Exception in service control manager: " + e);
				}
			}
			Logger.WriteToFileInfo(" Could NOT find QB installation on the machine!");
			return QBInstallationType.QB_Unknown;
		}

		

		/// <summary>
		/// Maps one flag value to its label; for example, 4 gives "Antivirus" and 0 gives "None".
		/// Values not listed give "".
		/// </summary>
		private string GetProdStateFirstByteInfo(int val)
		{
			string r = "";

			switch (val)
			{
				case PROD_STATUS_FLAG_FIREWALL:
					r = "Firewall";
					break;
				case PROD_STATUS_FLAG_AUTOUPDATE:
					r = "AutoUpdate settings";
					break;
				case PROD_STATUS_FLAG_ANTIVIRUS:
					r = "Antivirus";
					break;
				case PROD_STATUS_FLAG_ANTISPYWARE:
					r = "Antispyware";
					break;
				case PROD_STATUS_FLAG_INETSETTINGS:
					r = "Internet settings";
					break;
				case PROD_STATUS_FLAG_SERVICE:
					r = "Serivice";
					break;
				case PROD_STATUS_FLAG_UAC:
					r = "User Account Control";
					break;
				case PROD_STATUS_FLAG_NONE:
					r = "None";
					break;
				default:
					break;
			}
			return r;
		}
		/// <summary>
		/// mo must carry DisplayName, plus ProductState on NT 6 and later or
		/// onAccessScanningEnabled before that; a missing property throws to the caller. bActive
		/// reports whether the product was judged active.
		/// </summary>
		private string GetAntiVirusProdInfo(ManagementObject mo, ref bool bActive)
		{
			string r = mo["DisplayName"].ToString();
			bActive = false;
			if (IsOSVista())
			{
				string bits = mo["ProductState"].ToString();
				int val = int.Parse(bits);
				// ProductState packs status bytes into one integer. Bits 16–23 hold the
				// product-type flag and bits 8–15 hold the state. For example, 266240 = 0x41000
				// gives productType = 4 (Antivirus) and productState = 0x10 = 16 (active).
				int productType = (val & 0x00ff0000) >> 16;
				int productState = (val & 0x0000ff00) >> 8;
				r += " ";
				r += GetProdStateFirstByteInfo(productType);
				if (productState == PROD_STATUS_FLAG_ACTIVE)
				{
					r += AV_ACTIVE;
					bActive = true;
				}
			}
			else
			{
				// Older security center objects report activity through this boolean property,
				// compared here case-insensitively as text.
				string scanningEnabled = mo["onAccessScanningEnabled"].ToString();
				if (scanningEnabled.Equals("true", StringComparison.OrdinalIgnoreCase))
				{
					r += AV_ACTIVE;
					bActive = true;
				}
			}
			return r;
		}

		/// <summary>
		/// Queries AntivirusProduct from the SecurityCenter namespace, or from SecurityCenter2 on
		/// NT 6 and later. names lists every product's display name, each followed by "\n", and the
		/// returned text joins the descriptions of active products with commas. Errors are logged,
		/// and what was gathered so far is returned.
		/// </summary>
		public string GetThirdPartyFirewallInfo(out string names)
		{
			string fwInfo = "";
			string fwNames = "";
			string securityCenterPath = @"\\" + Environment.MachineName + @"\root\SecurityCenter";
			string securityCenter2Path = @"\\" + Environment.MachineName + @"\root\SecurityCenter2";
			if (IsOSVista())
			{
				securityCenterPath = securityCenter2Path;
			}

			try
			{
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(securityCenterPath, "SELECT * FROM AntivirusProduct");
				ManagementObjectCollection products = searcher.Get();
				foreach (ManagementObject mo in products)
				{
					if (fwInfo.Length > 0)
						fwInfo += ",";
					fwNames = fwNames + mo["DisplayName"].ToString() + "\n";
					bool bActive = false;
					string productInfo = GetAntiVirusProdInfo(mo, ref bActive);
					fwInfo += (bActive ? productInfo : "");
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while getting third party firewall info: " + e);
			}
			names = fwNames;
			return fwInfo;
		}

		/// <summary>
		/// Sends one ICMP echo. On success it resolves the target and appends each address plus
		/// "\n" to ipAddresses, which is added to rather than reset. A failed reply returns false,
		/// and an unresolvable name throws in Send, which also returns false.
		/// </summary>
		public bool PingComputer(string IpOrMachineName, ref string ipAddresses)
		{
			Logger.WriteToLog("Inside PingComputer Method.. Parameter: IpOrMachineName =" + IpOrMachineName);
			try
			{
				Ping ping = new Ping();
				PingReply pReply = ping.Send(IpOrMachineName);
				if (pReply.Status == IPStatus.Success)
				{
					IPHostEntry localHostEntries = Dns.GetHostEntry(IpOrMachineName);

					if (localHostEntries != null)
					{
                        foreach (IPAddress ip in localHostEntries.AddressList)
						{											
                            ipAddresses = ipAddresses + ip.ToString();
							ipAddresses = ipAddresses + "\n";
						}												
					}
                    Logger.WriteToLog("IP Addresses Pinged!: " + ipAddresses);
					return true;
				}
			}
			catch(System.Exception e)
			{
                Logger.WriteToLog("Exception while pinging computer : " + IpOrMachineName + " " + e);
                return false;
			}
            Logger.WriteToLog("Pinging failed!!");
			return false;
		}

		/// <summary>
		/// Returns the global app config INI path under common app data when the file exists,
		/// otherwise null. GetDBPort and GetDBPortRange pass the result to the profile reader.
		/// </summary>
		private string GetPortFinderINI()
		{
            Logger.WriteToLog("Inside GetPortFinderINI method");
			StringBuilder szPath = new StringBuilder(260);
			SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_APPDATA, IntPtr.Zero, 0, szPath);
			if (szPath.Length > 0)
			{
				szPath.Append(@"\Intuit\Quickbooks\QBGlobalAppConfig.INI");
				Logger.WriteToLog("QBGlobalAppConfig INI file path is " + szPath);
				if (File.Exists(szPath.ToString()))
				{
					Logger.WriteToLog("INI file exists! returning path :" + szPath.ToString());
					return szPath.ToString();
				}                
			}
			return null;
		}

		/// <summary>
		/// True when the profile allows exceptions. COM failures are not caught here, so callers'
		/// own handlers apply.
		/// </summary>
		public bool IsApplicationExceptionAllowed()
		{
			INetFwProfile fwProfile = null;
			INetFwMgr fwMgr = GetFirewallManager();									
            if (IsOSVista())
            {
				fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
            }
            else
            {
                fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
            }
			if (fwProfile != null)
				return (!fwProfile.ExceptionsNotAllowed);

			return false;
		}		

		/// <summary>
		/// Sets m_PortFinderPort and m_DBPort from its arguments as a side effect. When application
		/// exceptions are forbidden it checks the port entries, and otherwise the application
		/// entries; both update the flags in m_ProgApps. retVal starts true and keeps that value if
		/// a call throws.
		/// </summary>
		private bool IsExceptionDefinedAlready(int QBProductVersion, int PortFinderPort, string exePath)
		{
			Logger.WriteToLog("Entered IsExceptionDefinedAlready Method. Parameters are: QBProductVersion =" + QBProductVersion + " PortFinderPort =" + PortFinderPort + " ExePath =" + exePath);
			bool retVal = true;
			m_PortFinderPort = PortFinderPort;
			m_DBPort = GetDBPort(QBProductVersion);

			try
			{
				INetFwProfile fwProfile = null;
				INetFwMgr fwMgr = GetFirewallManager();
				if (IsOSVista())
				{
					fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
				}
				else
				{
					fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
				}
				if (this.IsApplicationExceptionAllowed()==false)
				{
					retVal = IsPortExceptionDefined(fwProfile);
                    Logger.WriteToFileInfo("Exceptions not allowed in Firewall!");
				}
				else
				{
					retVal = IsApplicationExceptionDefined(fwProfile, exePath);
				}
			}
			catch(System.Exception e)
			{
                Logger.WriteToLog("Exception occured in IsExceptionDefinedAlready method! " + e);
            }
            Logger.WriteToLog("IsExceptionDefinedAlready method returns " + retVal);
			return retVal;
		}

		/// <summary>
		/// Looks for any rule whose identity text contains user, whatever its access type.
		/// Identities come as "DOMAIN\name", so "HOST\QBDataServiceUser24" matches
		/// "QBDataServiceUser24". A null acl throws inside the try and returns false.
		/// </summary>
		private bool IsUserAllowedToAccessFilePath(string user, AuthorizationRuleCollection acl)
		{
			Logger.WriteToLog("Entered IsUserAllowedToAccessFilePath method. User parameter =" + user);
			try
			{
				foreach(FileSystemAccessRule ar in acl)
				{
					if (ar.IdentityReference.Value.Contains(user))
					{						
						Logger.WriteToLog("USer is allowed to access file path. Returning true");
						return true;
					}
				}
			}
			catch(System.Exception e)
			{
                Logger.WriteToLog("Exception while verifying file permission for user " + user + " " + e);
                return false;
			}
            Logger.WriteToLog("FAILURE: User not allowed to access file path.");
			return false;
		}

		/// <summary>
		/// Creates the sharing manager from its ProgID; IsICSEnabled catches any failure.
		/// </summary>
		private INetSharingManager GetSharingManager()
		{
			Type tFWMgr = Type.GetTypeFromProgID(PROGID_SHARING_MANAGER);
			return Activator.CreateInstance(tFWMgr) as INetSharingManager;
		}

		/// <summary>
		/// Adds port rules for every entry in m_ProgApps. On NT 6 and later each entry gets an
		/// outbound and an inbound rule named portName, skipping directions already flagged; ports
		/// come from the entry's range only when m_ProductVersion is above 19, and portNum is not
		/// used. On older systems each entry opens its own DB port unless portName is the monitor
		/// name, which instead opens portNum once after the loop. Any exception returns false and
		/// keeps the rules already added.
		/// </summary>
		bool AddPort(int portNum, string portName, NET_FW_IP_PROTOCOL_ protocol)
		{
			Logger.WriteToLog("Entered AddPort method: To add port exception in firewall.");
			Logger.WriteToLog("AddPort Method parameters: PortNum =" + portNum + " Portname =" + portName + " Protocol =" + protocol);
			string portRange;
			try
			{
				INetFwMgr fwMgr = GetFirewallManager();
				INetFwProfile fwProfile = null;
                if (IsOSVista())
                {
					fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
                    Logger.WriteToFileInfo("OS is Vista. Firewall Profile is : " + fwProfile);
                }
                else
                {
                    fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
                    Logger.WriteToFileInfo("OS is NOT Vista. Firewall Profile is : " + fwProfile);
                }
				for (int i = 0; i < m_ProgApps.Count; i++)
				{
					QBFWException app = (QBFWException)m_ProgApps[i]; 
					portRange = GetPortRangeForApp(app.productVersion);
					Logger.WriteToLog(portRange);

					if (IsOSVista())
					{
						INetFwPolicy2 policy2;
						// DOMAIN (1) | PRIVATE (2) = 3, so the rules apply to both of those
						// profiles but not to public.
						int enabledFirewallProfile = NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE2_PRIVATE;
						policy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
						if (!app.IsOutboundExceptionDefined)
						{
							Logger.WriteToLog("Adding Outboundexceptions");
							INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
							rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
							rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT;
							rule.Protocol = (int)protocol;
							rule.Enabled = true;
							rule.InterfaceTypes = "All";
							rule.Name = portName;
							rule.Profiles = enabledFirewallProfile;
							
								if (m_ProductVersion > 19 && portRange != null)
								{
									rule.LocalPorts = portRange;
									rule.RemotePorts = portRange;
								}
								policy2.Rules.Add(rule);
							
						}

						if (!app.IsInboundExceptionDefined)
						{
							Logger.WriteToLog("Adding inboundexceptions");
							INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
							rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
							rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
							rule.Protocol = (int)protocol;
							rule.Enabled = true;
							rule.InterfaceTypes = "All";
							rule.Name = portName;
							rule.Profiles = enabledFirewallProfile;
							
								if (m_ProductVersion > 19 && portRange != null)
								{
									rule.LocalPorts = portRange;
									rule.RemotePorts = portRange;
								}
									
								policy2.Rules.Add(rule);
							
						}
					}
					else
					{
						if (!portName.Equals(QB_FILE_MONITOR_SERVICE))
                        {
                            Logger.WriteToLog("Adding port exceptions for QuickBooks DB manager Service");
							AddPortExp(GetDBPort(app.productVersion), portName);
                        }
							
					}
				}
				if (!IsOSVista())
				{
					if (portName.Equals(QB_FILE_MONITOR_SERVICE))
					{
						Logger.WriteToLog("Adding port exceptions for QuickBooks Port Finder Service");
						AddPortExp(portNum, portName);
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog(" Exception occured in AddPort method! Exception is: " + e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// For versions 19 and later, sets m_PortFinderPort to 8019 and opens it under the monitor
		/// name; then it opens the DB port under the DB manager name. summary gets one line per
		/// failure. The returned value is that of the DB port call, so a failure of the first call
		/// shows only in summary.
		/// </summary>
		private bool AddPortFirewall(out string summary)
		{
            Logger.WriteToLog("Adding Port Exceptions to Windows Firewall...");
			bool retVal = true;
			summary = "";
			try
			{

				if (m_ProductVersion >= 19)
				{
					m_PortFinderPort = 8019;
					retVal = AddPort(m_PortFinderPort, QB_FILE_MONITOR_SERVICE, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
					if (retVal)
					{
						Logger.WriteToFileInfo("Adding firewall Port exceptions successful for QBCFMonitorService");
						Logger.WriteToFileInfo(" Summary is: " + string.Format(appExceptionSuccess, "Port", QB_FILE_MONITOR_SERVICE) + "\n");
					}
					else
					{
						summary = summary + string.Format(appExceptionFailed, "Port", QB_FILE_MONITOR_SERVICE);
						summary = summary + "\n";
						Logger.WriteToFileInfo("Adding firewall Port exceptions failed for QBCFMonitorService");
						Logger.WriteToFileInfo(" Summary is: " + summary);
					}
				}

				retVal = AddPort(m_DBPort, QB_DBMGR_TCP, NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
				
				if (retVal)
				{
					Logger.WriteToLog("Adding firewall Port exceptions successful for QBDBMgrN");
					Logger.WriteToLog(" Summary is: " + string.Format(appExceptionSuccess, "Port", QB_DBMGR_TCP) + "\n");
				}
				else
				{
					summary = summary + string.Format(appExceptionFailed, "Port", QB_DBMGR_TCP);
					summary = summary + "\n";
					Logger.WriteToFileInfo("Adding firewall Port exceptions failed for QBDBMgrN");
					Logger.WriteToFileInfo(" Summary is: " + summary);
				}
				Logger.WriteToFileInfo(summary);
			}
			catch (System.Exception e)
			{
				Logger.WriteToFileInfo("Exception occured while adding Port exception: " + e);
				retVal = false;
			}			
			return retVal;
		}
        /// <summary>
        /// Builds a comma-separated list of m_PortFinderPort, then 56700 plus the version, then the
        /// DB ports. With m_PortFinderPort 8019, version 24, DB port 55000 and range 3, it gives
        /// "8019,56724,55000-55002". On NT 6.0 exactly, the range is written out instead as
        /// "8019,56724,55000,55001,55002". A range of 0, which every version below 19 gets, adds
        /// just the single DB port.
        /// </summary>
        public string GetPortRangeForApp(int productVersion)
        {
            string portRange=null;
            portRange = m_PortFinderPort.ToString();

            portRange = portRange + "," + (56700 + productVersion);
            int range;
            int port = GetDBPort(productVersion);
            range = GetDBPortRange(productVersion);
            Logger.WriteToLog("Range is " + range);

            if (range > 0)
            {
                if (!IsVista())
                {
                    portRange = portRange + "," + port + "-" + (port + range - 1);
                    Logger.WriteToLog(portRange);
                }
                else
                {
                    for (int i = 0; i < range; i++)
                    {
                        portRange = portRange + "," + (port + i);
                    }
                    Logger.WriteToLog(portRange);
                }
            }
            else
            {
                portRange = portRange + "," + port;
                Logger.WriteToLog(portRange);
            }
            return portRange;
        }

		/// <summary>
		/// On NT 6 and later it adds a TCP rule for each missing direction, named after the app and
		/// bound to its exe. When m_ProductVersion is above 19, the outbound rule gets the range as
		/// remote ports and the inbound rule gets it as local ports. For a direction already
		/// defined but flagged with wrong ports, it rewrites the matching rules: outbound gets
		/// local "*" and the remote range, and inbound the reverse. Older systems add the exe to
		/// the profile's authorized applications. An exception returns false.
		/// </summary>
		private bool AddApplication(QBFWException app)
		{
			Logger.WriteToLog(" Entering method to add firewall application exception.");
			Logger.WriteToLog("AddApplication method parameter: AppName =" + app.appName);
			bool retVal = true;
			try
			{
				Type typeAuthorizedApp = Type.GetTypeFromProgID(PROGID_AUTHORIZED_APPLICATION);
				INetFwAuthorizedApplication oApp = Activator.CreateInstance(typeAuthorizedApp) as INetFwAuthorizedApplication;
				INetFwMgr fwMgr = GetFirewallManager();
                Logger.WriteToLog("Got the firewall manager");
				INetFwProfile fwProfile = null;
                if (IsOSVista())
                {
					fwProfile = fwMgr.LocalPolicy.GetProfileByType((NET_FW_PROFILE_TYPE_)(NET_FW_PROFILE2_PRIVATE));
                }
                else
                {
                    fwProfile = fwMgr.LocalPolicy.GetProfileByType(fwMgr.CurrentProfileType);
                }
                Logger.WriteToLog("Got the firewall profile");

				if (IsOSVista())
				{				
					INetFwPolicy2 policy2;
                    policy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
					
					//To Add Exception Exes in Case of OUT DIrection-

					if (!app.IsOutboundExceptionDefined)
					{
						INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
						rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
						rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT;
						rule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
						rule.Enabled = true;
						rule.InterfaceTypes = "All";
						rule.Name = app.appName;
						rule.ApplicationName = app.exePath;
						if (m_ProductVersion > 19 && app.portRange != null)
						{
							rule.RemotePorts = app.portRange.ToString();
						}
							
						policy2.Rules.Add(rule);
						Logger.WriteToFileInfo("Added outbound rules for windows firewall for app" + app.exePath);
					}
					else 
					{
						if (!app.IsOutboundPortRight)
						{
							foreach(INetFwRule match in policy2.Rules)
							{
								if (match.ApplicationName == app.exePath &&	match.Name == app.appName && match.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT)
								{
									if (match != null)
									{
										match.LocalPorts = "*";
										match.RemotePorts = app.portRange.ToString();
										Logger.WriteToFileInfo("Outbound Exception for : " + app.appName + " was found incorrect, but has now been fixed! ");
									}
									else
									{
										Logger.WriteToFileInfo("Outbound Exception for: " + app.appName + " was found incorrect, tried fixing but failed! ");
									}
								}
							}
						}
					}

					//To Add Exception Exes in Case of IN DIrection-
					if (!app.IsInboundExceptionDefined)
					{						
                        INetFwRule rule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_RULE));
						rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
						rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
						rule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
						rule.Enabled = true;
						rule.InterfaceTypes = "All";
						rule.Name = app.appName;
						rule.ApplicationName = app.exePath;
						if (m_ProductVersion > 19 && app.portRange != null)
						{
							rule.LocalPorts = app.portRange;
						}
							
						policy2.Rules.Add(rule);
						Logger.WriteToFileInfo("Added Inbound  rules for windows firewall for app" + app.exePath);
					}
					else
					{
						if (!app.IsInboundPortRight)
						{
							foreach(INetFwRule match in policy2.Rules)
							{
								if (match.Name == app.appName &&  match.ApplicationName == app.exePath && match.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN)
								{
									match.LocalPorts = app.portRange.ToString();
									match.RemotePorts = "*";
									Logger.WriteToFileInfo("Inbound Exception for: " + app.appName + " was found incorrect, but has now been fixed! ");
								}
								else
								{
									Logger.WriteToFileInfo("Inbound Exception for: " + app.appName + " was found incorrect, tried fixing but failed! ");
								}
							}
						}
					}
				}
				else
				{
					oApp.Name = app.appName;
					oApp.Enabled = true;
					oApp.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
					oApp.IpVersion = NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY;

					oApp.ProcessImageFileName = app.exePath;
					fwProfile.AuthorizedApplications.Add(oApp);
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception occured while adding firewall exception. Exception is: " + e);
				retVal =  false;
			}
            Logger.WriteToLog("App Exception added successfully to firewall.Returning True");
			return retVal;
		}

        /// <summary>
        /// Builds one label per distinct flavor-and-year pair from the installed products; Version
        /// "24.0" with SKU "pro" gives "Pro 2014" (24 + 2000 - 10). Labels are joined by ", ", and
        /// the prefix says "years" when there are two or more. With no products the message ends
        /// after "year - ", because appending null adds nothing.
        /// </summary>
        public string GetExceptionsResultMessage()
        {
			string exceptionResultMessage = null;
            List<string> yearList = new List<string>();
            // Add the QB version names to the msg
            for (int i = 0; i < m_QBProducts.NumberOfQBVersions; i++)
            {
                string version = m_QBProducts.InstalledQBProducts[i].Version;
                string siteLicense = null;
                siteLicense = m_QBProducts.InstalledQBProducts[i].SKU.ToLower();
                if (siteLicense != null)
                {
                    switch (siteLicense)
                    {
                        case "basic":
                            siteLicense = "Basic ";
                            break;

                        case "pro":
                            siteLicense = "Pro ";
                            break;

                        case "retail":
                        case "professional":
                        case "wholesale":
                        case "superpro":
                        case "accountant":
                        case "contractor":
                        case "nonprofit":
                        case "convertible":
                            siteLicense = "Premier ";
                            break;

                        case "atom":
                        case "atomlimited":
                            siteLicense = "SimpleStart ";
                            break;

                        case "bel":
                        case "belacct":
                        case "belcontractor":
                        case "belnonprofit":
                        case "belprofessional":
                        case "belretail":
                        case "belwholesale":
                        case "belconvertible":
                            siteLicense = "Enterprise ";
                            break;

                        default:
                            siteLicense = "";
                            break;
                    }
                }
                else
                {
                    siteLicense = "";
                }
                int iPos = version.IndexOf('.');
                if (iPos != -1)
                {
                    version = version.Substring(0, iPos);
                }
                // Convert.ToInt32 throws if the major part is not numeric; nothing here catches
                // it.
                int iVersion = Convert.ToInt32(version);
                int ver = iVersion + 2000 - MAX_LOGS;
                string yearVersion = siteLicense + ver;
                if (yearList.Contains(yearVersion) == false)
                {
                    yearList.Add(yearVersion);
                }
            }

            for (int i = 0; i < yearList.Count; i++)
            {
                exceptionResultMessage += yearList[i];
                if (i < yearList.Count - 1)
                    exceptionResultMessage += ", ";
            }
            if (yearList.Count > 1)
            {
                exceptionResultMessage = "Windows firewall exceptions defined for QB years - " + exceptionResultMessage;
            }
            else
            {
                exceptionResultMessage = "Windows firewall exceptions defined for QB year - " + exceptionResultMessage;
            }
            return exceptionResultMessage;
        }

		/// <summary>
		/// Calls AddApplication for every entry in m_ProgApps and collects one summary line per
		/// failure. retVal holds the result of the last entry, so earlier failures show only in
		/// summary. exePath is only logged.
		/// </summary>
		private bool AddApplicationFirewall(string exePath, out string summary)
		{
            Logger.WriteToLog(" Entering method to AddApplicationFirewall method. Parameter: ExePath =" + exePath);
			bool retVal = true;
			summary = "";
			try
			{
				foreach (QBFWException app in m_ProgApps)
				{					
					Logger.WriteToLog(" Trying to add app exception in firewall for " + exePath + @"\" + app.exeName);
					retVal = AddApplication(app);
					if (retVal)
					{
						Logger.WriteToFileInfo("Application exception added succesfully to firewall! Summary :" + string.Format(appExceptionSuccess, "Application", app.appName) + "\n");
					}
					else
					{
						summary = summary + string.Format(appExceptionFailed, "Application", app.appName);
						summary = summary + "\n";
						Logger.WriteToFileInfo("Adding Application exception to  firewall failed! Summary :" + summary);
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while adding Application Exception: " + e);
				retVal = false;
			}
            Logger.WriteToLog("Returning True from AddApplicationFirewall method");

			return retVal;
		}

		/// <summary>
		/// Checks the port-only entries of m_ProgApps. Before NT 6 it looks for the port finder
		/// port and the entry's DB port among the enabled globally open ports, and sets true once
		/// an entry finds both. On NT 6 and later it looks, per direction, for enabled rules whose
		/// LocalPorts equals the entry's range, stores the flags back by index, and returns false
		/// if any entry lacks either direction. With no port entries the result is false.
		/// </summary>
		private bool IsPortExceptionDefined(INetFwProfile FWProfile)
		{
			Logger.WriteToLog(" Entering IsPortException Method. Parameter: FirewallProfile = " + FWProfile);
			ArrayList openPorts = new ArrayList();
			bool retVal = false;
			INetFwOpenPorts ports = FWProfile.GloballyOpenPorts;
			string openPortList = "";
			foreach (INetFwOpenPort port in ports)
			{
				if (port.Enabled)
				{
					openPorts.Add(port.Port);
					openPortList = openPortList + port.Port + ",";
				}
			}
            Logger.WriteToFileInfo(" Open Ports in the system are:" + openPortList);

			bool portExceptionsDefined = true;
			for (int i = 0; i < m_ProgApps.Count; i++)
			{
				QBFWException app = (QBFWException)m_ProgApps[i];
				if (app.IsPortException == true)
				{
					int ver = app.productVersion;
					if (IsOSVista() == false)
					{
						int dbPort = GetDBPort(ver);

						if (openPorts.Contains(m_PortFinderPort) && openPorts.Contains(dbPort))
						{
                            Logger.WriteToFileInfo("Port Exceptions are already defined");
							retVal = true;
						}
						// This will only be the case if both port exceptions are removed (i.e this method is called after a fix)
						else if (!openPorts.Contains(m_PortFinderPort) && !openPorts.Contains(dbPort))
						{								
                            Logger.WriteToFileInfo("None of the Port exceptions are defined in firewall");
						}
						else if (!openPorts.Contains(m_PortFinderPort))
						{
                            Logger.WriteToFileInfo("Exception not defined for port#" + m_PortFinderPort);
						}
						else // !openPort.Contains(m_DBPort)
						{	
                            Logger.WriteToFileInfo("QBversion " + ver + " Exception not defined for port#" + m_DBPort);
						}
					}
					else
					{
						INetFwPolicy2 policy2;
						policy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));							
						app.IsOutboundExceptionDefined = false;
						app.IsInboundExceptionDefined = false;
						
						foreach(INetFwRule rule in policy2.Rules)
						{
							// This is an exact string comparison, so a rule listing the same ports
							// in another order or form does not count.
							if (rule.LocalPorts != null && rule.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT && rule.Enabled && app.portRange.Equals(rule.LocalPorts))
							{
								app.IsOutboundExceptionDefined = true;
                                Logger.WriteToLog("Outbound exception already defined");
								break;
							}
						}							
                        Logger.WriteToFileInfo("Firewall Inbound rules for the App" + app.exePath + "not defined");

						Logger.WriteToFileInfo("Checking for firewall OutBound rules for App" + app.exePath);
						foreach(INetFwRule rule in policy2.Rules)
						{
							if (rule.LocalPorts != null && rule.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN && rule.Enabled && app.portRange.Equals(rule.LocalPorts))
							{
								app.IsInboundExceptionDefined = true;
                                Logger.WriteToLog("inbound exception already defined");
								break;
							}
						}
						m_ProgApps[i] = app;
						if (app.IsInboundExceptionDefined == false || app.IsOutboundExceptionDefined == false)
							portExceptionsDefined = false;

						retVal = portExceptionsDefined;
					}

				}
			}
			return retVal;
		}

		/// <summary>
		/// An enabled authorized-application entry with the same path, compared case-insensitively,
		/// counts as defined on its own. Otherwise, on NT 6 and later, rules bound to the exe set
		/// the inbound and outbound flags, and CheckForPortRules judges their ports. Before NT 6
		/// the rule API is used only if its ProgID is registered, and any enabled rule for the exe
		/// sets both flags. The result is true when the app is authorized or both directions are
		/// found.
		/// </summary>
		private bool IsExceptionDefinedForApp(INetFwProfile FWProfile, ref QBFWException app)
		{
			bool bAuthorized = false;
			bool retVal = false;
			app.IsInboundExceptionDefined = false;
			app.IsOutboundExceptionDefined = false;

			try
			{
				Logger.WriteToLog("Entered IsExceptionDefinedForApp");
				INetFwAuthorizedApplications fapps = FWProfile.AuthorizedApplications;
				foreach (INetFwAuthorizedApplication fapp in fapps)
				{
					if (fapp.Enabled && app.exePath.ToUpper().Equals(fapp.ProcessImageFileName.ToUpper()))
					{
						bAuthorized = true;
						break;
					}
				}
				
				if (!bAuthorized && IsOSVista())
				{	
					INetFwPolicy2 policy2;	
					policy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));

					bool inboundFound = false;
					bool outboundFound = false;
				
					foreach(INetFwRule rule in policy2.Rules)
					{
						if(rule.ApplicationName != null)
						{
							if (rule.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN && rule.Enabled && app.exePath.ToUpper().Equals(rule.ApplicationName.ToUpper()))
							{
								app.IsInboundExceptionDefined = true;
								inboundFound = true;
                                app.IsInboundPortRight = CheckForPortRules(rule, ref app, true);
							}
							else if (rule.Direction == NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT && rule.Enabled && app.exePath.ToUpper().Equals(rule.ApplicationName.ToUpper()))
							{
								app.IsOutboundExceptionDefined = true;
								outboundFound = true;
								app.IsOutboundPortRight = CheckForPortRules(rule, ref app, false);
							}

							if ((inboundFound == true) && (outboundFound ==true))
								break;
						}					
					}	
				}
				else if (!bAuthorized && !IsOSVista())
				{
					Logger.WriteToLog(" in XP isExceptionDefinedForApp");
					INetFwPolicy2 policy2 = null;
					// Passing false makes GetTypeFromProgID return null instead of throwing when
					// the ProgID is missing.
					Type t = Type.GetTypeFromProgID(PROGID_POLICY2, false);
					if (t != null)
					{
						try
						{
							policy2 = (INetFwPolicy2)Activator.CreateInstance(t);
							foreach (INetFwRule rule in policy2.Rules)
							{
								if (rule.Enabled && app.exePath.ToUpper().Equals(rule.ApplicationName.ToUpper()))
								{
									Logger.WriteToLog("Inbound Rules for the app defined already");
									app.IsInboundExceptionDefined = true;
									app.IsOutboundExceptionDefined = true;
									break;
								}
							}
						}
						catch(System.Exception e)
						{
							Logger.WriteToLog(e.ToString());
						}
					}
				}
				retVal = (app.IsOutboundExceptionDefined && app.IsInboundExceptionDefined);
				if (!bAuthorized && !retVal)
				{
					Logger.WriteToFileInfo("Inbound and Outbound firewall rules were not defined : ProductVersion:" + app.productVersion + "; AppName: " + app.appName);
				}
				if (bAuthorized)
				{
					retVal = bAuthorized;
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("exception in IsExceptionDefinedForApp" + e.ToString());
                bAuthorized = false;
			}
			return retVal;
		}

		/// <summary>
		/// First lets CheckforDuplicateExceptionDef disable a surplus rule; when it does, this
		/// direction's flag is cleared so the rule will be recreated. An inbound rule has the right
		/// ports when its remote ports are "*" and its local ports contain the range as a
		/// substring, and outbound is the mirror. For example, local "8019,56724,55000" with remote
		/// "*" passes inbound for range "8019,56724".
		/// </summary>
		private bool CheckForPortRules(INetFwRule rule, ref QBFWException app, bool bInbound)
		{
			bool retPort = false;
            if (CheckforDuplicateExceptionDef(ref app))
            {
                if (bInbound)
                    app.IsInboundExceptionDefined = false;
                else
                    app.IsOutboundExceptionDefined = false;
            }

            if (bInbound)
			{
				if (rule.RemotePorts.Equals("*") && rule.LocalPorts.Contains(app.portRange))
					retPort = true;
			}
			else
			{
                if (rule.LocalPorts.Equals("*") && rule.RemotePorts.Contains(app.portRange))
					retPort = true;
			}
			return retPort;
		}
        /// <summary>
        /// Counts enabled rules with this app's name and exe path. More than two, that is more than
        /// one per direction, disables the first match and returns true; with three matches, two
        /// stay enabled. Only one rule is disabled per call.
        /// </summary>
        private bool CheckforDuplicateExceptionDef(ref QBFWException app)
        {
            bool retVal = false;
            INetFwPolicy2 policy2 = null;

            policy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID(PROGID_POLICY2));
           
            string appName = app.appName;
            string appPath = app.exePath;

		    int idCnt = 0;
            foreach (INetFwRule rule in policy2.Rules)
            {
                if (rule.Name == app.appName && rule.ApplicationName == app.exePath && rule.Enabled == true)
                {
                    idCnt++;
                }
            }
            if (idCnt > 2)//Duplicate Exceptions
            {
                foreach (INetFwRule rule in policy2.Rules)
                {
                    if (rule.Name == appName && rule.ApplicationName == appPath && rule.Enabled)
                    {
                        if (rule != null)
                        {
                            rule.Enabled = false;
                            break;
                        }
                        
                    }
                }
                retVal = true;
            }

            return retVal;
        }
		
		/// <summary>
		/// Checks every entry in m_ProgApps and stores the updated copy back by index. A defined
		/// entry still makes the result false when either port flag is false. An undefined entry
		/// has both direction flags cleared so that AddApplication will create them.
		/// GetCommonFolderPath is evaluated first; an empty result makes FileInfo throw, and the
		/// method returns false.
		/// </summary>
		private bool IsApplicationExceptionDefined(INetFwProfile FWProfile, string exePath)
		{
			bool retVal = true;
			try
			{
				FileInfo fi = new FileInfo(GetCommonFolderPath());
				string exePathBase = fi.DirectoryName;
				int i = 0;
				for (i = 0; i < m_ProgApps.Count; i++) 
				{
                    QBFWException app = (QBFWException)m_ProgApps[i];
					bool outbReset=false;
					bool inbReset=false;
					if (IsExceptionDefinedForApp(FWProfile, ref app))
					{
						
						Logger.WriteToFileInfo("Exception already defined for application :" + app.appName);
                        m_ProgApps[i] = app;
                        Logger.WriteToLog("Updated the m_ProgApps location for" + i.ToString());

						if (app.IsInboundPortRight == false)
						{
							Logger.WriteToFileInfo("Exception:" + app.appName + " - Has incorrect Inbound ports defined");
							retVal = false;
						}
						if (app.IsOutboundPortRight == false)
						{
							Logger.WriteToFileInfo("Exception:" + app.appName + " - Has incorrect Outbound ports defined");
							retVal = false;
						}						
					}
					else
					{
						app.IsOutboundExceptionDefined = outbReset;
						app.IsInboundExceptionDefined = inbReset;
						m_ProgApps[i] = app;
						Logger.WriteToFileInfo("Exception not defined for application :" + app.appName + ". Please configure firewall exception using Open Ports button");
						retVal = false;
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while checking if Applications are already defined: " + e);
				return false;
			}
			return retVal; 
		}

        /// <summary>
        /// True for any NT version with major 6 or higher, so later versions take the rule-API
        /// paths too.
        /// </summary>
        public bool IsOSVista()
        {
            OperatingSystem os = Environment.OSVersion;
            if ((os.Platform == PlatformID.Win32NT) && (os.Version.Major >= 6))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for NT 6.0; GetPortRangeForApp uses it to write the DB ports as a list instead
        /// of a dash range.
        /// </summary>
        public bool IsVista()
        {
            OperatingSystem os = Environment.OSVersion;
            if ((os.Platform == PlatformID.Win32NT) && (os.Version.Major == 6) && (os.Version.Minor == 0))
            {
                return true;
            }
            return false;
        }
		
		/// <summary>
		/// Looks the manager up by ProgID. If it is not registered the type is null and
		/// CreateInstance throws, which callers either catch or pass on.
		/// </summary>
		private static INetFwMgr GetFirewallManager()
		{
			Type objectType = Type.GetTypeFromProgID(PROGID_FIREWALL_MANAGER);
			return Activator.CreateInstance(objectType) as INetFwMgr;
		}

		/// <summary>
		/// Resolves the IPv4 loopback address text through DNS and reports success if any address
		/// comes back; exceptions give false.
		/// </summary>
		public bool IsLocalHostResolvable()
		{
			Logger.WriteToLog(" Entered IsLocalHostResolvable method");
			try
			{
				string localHostAddress = "";
				if (IPAddress.Loopback != null)
					localHostAddress = IPAddress.Loopback.ToString();
                Logger.WriteToLog(" Loop back address is " + localHostAddress);
				IPHostEntry hostEntry = Dns.GetHostEntry(localHostAddress);
                Logger.WriteToLog(" Got name for loop back address " + localHostAddress);
				if (hostEntry != null && hostEntry.AddressList.Length > 0)
				{
                    Logger.WriteToLog("Local Hostname is resolvable! Returning TRUE");
					return true;
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception occured while checking if local Host is resolvable: " + e);
			}
            Logger.WriteToLog("Local Hostname is not resolvable! Returning FALSE");
			return false;
		}

		/// <summary>
		/// Returns ENABLED at once when the OS reports a network and GetNumIpAddress finds at least
		/// one address. Otherwise it gathers adapter descriptions from the NetworkCards registry
		/// key and looks for the first WMI adapter with a matching description and NetEnabled
		/// false. That adapter returns "&lt;description&gt;: Disabled\n" and is recorded in
		/// m_disabledCard. With none disabled the result is "Network not available"; if WMI fails
		/// before that assignment, the result stays DISABLED.
		/// </summary>
		private string NetworkAdaptersEnabled()
		{
			
            Logger.WriteToLog("Entering method to check if any n/w card is enabled");
			string returnString = ENABLED;
            bool bRet;
            bRet = NetworkInterface.GetIsNetworkAvailable();
            if (bRet && GetNumIpAddress()>0)
            {
                return returnString;
            }

			returnString = DISABLED;
			ArrayList cardSet = new ArrayList();			
			try
			{
				RegistryKey nwCardKeys = Registry.LocalMachine.OpenSubKey(NW_CARDS);
				if (nwCardKeys != null)
				{
                    Logger.WriteToLog("Network card Registry key exists");
					foreach (string nwCardKeyStr in nwCardKeys.GetSubKeyNames())
					{
						try
						{
							RegistryKey nwCardKeyValues = Registry.LocalMachine.OpenSubKey(NW_CARDS + nwCardKeyStr);
							if (nwCardKeyValues != null)
							{
								// GetValueKind throws when Description is missing, so that card is
								// skipped through the catch.
								if (nwCardKeyValues.GetValueKind(DESCRIPTION) == RegistryValueKind.String)
								{
									cardSet.Add((string)nwCardKeyValues.GetValue(DESCRIPTION));
					                Logger.WriteToLog("Network Card - " + (string)nwCardKeyValues.GetValue(DESCRIPTION) + " found");
				                }
							}
						}
						catch(System.Exception e)
						{
                            Logger.WriteToLog("Exception occured while opening Network Cards Registry key! Exception: " + e);
						}
					}
				}
			}
			catch (System.Exception e)
			{
                Logger.WriteToLog("Exception occured while opening Network Cards Registry key! Exception: " + e);
            }
                                  

			ManagementClass objMC;
			ManagementObjectCollection objMOC;
            bool bVal;
			try
			{
				objMC = new ManagementClass("Win32_NetworkAdapter");
				objMOC = objMC.GetInstances();
                returnString = "Network not available";
				foreach(ManagementObject mo in objMOC)
				{
					if (cardSet.Contains(mo[DESCRIPTION]))
					{
						// If NetEnabled comes back null, the unboxing cast throws and the outer
						// catch returns the current message.
						bVal = (bool)mo["NetEnabled"];
						if (!bVal)
						{
                            Logger.WriteToLog(mo[DESCRIPTION] + ": Disabled\n");
                            returnString = mo[DESCRIPTION] + ": Disabled\n";
                            m_disabledCard = (string)mo[DESCRIPTION];
                            return returnString;
						}
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while accessing network card information" + e.ToString());
            }
            return returnString;
		}

		/// <summary>
		/// Calls the WMI Enable method on every adapter with the recorded description that is still
		/// disabled. m_disabledCard is set only by NetworkAdaptersEnabled, which must run first,
		/// and it is not cleared afterwards.
		/// </summary>
		public bool EnableNetworkAdapter()
		{			
			if (m_disabledCard == "")
				return true;
			
			ManagementClass objMC;
			ManagementObjectCollection objMOC;
			try
			{
				objMC = new ManagementClass("Win32_NetworkAdapter");
				objMOC = objMC.GetInstances();
				foreach(ManagementObject mo in objMOC)
				{
					if ((string)mo[DESCRIPTION] == m_disabledCard)
					{
						bool bVal = (bool)mo["NetEnabled"];
						if (!bVal)
						{
							mo.InvokeMethod("Enable", null);
						}
					}
				}
			}
			catch(System.Exception e)
			{
				Logger.WriteToLog("Exception while accessing network card information" + e.ToString());
				return false;								
			}
			return true;
		}

		/// <summary>
		/// Success and NdAlreadyExists map to Success, NdFileHasProblem maps to ProblemFixed, and
		/// anything else maps to Failure.
		/// </summary>
		private QBConnectivityReturnCodes CFRetCodeToQBConnectivityRetCode(CFFinder.cfReturnCodes cfRetCode)
		{
			QBConnectivityReturnCodes qbRetCode;
			if ((cfRetCode == CFFinder.cfReturnCodes.Success) || (cfRetCode == CFFinder.cfReturnCodes.NdAlreadyExists))
			{
				qbRetCode = QBConnectivityReturnCodes.Success;
			}
			else if (cfRetCode == CFFinder.cfReturnCodes.NdFileHasProblem)
			{
				qbRetCode = QBConnectivityReturnCodes.ProblemFixed;
			}
			else
			{
				qbRetCode = QBConnectivityReturnCodes.Failure;
			}
			return qbRetCode;
		}
		/// <summary>
		/// Returns one message for each closed port, the database port's first, or null when both
		/// are open.
		/// </summary>
		public string[] GetPortStatusString(string HostName, int prodVersion)
		{
			string strBlockedPorts = null;
			string[] outPorts=null;

            // Year for the message text, so version 24 gives 2014. Only the year uses prodVersion;
            // the DB port checked is m_DBPort from Init.
            int qbYear = 2000 + (prodVersion - MAX_LOGS);			
			if (!IsPortOpened(HostName,m_DBPort))
			{
                strBlockedPorts = "Port number " + m_DBPort + "- 'QuickBooks Database Port Service' for QuickBooks " + qbYear + " is closed on '" + HostName + "'.";
				// The trailing comma separates the DB message from the port finder one; the split
				// below drops the empty piece it leaves when the second port is open.
				strBlockedPorts +=",";				
			}
			if (!IsPortOpened(HostName,m_PortFinderPort))
			{
				strBlockedPorts = strBlockedPorts + "Port number " + m_PortFinderPort + "- 'QuickBooks Port Finder Service' is closed on '" + HostName + "'.";
			}
			if (strBlockedPorts != null)
			{
				outPorts = strBlockedPorts.Split(new Char[] {','}, StringSplitOptions.RemoveEmptyEntries);
			}
			return outPorts;
		}

		/// <summary>
		/// Opens a TCP connection and closes it again; refusal, timeout or a lookup error all give
		/// false.
		/// </summary>
		public bool IsPortOpened(string hostName, int portNum)
		{
			try
			{
				using (System.Net.Sockets.TcpClient tcpc = new System.Net.Sockets.TcpClient())
				{
					tcpc.Connect(hostName, portNum);
					return true;
				}
			}
			catch (Exception)
			{
				Logger.WriteToFileInfo("port" + portNum + " is Closed none of the service is listening on this port");
			}
			return false;
		}

		/// <summary>
		/// Scans each TCP/IP interface key for TCPAllowedPorts and UDPAllowedPorts multi-string
		/// values. A present but empty list makes the result false. A non-empty list goes to
		/// PortsAllowed with the ports to check, and any ports it reports are appended to
		/// sblockedPorts, each followed by a comma. A missing value makes GetValueKind throw, which
		/// the inner catches log and skip.
		/// </summary>
		private bool FilteringOK(out string sblockedPorts)
		{
			Logger.WriteToLog("Entering FilteringOK method");
			int[] portsToCheck = {55333};
			bool retVal = true;
			sblockedPorts = "";
			try
			{
				RegistryKey keys = Registry.LocalMachine.OpenSubKey(TCPIP_INTERFACE_KEY);
				if (keys != null)
				{
					Logger.WriteToLog("Opening TCPIP_INTERFACE Registry key successful");
					foreach (string subKey in keys.GetSubKeyNames())
					{
						
						try
						{
							// The subkey is opened with write access; if that is refused, the open
							// throws and the catch skips this interface.
							RegistryKey keyValues = Registry.LocalMachine.OpenSubKey(TCPIP_INTERFACE_KEY + subKey, true);
							if (keyValues != null)
							{

								try
								{
									if (keyValues.GetValueKind(TCP_ALLOWED_PORTS) == RegistryValueKind.MultiString)
									{
										string[] tcpPorts = (string[])keyValues.GetValue(TCP_ALLOWED_PORTS);
										if (tcpPorts != null)
										{
											if (tcpPorts.Length > 0)
											{
												List<int> blockedPorts = new List<int>();
												PortsAllowed(tcpPorts, portsToCheck, out blockedPorts);
												if (blockedPorts != null)
												{
													foreach(int portNum in blockedPorts)
													{
														sblockedPorts = sblockedPorts + portNum.ToString() + ",";
													}
												}												
											}
											else
											{
												retVal = false; // IF TCP/IP is enabled for allowing all the ports, then the registry key entry is "0"
											}
										}
									}
									Logger.WriteToLog("BlockedPorts are: " + sblockedPorts);
								}
								catch (System.Exception)
								{
									Logger.WriteToLog("Unable to get TcpIp(tcp) entries for the keys=" + @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\" + subKey);
								}
								
								try	
								{
									if (keyValues.GetValueKind(UDP_ALLOWED_PORTS) == RegistryValueKind.MultiString)
									{
										string[] udpPorts = (string[])keyValues.GetValue(UDP_ALLOWED_PORTS);

										if (udpPorts != null)
										{
											if (udpPorts.Length > 0)
											{
												List<int> blockedPorts = new List<int>();
												PortsAllowed(udpPorts, portsToCheck, out blockedPorts);
												if (blockedPorts != null)
												{
													foreach(int portNum in blockedPorts)
													{
														sblockedPorts = sblockedPorts + portNum.ToString() + ",";
													}
												}	
											}
											else
											{
												retVal = false; // IF TCP/IP is enabled for allowing all the ports, then the registry key entry is "0"
											}
										}
									}
									Logger.WriteToLog("BlockedPorts are: " + sblockedPorts);	
								}

								catch (System.Exception)
								{
									Logger.WriteToLog("Unable to get TcpIp(udp) entries for the keys=" + @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces\" + subKey);
								}
							}
						}
						catch (System.Exception e)
						{
							Logger.WriteToLog("Exception while opening TCP_IP Interface key. Exception: " + e);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception in FilteringOK method: Exception is :" + e);
			}
			return retVal;
		}

		/// <summary>
		/// Versions 19 and later read Range from the QBDBPortFinder section of the global INI, with
		/// 32 as the default; earlier versions have no range and get 0.
		/// </summary>
		private int GetDBPortRange(int QBProductVersion)
		{
			Logger.WriteToLog(" Entering GetDBPortRange Method. Parameter : QBProduct version = " + QBProductVersion);
			uint portnum = 0;

			if (QBProductVersion >= 19)
			{
				string emptyStr = "";
				int Line = MAX_LOGS;
				portnum =_UtilGetPrivateProfileInt("QBDBPortFinder", "Range", 32, GetPortFinderINI(), emptyStr, Line);
			}
			return (int)portnum;
		}

		/// <summary>
		/// Versions 19 and later get StartPortNumber plus (version - 19) times Range from the
		/// global INI, both defaulting to 32. Start 50000 with range 10 gives 50050 for version 24,
		/// and with both keys missing version 24 gets 32 + 5 * 32 = 192. Versions 18, 17 and 16
		/// have fixed ports, and any other version gets 0.
		/// </summary>
		private int GetDBPort(int QBProductVersion)
		{
			Logger.WriteToLog(" Entering GetDBPort Method. Parameter : QBProduct version = " + QBProductVersion);
			uint portnum = 0;

			if (QBProductVersion >= 19)
			{
				string emptyStr = "";
				int Line = MAX_LOGS;
				portnum =_UtilGetPrivateProfileInt("QBDBPortFinder", "StartPortNumber", 32, GetPortFinderINI(), emptyStr, Line);
				uint range = _UtilGetPrivateProfileInt("QBDBPortFinder", "Range", 32, GetPortFinderINI(), emptyStr, Line);
			
				// Create a supported port
				if (range > 0)
				{
					// Each version from 19 on gets its own block of Range ports, so the blocks of
					// consecutive versions do not overlap.
					portnum = (uint)(portnum + (QBProductVersion - 19) * range);
				}
			}
			else if (QBProductVersion == 18)
				portnum = 10180;
			else if (QBProductVersion == 17)
				portnum = 10172;
			else if (QBProductVersion == DENALI_QB_MAJOR_VERSION)
				portnum = 10160;

            Logger.WriteToLog("Returning Port Number " + portnum);
			return (int)portnum;
		}

		/// <summary>
		/// Skips entries that are empty or "0", parses the rest as integers and logs a port that
		/// equals one of portsToCheck. An entry that does not parse is logged and skipped.
		/// blockedPorts starts as a new empty list.
		/// </summary>
		private void PortsAllowed(string[] ports, int[] portsToCheck, out List<int> blockedPorts)
		{
			Logger.WriteToLog("Entered PortsAllowed method.");
			blockedPorts = new List<int>();
			foreach (string port in ports)
			{
				Logger.WriteToLog("Checking for Port: " + port.Trim());
				port.Trim();
				if (port != "" && port != "0")
				{
					try
					{
						int portInt = int.Parse(port);
						foreach (int portNum in portsToCheck)
						{
							if (portInt == portNum)
							{
								Logger.WriteToLog("Port " + portNum + " is blocked");
								break;
							}
						}
					}
					catch (System.Exception e)
					{
						Logger.WriteToLog("Exception occured while checking if ports are blocked. Exception: " + e);
					}
				}
			}
			Logger.WriteToLog("Exiting from PortsAllowed method.");
		}

		/// <summary>
		/// True only when the HKLM key exists and the named value is a non-empty string naming an
		/// existing directory. A missing value makes GetValueKind throw, which gives false.
		/// </summary>
		private bool CheckFirewallKeyExists(string key, string value)
		{
			Logger.WriteToLog("Entering CheckFirewallKeyExists method.");
			Logger.WriteToLog("CheckFirewallKeyExists method parameters: Key= " + key + " Value= " + value);
			try
			{
				RegistryKey keys = Registry.LocalMachine.OpenSubKey(key);
				if (keys != null)
				{
					Logger.WriteToLog("Opening Registry Subkey :" + key + " Successful!");
					if (keys.GetValueKind(value) == RegistryValueKind.String)
					{
						string szPath = (string)keys.GetValue(value);
						if (szPath != null)
						{
							szPath = szPath.Trim();
							if (szPath.Length > 0)
							{
								if (Directory.Exists(szPath))
								{
									Logger.WriteToLog("Entering CheckFirewallKeyExists method returns TRUE.");
									return true;
								}
							}
						}
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception occured while checking if firewall registry keys exist. Exception: " + e);
			}
			return false;
		}

		/// <summary>
		/// Reports true when either of two values under one vendor's InstalledApps key names an
		/// existing folder.
		/// </summary>
		private bool CheckNortonFirewall()
		{
            Logger.WriteToLog("Checking for Norton Firewall...");
			if (CheckFirewallKeyExists(@"SOFTWARE\Symantec\InstalledApps", "Internet Security") || CheckFirewallKeyExists(@"SOFTWARE\Symantec\InstalledApps", "Norton Internet Security Data"))
			{
                Logger.WriteToLog("Norton Firewall exists in the machine!");
				return true;
			}
            Logger.WriteToLog("Norton Firewall is not installed in the machine!");
			return false;
		}

		/// <summary>
		/// Same folder check, using a single install-directory value under one vendor key.
		/// </summary>
		private bool CheckZoneAlarmFirewall()
		{
            Logger.WriteToLog("Checking for Zone Alarm Firewall...");
			if (CheckFirewallKeyExists(@"SOFTWARE\Zone Labs\ZoneAlarm", "InstallDirectory"))
			{
                Logger.WriteToLog(" Zone Alarm firewall installed in the machine!"); return true;
			}
            Logger.WriteToLog(" Zone Alarm firewall not installed in the machine!");
			return false;
		}
			
		/// <summary>
		/// Same folder check with one vendor's install-directory value.
		/// </summary>
		private bool CheckMcAfeeFirewall()
		{
            Logger.WriteToLog("Checking for McAfee Firewall...");
			if (CheckFirewallKeyExists(@"SOFTWARE\McAfee.com\Personal Firewall", "Install Dir"))
			{
                Logger.WriteToLog("MacAfee firewall installed in the machine"); return true;
			}
            Logger.WriteToLog("MacAfee firewall NOT installed in the machine"); 
			return false;
		}
		/// <summary>
		/// Same folder check, here with a value holding a rule folder path.
		/// </summary>
		private bool CheckTrendMicroFirewall()
		{
            Logger.WriteToLog("Checking for trend Micro Firewall...");
			if (CheckFirewallKeyExists(@"SOFTWARE\TrendMicro\PFW", "RulePath"))
			{
                Logger.WriteToLog("Trend Micro firewall installed in the machine"); return true;
			}
            Logger.WriteToLog("Trend Micro firewall NOT installed in the machine");
			return false;
		}

		/// <summary>
		/// Reads the server install folder for a version from the registry value named by flavor. A
		/// folder containing qbw32.exe gives the path of qbw32.exe. A server-only folder
		/// containing the version's dblib DLL is returned with a trailing "\".
		/// </summary>
		private bool CheckServerOnly(int version, string flavor, out string exePath)
		{
			exePath = "";
			try
			{
				// The key path ends in the version plus ".0\server", such as "24.0\server" for
				// version 24.
				RegistryKey serverKey = Registry.LocalMachine.OpenSubKey(@"Software\Intuit\QuickBooks\" + version + ".0\\server");
				if (serverKey != null)
				{
					string serverPath = (string)serverKey.GetValue(flavor);
					if (serverPath != null)
						serverPath = serverPath.Trim();
					if (serverPath != null && serverPath.Length > 0)
					{
						// Removes one trailing backslash, so "C:\S\" becomes "C:\S" and the
						// appends below form correct paths.
						if (serverPath[serverPath.Length-1] == '\\')
						{
							int iLastSlash = serverPath.LastIndexOf(@"\");
							serverPath = serverPath.Substring(0, iLastSlash);
						}						
						
						// Checked before the DLL, so a folder holding both reports the application
						// path.
						string qbw32Path = serverPath + @"\qbw32.exe";
						if (File.Exists(qbw32Path))
						{
							exePath = qbw32Path;
                            Logger.WriteToLog("QB + Server only Install, Exepath is : " + exePath);
							return true;
						}
						if (VerifyPathExists(serverPath, version))
						{
							exePath = serverPath + @"\";
                            Logger.WriteToLog("Server Only Path is : " + exePath);
                            Logger.WriteToLog("Server Only Installation in this machine for Version : " + version);
							return true;
						}	
					}
				}
			}
			catch (System.Exception e)
			{
				Logger.WriteToLog("Exception while reading registry keys: " + e);
			}
			return false;
		}
	}
}
