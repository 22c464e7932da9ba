using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.DirectoryServices;

namespace NetworkRepairCore
{
  
    public class NetworkRepair
    {
        public const string SHARE_NAME = "QuickBooks CompanyFiles";
        /// <summary>
        /// Passed as the share description both by ShareFolder and by the special permissions call,
        /// so the share gets the same text from either path.
        /// </summary>
        public const string SHARE_DESCRIPTION = "Shared this folder to access QuickBooks files OverNetwork ";

        /// <summary>
        /// Created in the constructor and used throughout this class; it is public, so callers can
        /// also reach the connectivity helper directly.
        /// </summary>
        public QBConnectivity m_QBConn = null;

        /// <summary>
        /// The single status object filled by CheckNetworkAccessToFile and updated by
        /// RepairNetworkAccessToFile. Both return this same reference, so values from earlier calls
        /// persist until a later step overwrites them.
        /// </summary>
        private NetworkConnectivityStatus m_ConnStatus = null;
        /// <summary>
        /// The same port is handed to Init, the port finder pings, the firewall query and the
        /// exception definition, so changing it here changes all of them together.
        /// </summary>
        private int m_portFinderPort = 8019;
        private int m_DBPort = 0;

        /// <summary>
        /// Assigned from GetInstallationType at the end of the constructor. It stays 0 if an
        /// exception escapes before that point. Versions 19 and above get the port finder and file
        /// open checks in CheckNetworkAccessToFile.
        /// </summary>
        private int m_productVersion;
        private int m_releaseNumber;
        /// <summary>
        /// Directory of the executable path returned by GetInstallationType. It stays null when
        /// that path is missing or invalid, and then IsAdminPvgUser and
        /// IsEelevatedAdminPreviliageReq return true without calling the native library.
        /// </summary>
        public string m_installDir;
        private string m_commonFoldersDir;

        /// <summary>
        /// Used as the address when this machine is the host: GetLocalHostInfo sets IPAddress to
        /// it, and the repair pings the local services through it.
        /// </summary>
        private string LOCALHOST_IP = "127.0.0.1";
        /// <summary>
        /// True when the first label of this machine's name equals HostName. It is set during host
        /// extraction and again at the start of a repair, and the repair touches local services
        /// only while it is true.
        /// </summary>
        public bool m_isIpAddressLocal = false;
        

        #region DLL Exports

        /// <summary>
        /// Registers a managed callback through which the native library sends its log messages.
        /// </summary>
        [DllImport("NetworkRepairUtil.dll")]
        public static extern bool InitializeCatLogger(CATLOGGER catLogFunction);

        /// <summary>
        /// Holding the delegate in a static field keeps it reachable while the type is loaded, so
        /// the garbage collector does not collect the callback that was passed to native code.
        /// </summary>
        public static CATLOGGER m_delegate = new CATLOGGER(logMethod);

        /// <summary>
        /// Both native privilege checks take the install directory; the wrappers below answer true
        /// instead of calling them when that directory is unknown.
        /// </summary>
        [DllImport("NetworkRepairUtil.dll")]
        public static extern bool
            IsRunningWithAdminPrivileges(string installPath);

        [DllImport("NetworkRepairUtil.dll")]
        public static extern bool
           IsElevatedPrivilegesRequiredForAdminAccess(string installPath); 
        #endregion

        #region Setter and Getter objects.

        /// <summary>
        /// Handed to QBConnectivity.Init at the start of every check.
        /// </summary>
        public string iniFile { get; set; }

        public bool QBInstallationFound { get; set; }

        /// <summary>
        /// The chosen file path. ExtractInfoFromChosenFile may rewrite a mapped drive path to its
        /// UNC form, so after a check it can differ from what the caller set.
        /// </summary>
        public string FileFullName { get; set; }

        /// <summary>
        /// After a check this holds only the first label of a resolved name, or an IP address
        /// string when that name did not answer a ping.
        /// </summary>
        public string HostName { get; set; }

        public string IPAddress { get; set; }

        /// <summary>
        /// When set and FileFullName is empty, the host is resolved from HostName instead of from a
        /// file path. It also makes the check skip the folder share and file open checks.
        /// </summary>
        public bool RemoteHosting { get; set; }

        public bool LocalHostingOnly { get; set; }

        #endregion

        /// <summary>
        /// Set by the caller. On a workstation the check stops the monitor service, and the repair
        /// starts no services.
        /// </summary>
        private bool _IsWorkStation = false;

