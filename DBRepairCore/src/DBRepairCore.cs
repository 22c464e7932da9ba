using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DBRepairCore
{
    public class DBRepairCore
    {
        public const string LOOKUP_ERROR_URL = "";
        public const string HELP_URL = "http://support.example/support/default.aspx";
        public const string LIVE_COMMUNITY_URL = "http://community.example/category/working-with-the-data-file";
        public const string SUCCESS = "Success";
        public const string FAILURE = "Failed";

        public delegate void LOGGER(String logMsg);

        /// <summary>
        /// The below methods are used to implement the WNetUseConnection method.
        /// The retured local path will be null if a connection is made to the remote share.
        /// The QBFileInfo DLL fails in this case since local path is null.
        /// To fix this scenario, we connect to the remote path if we find the Unc path to a local path.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct UNIVERSAL_NAME_INFO
        {
            /// <summary>
            /// Marshalled as a platform string pointer; with CharSet.Auto this matches the
            /// wide-character form of the API.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpUniversalName;
        }

        public const int NO_ERROR = 0;
        public const int UNIVERSAL_NAME_INFO_LEVEL = 1;
        public const int ERROR_BAD_DEVICE = 1200;
        public const int ERROR_CONNECTION_UNAVAIL = 1201;
        public const int ERROR_EXTENDED_ERROR = 1208;
        public const int ERROR_MORE_DATA = 234;
        public const int ERROR_NOT_SUPPORTED = 50;
        public const int ERROR_NO_NET_OR_BAD_PATH = 1203;
        public const int ERROR_NO_NETWORK = 1222;
        public const int ERROR_NOT_CONNECTED = 2250;

        private const int RESOURCETYPE_DISK = 0x1;

        private const int CONNECT_INTERACTIVE = 0x00000008;
        private const int CONNECT_PROMPT = 0x00000010;
        private const int CONNECT_CMD_SAVECRED = 0x00001000;
        private const int CONNECT_UPDATE_PROFILE = 0x00000001;

        /// <summary>
        /// This function retrieves the Universal Naming Convention (UNC) name for a network resource
        /// http://msdn2.microsoft.com/en-us/library/aa385476.aspx
        /// </summary>
        /// <param name="lpLocalPath"></param>
        /// <param name="dwInfoLevel"></param>
        /// <param name="lpBuffer"></param>
        /// <param name="lpBufferSize"></param>
        /// <returns></returns>
        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize);
       
        /// <summary>
        /// structure used for WNetAddConnection2A API
        /// </summary>
        struct structNetResource
    {
	        public int iScope;
	        public int iType;
	        public int iDisplayType;
	        public int iUsage;
	        public string sLocalName;
	        public string sRemoteName;
	        public string sComment;
	        public string sProvider;
        }

        /// <summary>
        /// This function makes a connection to a network resource and can redirect a local device to the network resource
        /// http://msdn.microsoft.com/en-us/library/ms741249.aspx
        /// </summary>
        /// <param name="pstNetRes"></param>
        /// <param name="psPassword"></param>
        /// <param name="psUsername"></param>
        /// <param name="piFlags"></param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);

        /// <summary>
        /// WNetUseConnection
        /// http://msdn.microsoft.com/en-us/library/ms741249.aspx
        /// </summary>
        /// <param name="hwndOwner"></param>
        /// <param name="lpNetResource"></param>
        /// <param name="lpPassword"></param>
        /// <param name="lpUserID"></param>
        /// <param name="dwFlags"></param>
        /// <param name="lpAccessName"></param>
        /// <param name="lpBufferSize"></param>
        /// <param name="lpResult"></param>
        /// <returns></returns>
        [DllImport("Mpr.dll")]
        private static extern int WNetUseConnection(
                                                IntPtr hwndOwner,
                                                structNetResource lpNetResource,
                                                    string lpPassword,
                                                    string lpUserID,
                                                    int dwFlags,
                                                    string lpAccessName,
                                                    string lpBufferSize,
                                                    string lpResult
                                                    );

        

        /// <summary>
        /// This function cancels an existing network connection. You can also call the function to remove remembered network connections that are not currently connected.
        /// http://msdn2.microsoft.com/en-us/library/aa385434.aspx
        /// </summary>
        /// <param name="psName"></param>
        /// <param name="piFlags"></param>
        /// <param name="pfForce"></param>
        /// <returns></returns>
        [DllImport("mpr.dll")]
        private static extern int WNetCancelConnection2A(string psName, int piFlags, int pfForce);

        /// <summary>
        /// [http://www.pinvoke.net/default.aspx/mpr/WNetGetUniversalName.html]
        /// Retrieves the universal naming convention (UNC) name of a network resource.
        /// </summary>
        /// <param name="lpLocalPath">[in] A pointer to a constant null-terminated string that is a drive-based path for a network resource.</param>
        /// <param name="dwInfoLevel">[in] The information level of the data to return. This parameter can be one of the following values.</param>
        /// <param name="lpBuffer">[out] A pointer to a buffer that receives a structure with the UNC name.</param>
        /// <param name="lpBufferSize">[in/out] A pointer to a variable that specifies the size, in bytes, of the lpBuffer buffer.</param>
        /// <returns>If the function succeeds, the return value is NO_ERROR.</returns>
        [DllImport("mpr", CharSet = CharSet.Auto)]
        protected static extern int WNetGetUniversalName(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);
        
        /// <summary>
        /// Exports of FileDiag.dll share state between calls: the Get... functions report on the
        /// most recent diagnose, validate or repair call, so they must be called after it.
        /// </summary>
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
        private static extern int DiagnoseProblem(LOGGER logMethod, String filePath);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void GetErrorStatus(ref int sqlErrorCode, StringBuilder sqlErrorMessage, StringBuilder fileDiagErrorMessage);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void GetErrorStatusString(StringBuilder sqlErrorMessage);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void GetCompanyFileInfo(StringBuilder fileVersion, StringBuilder fileReleaseNumber);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void GetQBFlavour(StringBuilder qbFlavour);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void GetFileGUIDAndDBVersion(StringBuilder fileGUID, StringBuilder dbVersion);
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void SetColumnReorderRequiredStatus(bool status);
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern void Clear6130StateForNextRun();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int ValidateUserIdPassword(StatusUpdater statusUpdateMethod, LOGGER logMethod, String filePath, String userName, String password);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool IsQBNotFound();
		
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RepairDatabaseFile(bool loginRepair, bool force6130fix);

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetColumnOrderFixStatus();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetColumnOrderFixErrorMessage();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetNameInfoDetail();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool IsFixableError();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
        private static extern int IsDupsInNameListFixed();

        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
        private static extern int IsAllActiveNamesFixed();
        
        [DllImport("FileDiag.dll", CharSet = CharSet.Ansi)]
        private static extern int GetNumberOfPublications();


        public delegate void StatusUpdater(String logMsg);
        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays referenced and is not
        /// collected while the library may still call back through it.
        /// </summary>
        public static LOGGER m_delegate = new LOGGER(logMethod);

        public static void logMethod(string logMsg)
        {
            Utilities.Logger.WriteToLog(logMsg);
        }

        public static bool IsQBInstallNotFound()
        {
            return IsQBNotFound();
        }

        public static string GetColumnOrderFixStatusString()
        {
            // The returned pointer is copied into a managed string and never freed here, so its
            // memory stays owned by the native library. A null pointer gives a null string.
            return Marshal.PtrToStringAnsi(GetColumnOrderFixStatus());
        }

        public static string GetColumnOrderFixErrorMessageString()
        {
            return Marshal.PtrToStringAnsi(GetColumnOrderFixErrorMessage());
        }

        public static string GetNameInfoDetailString()
        {
            return Marshal.PtrToStringAnsi(GetNameInfoDetail());
        }

        public int GetPublications()
        {
            return GetNumberOfPublications();
        }

        public bool ShouldShowNameListFixMessage()
        {
            // Only an exact 1 from the native library shows the message; any other value,
            // including other non-zero values, does not.
            int result = IsDupsInNameListFixed();
            //If there were dups and we fixed it, show message
            if (result != 1)
                return false;
            return true;
        }

        public bool ShouldShowAllActiveNamesFixMessage()
        {
            int result = IsAllActiveNamesFixed();
            if (result != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Static, so the flag is shared by every instance and read back through the static getter;
        /// the setter also pushes the same value to the native library.
        /// </summary>
        private static bool iniColumnOrderReqd = false;
        public void SetColumnReorderStat(bool status)
        {
            iniColumnOrderReqd = status;
            SetColumnReorderRequiredStatus(status);
        }

        public static bool GetColumnReorderStat()
        {
            return iniColumnOrderReqd;
        }

        /// <summary>
        /// disconnect the previously connected remote connection.
        /// </summary>
        /// <param name="pfForce"></param>
        private void DisconnectRemoteConnection(Boolean pfForce)
        {
        }


        /// <summary>
        /// Connect to the remote device specified in the remotePath
        /// </summary>
        /// <param name="remotePath">Specifies a UNC path. The WNetAddConnection2 function attempts to make a connection to this device.</param>
        /// <returns>true, if the connection is a success.</returns>
        public static bool ConnectToRemoteMachine(string remotePath)
        {
            // Scope, display type and usage are raw numeric values for the NETRESOURCE fields;
            // only the resource type has a named constant.
            structNetResource stNetRes = new structNetResource();
            stNetRes.iScope = 2;
            stNetRes.iType = RESOURCETYPE_DISK;
            stNetRes.iDisplayType = 3;
            stNetRes.iUsage = 1;
            stNetRes.sRemoteName = remotePath;
        
            int iFlags = CONNECT_CMD_SAVECRED | CONNECT_UPDATE_PROFILE;
        
            // Null password and user name make the call use the current user's credentials; any
            // non-zero return is treated as failure.
            int ret = WNetAddConnection2A(ref stNetRes, null, null, iFlags);

            if (ret > 0)
            {
                // The first attempt is silent; only when it fails is the user allowed to be
                // prompted for credentials, with CONNECT_CMD_SAVECRED keeping what they enter.
                iFlags = iFlags | CONNECT_INTERACTIVE | CONNECT_PROMPT;
                ret = WNetAddConnection2A(ref stNetRes, null, null, iFlags);
                if (ret > 0)
                {
                    Utilities.Logger.WriteToFileInfo("Trying to connect to remote machine error " + ret);
                    return false;
                }
            }
            // Reached both when the first attempt returned zero and when the prompted retry did,
            // so either path is logged as a success.
            Utilities.Logger.WriteToFileInfo("Successfully connected to remote machine ");
            return true;
        }

        /// <summary>
        /// Gets the UNC path from the local path(may be drive, folder, file).
        ///stores the same in the uNCPath argument.
        /// </summary>
        /// <param name="localPath">Drive path/folder path/file path.</param>
        /// <param name="uncPath">returns with the UNC path.</param>
        /// <returns></returns>
        public static int GetUncPathFromLocalPath(string localPath, System.Text.StringBuilder uncPath)
        {
            UNIVERSAL_NAME_INFO info = new UNIVERSAL_NAME_INFO();
            // The first call passes a buffer only the size of the struct; the API reports the real
            // size it needs through size and returns ERROR_MORE_DATA.
            int size = Marshal.SizeOf(info);
            int ret = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, ref info, ref size);
            if (ERROR_MORE_DATA == ret)
            {
                // Second call uses an unmanaged buffer of the reported size, because the string is
                // written after the struct in the same block and a managed struct cannot hold it.
                IntPtr buffer = Marshal.AllocHGlobal(size);
                try
                {
                    ret = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, buffer, ref size);
                    if (NO_ERROR == ret)
                        info = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(buffer, typeof(UNIVERSAL_NAME_INFO));
                }
                finally
                {
                    // Freed in finally so the buffer is released even if marshalling the structure
                    // throws; the string was copied into info before this point.
                    Marshal.FreeHGlobal(buffer);
                }
            }
            // uncPath is only appended to, never cleared, so the caller should pass an empty
            // builder. On any error it is left unchanged and the error code is returned.
            if (NO_ERROR == ret)
                uncPath.Append(info.lpUniversalName);
            return ret;
        }
		public string GetFileDiagnosticStatus(string companyFile, ref string problemText, ref string solutionText)
        {
            string statusToDisplay = "";
            int sqlErrorCode = 0;
            // The native side writes into these builders without being told their size, so the
            // capacity must be at least as large as anything it writes.
            StringBuilder sqlErrorText = new StringBuilder(2000);
            StringBuilder fileDiagErrorText = new StringBuilder(2000);

            // Reports on the last diagnosis run by the native library; companyFile is only used by
            // callers for context and is not passed down.
            GetErrorStatus(ref sqlErrorCode, sqlErrorText, fileDiagErrorText);
            problemText = sqlErrorText.ToString();
            solutionText = fileDiagErrorText.ToString();
            Utilities.Logger.WriteToFileInfo("problem in the file =" + problemText);
            Utilities.Logger.WriteToFileInfo("solution to fix is = " + solutionText);
            // Always returns an empty string; the results reach the caller through problemText and
            // solutionText.
            return statusToDisplay;
        }

        public void GetCompanyFileInformation(ref string fileVersion, ref string fileReleaseNumber)
        {
            StringBuilder fileVersionB = new StringBuilder(256);
            StringBuilder fileReleaseNumberB = new StringBuilder(256);
            GetCompanyFileInfo(fileVersionB, fileReleaseNumberB);
            string prefix = "QuickBooks ";
            fileVersion = fileVersionB.ToString();
            // The native call writes a two-digit version code; subtracting 10 and adding 2000
            // turns it into a year, e.g. 18 becomes 8, then 2008, shown as "QuickBooks 2008".
            // Int32.Parse throws if the buffer is empty or not numeric.
            int fileYear = Int32.Parse(fileVersion);
            fileYear -= 10;
            fileYear = fileYear + 2000;
            fileVersion = prefix + fileYear.ToString(); //2008
            // The release number is prefixed with "R", e.g. native "1" becomes "R1".
            fileReleaseNumber = "R";   //try to make it R1,R2...
            fileReleaseNumber = fileReleaseNumber + fileReleaseNumberB.ToString();
        }

        public void GetCFQBFlavour(ref string qbFlavour)
        {
            StringBuilder QBFlavourB = new StringBuilder(256);
            GetQBFlavour(QBFlavourB);
            qbFlavour = QBFlavourB.ToString();
        }

        public void GetCFGUIDAndDBVersion(ref string fileGUID, ref string dbVersion)
        {
            StringBuilder fileGUIDB = new StringBuilder(256);
            StringBuilder dbVersionB = new StringBuilder(256);
            GetFileGUIDAndDBVersion(fileGUIDB, dbVersionB);
            fileGUID = fileGUIDB.ToString();
            dbVersion = dbVersionB.ToString();
        }

        public String DiagnoseFileProblem(String companyFile)
        {
            //make a function call to the diagnose method.
            Utilities.Logger.WriteToFileInfo("Starting the diagnose for file : " + companyFile);
            // m_delegate is passed so native log messages are routed into the application log.
            int diagnoseReturn = DiagnoseProblem(m_delegate, companyFile);
            Utilities.Logger.WriteToFileInfo("Diagnose Completed for file : " + companyFile);
            // A non-zero native return means success here; zero maps to FAILURE.
            if (diagnoseReturn != 0)
            {
                return SUCCESS;
            }
            return FAILURE;
        }

        public int ValidateUserIdPwd(StatusUpdater statusUpdateDelegate, String companyFile, String userName, String password)
        {
            Utilities.Logger.WriteToLog("Starting the diagnose for file : " + companyFile);
            // The native return code is passed through unchanged for the caller to interpret.
            return ValidateUserIdPassword(statusUpdateDelegate, m_delegate, companyFile, userName, password);
        }

        public Boolean IsFileFixable()
        {
            return IsFixableError();
        }
        public int RepairLogin()
        {
            Boolean force6130fix = false;
            // The first argument selects a login-only repair; the forced fix is never requested
            // here.
            return RepairDatabaseFile(true,force6130fix);
        }

        public String RepairCompanyFile(Boolean force6130fix)
        {
            // Same native repair with the login-only flag off; a non-zero return maps to SUCCESS.
            int repairReturn = RepairDatabaseFile(false,force6130fix);
            if (repairReturn != 0)
            {
                return SUCCESS;
            }
            return FAILURE;
        }

        public String GetResultForTracking()
        {
            // Smaller buffer than in GetFileDiagnosticStatus; the native string must fit in 1000
            // characters.
            StringBuilder sqlErrorText = new StringBuilder(1000);
            GetErrorStatusString(sqlErrorText);
            return sqlErrorText.ToString();
        }
    }
}