        /// <summary>
        /// Signature of the callback handed to the native library.
        /// </summary>
        public delegate void CATLOGGER(string logMsg);
        /// <summary>
        /// Forwards each native log message to the shared logger.
        /// </summary>
        public static void logMethod(string logMsg)
        {
            Utilities.Logger.WriteToLog(logMsg);
        }

        public bool IsWorkStation()
        {
            return _IsWorkStation;
        }

        public void SetIsWorkStation(bool bIsWorkStation)
        {
            _IsWorkStation = bIsWorkStation;
        }

        /// <summary>
        /// Any failure not caught by the inner blocks is logged, and the object is still returned
        /// with later fields left at their defaults.
        /// </summary>
        public NetworkRepair()
        {
            try
            {
                FileFullName = string.Empty;
                HostName = string.Empty;
                IPAddress = string.Empty;
                LocalHostingOnly = false;
                // Called before anything else that reaches the native library, so its log output
                // is captured from the start.
                InitializeCatLogger(m_delegate);
                m_QBConn = new QBConnectivity();
                m_ConnStatus = new NetworkConnectivityStatus();
                m_DBPort = QBConnectivity.m_DBPort;
                int iProdVer = 0;
                string sqbExepath = null;
                int iRelVer = 0;
                m_installDir = null;
                // Returns the installation type and passes back version, release and executable
                // path through out parameters. An unknown type clears QBInstallationFound, which
                // turns CheckNetworkAccessToFile into a no-op apart from its flag copies.
                QBConnectivity.QBInstallationType prodVersion = m_QBConn.GetInstallationType(out iProdVer, out iRelVer, out sqbExepath);
                if (prodVersion == QBConnectivity.QBInstallationType.QB_Unknown)
                {
                    QBInstallationFound = false;
                    Utilities.Logger.WriteToFileInfo("No valid QB installation found in the machine." +
                        "hence no network connectivity check");
                }
                else
                {
                    QBInstallationFound = true;
                }
                // get install directory, set current directory to install dir.
                try
                {
                    // When no executable path came back, the FileInfo constructor throws here and
                    // the catch leaves m_installDir null.
                    FileInfo fileInfo = new FileInfo(sqbExepath);
                    m_installDir = fileInfo.Directory.FullName;
                    Utilities.Logger.WriteToLog ("Setting current directory to "+ m_installDir);
                    // Makes the install directory the current directory of the process, so
                    // relative paths opened later in this process resolve against it.
                    Directory.SetCurrentDirectory(m_installDir);

                }
                catch(Exception ex)
                {
                    Utilities.Logger.WriteToLog("Exception while setting current directory: " + ex);
                }
                
                Utilities.Logger.WriteToLog("Install Directory :" + m_installDir);

                string commonFolderpath = m_QBConn.GetCommonFolderPath();
                // get common folder directory.

                try
                {
                    // The common folder path is treated as a file path. Its parent directory is
                    // stored here and also pushed into m_QBConn.commonFilesDir.
                    FileInfo fileInfo = new FileInfo(commonFolderpath);
                    m_commonFoldersDir = fileInfo.DirectoryName;
                    m_QBConn.commonFilesDir = m_commonFoldersDir;
                    
                    Utilities.Logger.WriteToLog("Common Files Directory :" + m_commonFoldersDir);

                }
                catch(Exception ex)
                {
                    Utilities.Logger.WriteToLog("Exception while getting Common files Directory: " + ex);
                }


                // Stored only after both directory steps, which handle their own failures.
                m_productVersion = iProdVer;
                m_releaseNumber = iRelVer;    
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("NetworkRepair: " + ex.ToString());
            }
        }

        public NetworkConnectivityStatus CheckNetworkAccessToFile()
        {
            // Copied in first, so they are reported even when no installation is found or host
            // extraction fails; in those cases the rest of the status keeps its earlier values.
            m_ConnStatus.RemoteHostingServer = RemoteHosting;
            m_ConnStatus.LocalHostingOnly = LocalHostingOnly;

            // Init runs on every check, before any other m_QBConn query in this method.
            m_QBConn.Init(iniFile, m_productVersion, m_portFinderPort);

            if (QBInstallationFound == true)
            {
                // Resolves HostName and IPAddress and may rewrite FileFullName; every later step
                // depends on those values.
                NWCoreErrors retVal = ExtractInfoFromChosenFile();
                if (retVal == NWCoreErrors.None)
                {
                    m_ConnStatus.HostingMode = GetHostingMode();
                    m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                    m_ConnStatus.ThirdPartyFirewall = GetThirdPartyFirewallInfo();
                    m_ConnStatus.PortsStatus = GetPortStatusForQuickBooks();
                    m_ConnStatus.NetworkConnectivity = NetworkInterface.GetIsNetworkAvailable();

                    if (!RemoteHosting)
                    {
                        // A path starting with a backslash (a UNC path, including a mapped drive
                        // converted above) is taken as already shared. Only a local path is
                        // checked for a share and for its access setting.
                        if (FileFullName.StartsWith(@"\"))
                        {
                            m_ConnStatus.IsCompanyFileFolderShared = true;
                        }
                        else
                        {
                            m_ConnStatus.IsCompanyFileFolderShared = NetworkFolderShareSettings.IsFolderSharedOverNetwork(FileFullName);
                            m_ConnStatus.EveryOneAccessForFolderShare = NetworkFolderShareSettings.IsEveryOneShareAccess;
                        }
                    }
                    // Reverse lookup, with a fallback to a name match against this machine. It is
                    // skipped when HostName is empty, which leaves ReverseIPLookup unchanged.
                    if (HostName.Length > 0)
                    {
                        bool bresult = m_QBConn.ReverseLookup(HostName);
                        if (!bresult)
                        {
                            bresult = IsLocalMachine(HostName);
                        }

                        m_ConnStatus.ReverseIPLookup = bresult;
                    }
                    //stop the QBCFMonitorService service on a workstation
                    if (IsWorkStation())
                        m_QBConn.StopService("QBCFMonitorService");
                    // On a workstation the monitor service is stopped just before pinging the
                    // database service; on the host it keeps running for the port finder check.
                    m_ConnStatus.DBServiceReachable = m_QBConn.PingDBService(HostName, IPAddress, m_installDir, m_productVersion);

                    // Below version 19 the port finder and file open checks are not run: both are
                    // reported Yellow, and only writability is checked.
                    if (m_productVersion >= 19)
                    {
                        bool proceedToCreate = false;
                        bool writable = false;
                        if (!RemoteHosting && FileFullName.Length > 0)
                        {
                            int status;

                            // The boolean result alone decides Green or Red, while writable is
                            // read from the out parameter either way.
                            if (m_QBConn.CheckQBFileConnectivity(FileFullName, m_installDir, out proceedToCreate, out status, out writable))
                            {
                                // open status green if file is OK.
                                m_ConnStatus.FileOpenStatus = ConnectivityStatus.Green;
                            }
                            else
                            {
                                // if red.
                                m_ConnStatus.FileOpenStatus = ConnectivityStatus.Red;
                            }
                            m_ConnStatus.FileDirWritable = writable;
                        }
                        // Pinged at IPAddress, which is the loopback address when this machine is
                        // the host.
                        if (m_QBConn.PingPortFinder(IPAddress, m_portFinderPort, m_productVersion))
                        {
                            // port finder service
                            if (IsWorkStation() == true)
                            {
                                // On a workstation, a reachable port finder is stopped again and
                                // marked Red. If the stop fails, PortFinderService keeps its
                                // earlier value. On the host, a reachable port finder is Green.
                                if (m_QBConn.StopService("QBCFMonitorService") == true)
                                {
                                    m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                                }
                                else
                                {
                                    Utilities.Logger.WriteToLog(" Unable to stop QBCFMonitorService ");
                                }
                            }
                            else
                            {
                                m_ConnStatus.PortFinderService = ConnectivityStatus.Green;
                            }
                        }
                        else
                        {
                            m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                        }
                    }
                    else
                    {
                        m_ConnStatus.PortFinderService = ConnectivityStatus.Yellow;
                        m_ConnStatus.FileOpenStatus = ConnectivityStatus.Yellow;
                        m_ConnStatus.FileDirWritable = m_QBConn.CheckWritable(FileFullName);
                    }
                }
            }
            return m_ConnStatus;
        }

        /// <summary>
        /// Any failure while reading the local name reports false.
        /// </summary>
        private bool IsLocalMachine(string hostName)
        {
            try
            {
                // The first label of this machine's name is compared whole, in any letter case, as
                // HostName holds the first label only; "PC" does not match "PC01", nor does an
                // empty name.
                return Dns.GetHostName().Split('.')[0].Equals(hostName, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true once Process.Start returns without throwing; whether the window actually
        /// appears is not checked.
        /// </summary>
        public bool LaunchControlPanelNetworkSharingWnd()
        {
            // Check if the Network sharing window is lauhcned succssfully and return true.
            // Launch network Sharing window in Control panel.
            try
            {
                // On Vista and later the Network and Sharing Center is opened by its canonical
                // name; on earlier versions the network connections applet is opened.
                if (m_QBConn.IsOSVista() == true)
                {
                    Process.Start("control.exe", "/name Microsoft.NetworkAndSharingCenter");
                }
                else
                {
                    Process.Start("control.exe", "ncpa.cpl");
                }
                Utilities.Logger.WriteToLog("successfully launched the control panel network settings window");
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Coundn't launch the network sharing window " + ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Share the folder name mentioned in filename. 
        /// </summary>
        /// <param name="filename">
        ///     File name from which folder is to be shared. It is folder containing the full path
        /// </param>
        /// <returns>
        ///     returns 0 - if sharing is successful.
        ///             1-  if the folder is already set.
        ///             -1  - if failed to share the folder.
        /// </returns>
        /// 
        public int ShareFolder(string filename)
        {
           // Starts as Failure, so an exception during path parsing or sharing returns Failure's
           // value.
           NetworkFolderShareSettings.SharingFolderErr retVal = NetworkFolderShareSettings.SharingFolderErr.Failure;
            try
            {
                string pathName = filename;
                // Example: "C:\Data\Company\book.ext" is cut at its last backslash to
                // "C:\Data\Company", and the text after the next backslash gives the share name
                // "Company". A path with no backslash makes Substring throw, and the catch handles
                // it.
                int index = pathName.LastIndexOf(@"\");
                pathName = pathName.Substring(0, index);

                index = pathName.LastIndexOf(@"\");
                string shareName = pathName.Substring(index + 1);

                bool isOsVista = m_QBConn.IsOSVista();
                //Share the folder
                retVal = NetworkFolderShareSettings.ShareFolder(pathName, shareName, NetworkRepair.SHARE_DESCRIPTION, isOsVista, true);
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception in sharing folder " + ex.ToString());
            }
            return (int)retVal;
        }

        /// <summary>
        /// Derives the folder and share name the same way ShareFolder does. Returns true only when
        /// the special permissions call succeeds, and false on any exception.
        /// </summary>
        public bool SetAdvancedNetworkPermissionsForVistaWin7(string filename)
        {
            try
            {
                string pathName = filename;
                int index = pathName.LastIndexOf(@"\");
                pathName = pathName.Substring(0, index);

                index = pathName.LastIndexOf(@"\");
                string shareName = pathName.Substring(index + 1);

                //set permissions
                if (NetworkFolderShareSettings.SpecialPermissionsForVistaAndHigherVersions(pathName, shareName, SHARE_DESCRIPTION))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception in sharing folder " + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Acts on the status left by the previous check and returns that same object after a
        /// possible re-check.
        /// </summary>
        public NetworkConnectivityStatus RepairNetworkAccessToFile()
        {
            try
            {
               
                Utilities.Logger.WriteToLog("Repairing network connectivity.");
                try
                {
                    // This uses the same host match as IsLocalMachine. If it throws, the
                    // flag keeps its earlier value from ExtractInfoFromChosenFile.
                    m_isIpAddressLocal = Dns.GetHostName().Split('.')[0].Equals(HostName, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception )
                {  }
                //Repiars firewall issue
                if (m_ConnStatus.WindowsFirewall == FirewallStatus.ExceptionsNotDefined
                    ||  m_ConnStatus.WindowsFirewall == FirewallStatus.DisabledExceptionNotDefined)
                {
                    // Reached only when the last check found no exceptions defined, whether the
                    // firewall is on or off; any other state is simply re-read below.
                    string resultMessage = string.Empty;
                    bool blockingFirewalls = false;
                    m_ConnStatus.FixAttempted = true;
                    int nRetCode;
                    // Reports its return code, message and blocking flag through out parameters,
                    // but only the success flag is used here.
                    bool exValue = m_QBConn.DefineExceptionWindowsFirewall(m_productVersion, m_portFinderPort,
                        m_installDir, out nRetCode, out resultMessage, out blockingFirewalls);
                     if (exValue == true)
                    {
                        Utilities.Logger.WriteToFileInfo("Windows firewall exceptions defined for QuickBooks.");
                        m_ConnStatus.Fixed = true;
                        // After success the firewall state is re-read, so the status shows the
                        // newly defined exceptions.
                        m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                    }
                     else
                     {
                         m_ConnStatus.FirewallExceptionStatus = "Failed to define Windows firewall exceptions for QuickBooks.";
                         Utilities.Logger.WriteToFileInfo("Failed to define Windows firewall exceptions for QuickBooks.");
                     }
                }
                else
                {
                    m_ConnStatus.WindowsFirewall = GetWindowsFirewallInfo();
                }
                // Repair file share for vista and vista+*
                if (m_QBConn.IsOSVista() && m_ConnStatus.IsCompanyFileFolderShared )
                {

                    // On Vista and later, an already shared folder gets its permissions set again,
                    // and success marks the status Fixed.
                    if (SetAdvancedNetworkPermissionsForVistaWin7(FileFullName))
                    {
                        m_ConnStatus.Fixed = true;
                    }
                }
           
                // Repair the file sharing issue   for windows xp 
                if (m_ConnStatus.IsCompanyFileFolderShared && !m_ConnStatus.EveryOneAccessForFolderShare )
                {
                    // Strips the file name, so "\\HOSTA\Share\book.ext" becomes "\\HOSTA\Share",
                    // whose access control is then set. A path with no backslash throws here, and
                    // the outer catch ends the repair.
                    string sharedFileName = FileFullName;
                    // remove the '\\' 
                    int indexRemoteChar = sharedFileName.LastIndexOf(@"\");
                    sharedFileName = sharedFileName.Substring(0, indexRemoteChar);
                
                    NetworkFolderShareSettings.SetAccessControl4Fodler(sharedFileName);

                }

                // Services are touched only when the file lives on this machine; the remote case
                // is only logged.
                if (m_isIpAddressLocal)
                {
					// for network diagonosis do  not start the services forcefully.
                    if (!IsWorkStation ())
                    {
                        // An already reachable port finder skips the start steps.
                        // bPortFinderStarted is then true, which the later check needs.
                        bool bPortFinderStarted = m_QBConn.PingPortFinder(LOCALHOST_IP, m_portFinderPort, m_productVersion);
                        if (!bPortFinderStarted)
                        {
                            // start the QBCFMonitorService
                            bPortFinderStarted = m_QBConn.StartMonitorService();
                            if (!bPortFinderStarted)
                            {
                                Utilities.Logger.WriteToLog(" Starting QBCFMonitorService ");
                                m_QBConn.RunCommand("sc config QBCFMonitorService start= auto");
                                m_QBConn.RunCommand("sc start QBCFMonitorService");
                                bPortFinderStarted = m_QBConn.PingPortFinder(LOCALHOST_IP, m_portFinderPort, m_productVersion);
                            }
                            m_ConnStatus.FixAttempted = true;
                            if (bPortFinderStarted)
                            {
                                m_ConnStatus.PortFinderService = ConnectivityStatus.Green;

                            }
                            else
                            {
                                m_ConnStatus.PortFinderService = ConnectivityStatus.Red;
                            }
                            if (!bPortFinderStarted)
                            {
                                Utilities.Logger.WriteToFileInfo("Unable to start QBCFMonitorService. Cannot repair.");
                            }
                        }

                        bool bDbMgrStarted = false;
                        // restart the database services
                        m_QBConn.StopQBDBServices();
                        m_QBConn.StartQBDBServices();
                        bDbMgrStarted = m_QBConn.PingDBService(HostName, LOCALHOST_IP, m_installDir, m_productVersion);
                        m_ConnStatus.DBServiceReachable = bDbMgrStarted;
                        // File open fixes and a fresh check run only when both services answer.
                        // The fresh check updates this same status object, so Fixed and
                        // FixAttempted keep the values set here.
                        if (bDbMgrStarted && bPortFinderStarted != false)
                        {
                            QBConnectivity.QBConnectivityReturnCodes startReturn;
                            QBConnectivity.QBConnectivityReturnCodes fileReturn;
                            FixOpenFileStatus (out startReturn, out fileReturn);
                            if (startReturn == QBConnectivity.QBConnectivityReturnCodes.ProblemFixed
                                || fileReturn == QBConnectivity.QBConnectivityReturnCodes.ProblemFixed)
                            {
                                m_ConnStatus.Fixed = true;
                                m_ConnStatus.FixAttempted = true;
                            }
                            CheckNetworkAccessToFile();
                        }
                        else if (!bPortFinderStarted)
                        {
                            // When both services failed, only this message is logged, because the
                            // port finder result is tested first.
                            Utilities.Logger.WriteToFileInfo("Unable to start QBCFMonitorService. Cannot repair.");
                        }
                        else if (!bDbMgrStarted)
                        {
                            Utilities.Logger.WriteToFileInfo("Unable to start QBDBMgrN. Cannot repair.");
                        }
                    }
                    else
                    {
                       
                        Utilities.Logger.WriteToFileInfo("If Hosting is OFF tool cannot start the service");
                     
                    }
                }
                else
                {
                    Utilities.Logger.WriteToFileInfo("Tool cannot start QBDBMgrN,  QBCFMonitorService"
                        + " for remote machine.");
                }
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception when trying to repair file open status: " + ex.ToString());
            }
            return m_ConnStatus;
        }

        /* Extracts the host name, ip address from the FileFullName.  */
        private NWCoreErrors ExtractInfoFromChosenFile()
        {
            // Stays None unless a step below records a failure.
            NWCoreErrors retVal = NWCoreErrors.None;
            if (FileFullName.Length > 0)
            {
                // A local path is converted to UNC form when the helper returns 0 with a non-empty
                // result. A mapped drive is then handled as a UNC path below.
                if (!FileFullName.StartsWith(@"\\"))
                {
                    // FullFileName is a local file so remote hosting is not checked.
                    StringBuilder sbUNCPath = new StringBuilder("");
                    if (QBConnectivity.GetUncPathFromLocalPath(FileFullName, sbUNCPath) == 0)
                    {
                        if (sbUNCPath.Length > 0)
                        {
                            FileFullName = sbUNCPath.ToString();
                            Utilities.Logger.WriteToLog("UNC Conversion for mapped drive is " + FileFullName);
                        }
                    }
                }
                // Check if the selected file exists.
                if (!File.Exists(FileFullName))
                {
                    // File.Exists reports false both for a missing file and for one the caller may
                    // not read, and GetAccessControl separates the two by the exception it throws.
                    // If it does not throw, None is returned and no host details are resolved.
                    try
                    {
                        File.GetAccessControl(FileFullName);
                    }
                    catch (UnauthorizedAccessException )
                    {
                        retVal = NWCoreErrors.UnauthorizedFileAccess;
                        Utilities.Logger.WriteToFileInfo("You don’t have permission to access " + FileFullName + ". Ask your administrator for assistance.");
                    }
                    catch (Exception)
                    {
                        retVal = NWCoreErrors.FileException;
                        Utilities.Logger.WriteToFileInfo("Could not find the company file " + FileFullName + ". Check the name and try again.");
                    }
                    return retVal;
                }
                
                // Example: "\\HOSTA\Share\book.ext" gives path "HOSTA\Share\book.ext" and first
                // part "HOSTA". The first part may be an IP address or a name, and either is
                // resolved to a host entry.
                if (FileFullName.StartsWith(@"\\"))
                {
                    string path = "";
                    if (FileFullName.Length > 2)
                    {
                        try
                        {
                            path = FileFullName.Substring(2);
                            string[] pathParts = path.Split('\\');
                            IPHostEntry hostEntry = null;
                            System.Net.IPAddress ipAddress;
                            if (QBConnectivity.IsIPAddressString(pathParts[0], out ipAddress))
                            {
                                hostEntry = Dns.GetHostEntry(ipAddress);
                            }
                            else
                            {
                                hostEntry = Dns.GetHostEntry(pathParts[0]);
                            }
                            if (null != hostEntry)
                            {
                                // Keeps only the first label, so "hosta.example.local" becomes
                                // "hosta".
                                if (hostEntry.HostName.Contains("."))
                                {
                                    string[] nameLabels = hostEntry.HostName.Split('.');
                                    HostName = nameLabels[0];
                                }
                                else
                                {
                                    HostName = hostEntry.HostName;
                                }
                                // The first address in the list is used, whatever its address
                                // family.
                                IPAddress = hostEntry.AddressList[0].ToString();
                                // Computed before the ping fallback below, so it compares the name
                                // label rather than an address.
                                m_isIpAddressLocal = Dns.GetHostName().Split('.')[0].Equals(HostName, StringComparison.OrdinalIgnoreCase);
                                // Check if we could ping the result.
                                if (!Utilities.Util.PingHost(HostName))
                                {
                                    // Could not resolve so use IP address.
                                    HostName = IPAddress;
                                }
                            }
                        }
                        catch (Exception )
                        {
                            // The catch recomputes the first path part only for the log message.
                            path = FileFullName.Substring(2);
                            string[] pathParts = path.Split('\\');
                            Utilities.Logger.WriteToLog("Exception while getting Host entry for " + pathParts[0]);
                            retVal = NWCoreErrors.ExceptionGettingHostEntry;
                        }
                    }
                    else
                    {
                        // Reached for "\\" alone, which has no host part.
                        Utilities.Logger.WriteToLog("Invalid network path.");
                        retVal = NWCoreErrors.InvalidNWPath;
                    }
                }
                else
                {
                    // A local path that was not converted to UNC means this machine is the host.
                    retVal = GetLocalHostInfo();
                }
            }
            else if (RemoteHosting)
            {
                // With no file and no host name, this machine is taken as the remote host.
                if (HostName.Length == 0)
                {
                    retVal = GetLocalHostInfo();
                }
                else
                {
                    try
                    {
                        IPHostEntry hostEntry = Dns.GetHostEntry(HostName);
                        // IPAddress ends up as the last address that is not IPv6 link-local; if
                        // every address is link-local, it keeps its earlier value.
                        for (int i = 0; i <= hostEntry.AddressList.Length - 1; i++)
                        {
                            if (!hostEntry.AddressList[i].IsIPv6LinkLocal)
                            {
                                IPAddress = hostEntry.AddressList[i].ToString();
                            }
                        }
                        string hostname = hostEntry.HostName;
                        string[] nameLabels = hostname.Split('.');
                        // The first label is kept if it answers a ping; otherwise the resolved
                        // address is used.
                        if (Utilities.Util.PingHost(nameLabels[0]))
                        {
                            HostName = nameLabels[0];
                        }
                        else
                        {
                            HostName = IPAddress;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utilities.Logger.WriteToLog("Exception getting host info for " + HostName + " : "
                            + ex.Message);
                        retVal = NWCoreErrors.ExceptionGettingHostEntry;
                    }
                }
            }
            return retVal;
        }

        // Host info for local machine 
        private NWCoreErrors GetLocalHostInfo()
        {
            // HostName gets the first label of this machine's resolved name. IPAddress is always
            // the loopback address, not a real interface address.
            try
            {
                // Host name. 
                IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
                string hostName = hostEntry.HostName;
                if (hostName.Contains(@"."))
                {
                    string[] nameLabels = hostName.Split('.');
                    HostName = nameLabels[0];
                }
                else
                {
                    HostName = hostName;
                }
                IPAddress = LOCALHOST_IP;
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception in GetLocalHostInfo: " + ex.Message);
                return NWCoreErrors.ExceptionGettingHostEntry;
            }
            return NWCoreErrors.None;
        }

        // Common DiagonisticTool functions.
        private bool GetHostingMode()
        {
            // Queried through the helper with the product version.
            return m_QBConn.GetDBInHostingMode(m_productVersion);
        }

        /******* Firewall stuff below this line. ******/
        public FirewallStatus GetWindowsFirewallInfo()
        {
            // Stays Unknown if the query throws before a state is chosen.
            FirewallStatus windowsFirewall = FirewallStatus.Unknown;
            try
            {
                if (m_QBConn.IsICSEnabled())
                {
                    windowsFirewall = FirewallStatus.ICSEnabled;
                }
                else
                {
                    bool bIsActive = false;
                    bool defined = false;

                    // get exception info.
                    m_QBConn.IsWindowsFirewallEnabled(m_productVersion, m_portFinderPort, m_installDir, ref bIsActive, ref defined);

                    // Four-way mapping: active and defined gives ExceptionsDefined; active only
                    // gives ExceptionsNotDefined; inactive and defined gives
                    // DisabledExceptionDefined; neither gives DisabledExceptionNotDefined.
                    if (bIsActive == true && defined != false)
                    {
                        Utilities.Logger.WriteToLog("firewall is active and exception already defined");
                        windowsFirewall = FirewallStatus.ExceptionsDefined;
                    }
                    else if (bIsActive == true)
                    {
                        Utilities.Logger.WriteToLog("firewall is active and exception not defined");
                        windowsFirewall = FirewallStatus.ExceptionsNotDefined;
                    }
                    else
                    {
                        Utilities.Logger.WriteToLog("firewall is inactive");
                        if (defined)
                        {
                            windowsFirewall = FirewallStatus.DisabledExceptionDefined;
                        }
                        else
                        {
                            windowsFirewall = FirewallStatus.DisabledExceptionNotDefined;
                        }
                    }
                    // Only when exceptions exist is the helper's result message copied into the
                    // status.
                    if (windowsFirewall == FirewallStatus.ExceptionsDefined || windowsFirewall == FirewallStatus.DisabledExceptionDefined)
                    {
                        m_ConnStatus.FirewallExceptionStatus = m_QBConn.GetExceptionsResultMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception in GetWindowsFirewallStatus: " + ex.ToString());
            }
            Utilities.Logger.WriteToFileInfo("Windows firewall status: " + windowsFirewall.ToString());
            return windowsFirewall;
        }

        private string[] GetThirdPartyFirewallInfo()
        {
            string sErrorMessage = "";
            string[] resultArray = null;
            try
            {
                // The helper returns a comma-separated list of names. An empty string means none
                // were found, and this method then returns null, as it also does on any exception.
                string thirdPartryStatus = m_QBConn.GetThirdPartyFirewallInfo(out sErrorMessage);
                if (!thirdPartryStatus.Equals(""))
                {
                    Utilities.Logger.WriteToFileInfo("Third Party Firewalls detected :" + thirdPartryStatus);
                    resultArray = thirdPartryStatus.Split(',');
                }
                else
                {
                    Utilities.Logger.WriteToFileInfo("No third party firewall detected.");
                }
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception in GetThirdPartyFirewallInfo: " + ex.ToString());
            }
            return resultArray;
        }
        /// <summary>Attempts to fix the file open status of the current file</summary>
        private void FixOpenFileStatus(out QBConnectivity.QBConnectivityReturnCodes permissionStatus,
            out QBConnectivity.QBConnectivityReturnCodes fileStatus)
        {
            // Both out values are preset to Failure so an exception leaves them meaningful. The
            // file check runs after the permission fix whatever the fix returned.
            Utilities.Logger.WriteToLog("FixOpenFileStatus Method parameters: filePath = " + FileFullName);
            permissionStatus = QBConnectivity.QBConnectivityReturnCodes.Failure;
            fileStatus = QBConnectivity.QBConnectivityReturnCodes.Failure;
            try
            {
                permissionStatus = m_QBConn.FixPermission(m_productVersion, FileFullName);
                Utilities.Logger.WriteToLog("FixFileOpenStatus - File permission Status : " + permissionStatus);
                fileStatus = m_QBConn.CheckNDFile(FileFullName);
                Utilities.Logger.WriteToFileInfo("FixFileOpenStatus - ND file Status : " + fileStatus);
            }
            catch (Exception ex)
            {
                Utilities.Logger.WriteToLog("Exception trying to fix file open status : " + ex.ToString());
            }
        }

        public bool IsAdminPvgUser()
        {
            // True when the install directory is unknown; otherwise the native result.
            bool adminPvRequired = true;

            if (m_installDir != null)
            {
                adminPvRequired = IsRunningWithAdminPrivileges(m_installDir);
                Utilities.Logger.WriteToLog("Is Admin Pvg Req ? :" + adminPvRequired);
            }

            return adminPvRequired;
        }
        public bool IsAdminUser()
        {
            string username = WindowsIdentity.GetCurrent().Name;
            if (username.Contains("\\"))
            {
                username = username.Substring(username.IndexOf("\\") + 1, username.Length - (username.IndexOf("\\") + 1));
            }

            try
            {
            using (DirectoryEntry localMachine = new
                    DirectoryEntry("WinNT://./Administrators,group"))
            {
                // Invoke Members method and get members object
                object adminMembers = localMachine.Invoke("Members", new object[0]);
                foreach (object groupMem in (IEnumerable)adminMembers)
                {
                    using (DirectoryEntry member = new DirectoryEntry(groupMem))
                    {
                        if (member.Name.ToLower() == username.ToLower())
                        {
                            return true;
                        }
                    }
                }
            }
            }
            catch (NotImplementedException)
            {
                // Where the group query is not available, the current principal's role answers.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            // No group member matched the name.
            return false;

        }

        public bool IsEelevatedAdminPreviliageReq()
        {
            // Also true when the install directory is unknown, without asking the native library.
            bool elevatedadminPvRequired = true;

            if (m_installDir != null)
            {
                elevatedadminPvRequired = IsElevatedPrivilegesRequiredForAdminAccess(m_installDir);
            }

            return elevatedadminPvRequired;
        }

        public bool IsOSVistaHigher()
        {
            return m_QBConn.IsOSVista();
        }

        #region TCP IP Bindings
        /// <summary>
        /// Return
        /// true -> If TCP/IP is blocked, so that QuickBooks will not work.
        /// false -> if not blocked.
        /// </summary>
        public bool GetBlockingPortsInfo(out string Errstring)
        {
            // The helper also fills Errstring through the out parameter.
            return m_QBConn.TcpIpProtocolStatus(out Errstring);
        }
        public string[] GetPortStatusForQuickBooks()
        {
            // HostName is preferred over IPAddress. For this machine null is returned instead of a
            // port status. If both are empty, the empty string is not a local match and is passed
            // on to the helper.
            string hostChecked = "";
            if (HostName.Length > 0)
            {
                hostChecked = HostName;
            }
            else if (IPAddress.Length > 0)
            {
                hostChecked = IPAddress;
            }
            // Need to have different behavior for local host. 
            if (!IsLocalMachine(hostChecked))
            {
                return m_QBConn.GetPortStatusString(hostChecked, m_productVersion);
            }
            return null;
        }
        #endregion
        #region Server Database File path

        public Hashtable GetServerList()
        {
            // Returns the static table held by QBConnectivity, so every instance of this class
            // sees the same one.
            return QBConnectivity.m_SybaseDatabaseLists;
        }
        #endregion


    }
}
