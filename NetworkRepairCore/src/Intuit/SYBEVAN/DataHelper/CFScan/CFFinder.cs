using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections;
using System.Management;
using NetworkRepairCore;
using Utilities;
using Microsoft.Win32;
using System.Runtime.InteropServices;



namespace Intuit.SYBEVAN.DataHelper.CFScan
{
    public delegate void ScannerFolderChangeHandler(object sender,string Folder);
    /// <summary>
    /// Scans a folder tree for company files and, for each one found, creates or rewrites the ".nd"
    /// descriptor beside it and grants every installed data service user read/write access to the
    /// file and its folder.
    /// </summary>
    public class CFFinder
    {
	private const int k_FileListInitCapacity = 100;
	public const string kNDFileExt = ".ND";
	private const string kFilePathTag = "FilePath";
	private const string QB_DBMGR_REGISTRY_LOCATION = @"SOFTWARE\Intuit\DBMgr\";
	private const string  QB_DATASERVICE_USER = "QBDataServiceUser{0}";
	private const string  QB_DATASERVICE_USER_DENALI = "QBDataServiceUser";
	private static int DENALI_DBMGR_VERSION = 16;
	public static string[] qbFileTypes = { "qbw", "qba" };

	[DllImport ("PermissionMgr.dll", CharSet=CharSet.Ansi, SetLastError=true)]
	public static extern bool ValidateUserRPermission (string filePath, ref string ownerName, int nameBufLen, bool checkGuestUser, ref bool errorOccurred);

	[DllImport ("PermissionMgr.dll", CharSet=CharSet.Ansi, SetLastError=true)]
	static extern bool SetServiceUserRWPermission (string filePath,
					    string serviceUsername,
					    ref string ownerName,
					    int bufLen,
					    ref bool errorOccurred);

	/// <summary>
	/// Filled once, on first use, from the registry and then reused for every file. A DBMgr version
	/// installed after that is not picked up until the process restarts.
	/// </summary>
	private static ArrayList s_QBDataServiceUserList = null;
	public event  ScannerFolderChangeHandler ScannerFolderChange;

	public string GetScannerPath()
	{
	    return _baseDirectory;
	}

#region Constructor
	/// <summary>
	/// This constructor creates no scan thread, so StartScanning, StopScanning and ScanAlive throw
	/// NullReferenceException on an instance built this way.
	/// </summary>
	public CFFinder ()
	{
	    _qbFileList = new System.Collections.ArrayList (k_FileListInitCapacity);
	    _ndFileList = new System.Collections.ArrayList (k_FileListInitCapacity);
	    _ContinueScanning = true;
	}
	public  bool WeAreScanning()
	{
	    return (_ContinueScanning);
	}
	/// <summary>
	/// The scanner thread is created here but not started. _ContinueScanning stays false until
	/// StartScanning sets it.
	/// </summary>
	public CFFinder (String baseDirectory, String[] fileTypes, bool recurseSubFolders)
	{
	    _qbFileList = new System.Collections.ArrayList (k_FileListInitCapacity);
	    _ndFileList = new System.Collections.ArrayList (k_FileListInitCapacity);
	    _ContinueScanning = false;
	    _baseDirectory = baseDirectory;
	    _fileTypes = fileTypes;
	    _recurseSubFolders = recurseSubFolders;
	    _scanThread = new Thread (new ThreadStart (FindThreadProc));
	    _scanThread.Name = "Scanner Thread";
	    _isDone  = false;
	}
	private void FindThreadProc()
	{
	    this.FindFiles (_baseDirectory, _fileTypes, _recurseSubFolders);
	}
	public string GetBaseDirectory()
	{
	    return (this._baseDirectory);
	}
        public void SetDone ()
        {
            _isDone = true;
            return;
        }

        public bool GetDone ()
        {
            return _isDone;
        }
		
        public	 void SetStartTime(DateTime start)
        {
            _start = start;
        }

	public  DateTime GetStartTime()
	{
	    return _start;
	}
	#endregion //Constructor
	#region Scanning Public method
	/// <summary>
	/// GeneralFailure is 0, so a default or unset value reads as failure.
	/// </summary>
	public enum cfReturnCodes
	{
	    /// <summary>Indicates a general error</summary>
	    GeneralFailure = 0,
	    /// <summary>Indicates the operation succeeded.</summary>
	    Success,
	    /// <summary>Indicates that the directory was not readable or did not exist</summary>
	    InvalidDirectory,
	    /// <summary>Indicates that the files were not accessible due to not being accessible by the current user</summary>
	    NotAuthorized,
	    /// <summary>Indicates that the file access resulted in an miscellaneous IO exception</summary>
	    IOError,
	    /// <summary>Indicates that the .nd file already exists</summary>
	    NdAlreadyExists,
	    /// <summary>Indicates that the .nd file has some problem in the file path</summary>
	    NdFileHasProblem,
	    /// <summary>Indicates that the .nd file does not exist</summary>
	    NdFileDoesNotExists
	};
	///<summary>
	///Starts a scan of the directory and it subdirectories for files with the given extenstions
	/// </summary>
	/// <param name="baseDirectory">The base directory to start the scan at </param>
	/// <param name="fileTypes">The type of files to scan the directory for </param>
	/// <param name="recurseSubFolders">indicates if the subdirectores should be scanned </param>
	///<remarks>
	/// Exceptions that may occur in this method are UnauthorizedAccessException, 
	/// ArgumentException, FileNotFoundException, PathTooLongException,
	/// SecurityException,  InvalidOFFileSystemException, DriveNotFoundException
	/// and  IOException (note that this list is not complete). Handle these
	/// exceptions if you are planning on using this method primarily for the
	/// purposes of recreating the file.
	/// </remarks>
	public cfReturnCodes FindFiles (String baseDirectory, String[] fileTypes, bool recurseSubFolders)
	{

	    // FindFiles returns Success for a scanned folder, InvalidDirectory for a missing one, and
	    // GeneralFailure for a hidden one. The value does not tell whether files were found.
	    cfReturnCodes rc;

	    rc = cfReturnCodes.GeneralFailure;
	    Boolean     foundAFile;
	    DirectoryInfo di;
	    
	    foundAFile = false;
	    di = new DirectoryInfo(baseDirectory);
	    
	    // Do not process Hidden directories (drive roots are always processed)
	    if ((Path.GetPathRoot(baseDirectory) == baseDirectory ) ||
	       (Directory.Exists(baseDirectory) && ((di.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)))
	    {
		rc = cfReturnCodes.Success;
		this.OnFolderChange( baseDirectory );
		foreach(string ext in fileTypes)
		{
		    string  searchString;
		    string  []fileList;
		    
		    searchString = "*." + ext;
		    fileList = null;
		    try
		    {
			// An exception listing the folder ends the loop for this extension only, and the scan
			// goes on with the next extension.
			fileList =  Directory.GetFiles(baseDirectory, searchString);
			foreach (String fileName in fileList)
			{
			    // Only a newly created descriptor is recorded in _ndFileList, while _qbFileList
			    // receives every match. A descriptor that cannot be read or written is logged,
			    // and the file still gets its permissions.
			    try
			    {
				if (cfReturnCodes.Success == this.CreateNdFile (fileName))
				{
				    this._ndFileList.Add(fileName+ ".nd");
				}
			    }
			    catch (Exception ex)
			    {
				Logger.WriteToLog("Exception handled: " + ex.Message);
			    }
			    this._qbFileList.Add (fileName);
			    CFFinder.SetCompanyFilePermission (fileName);
			    foundAFile = true;
			}
		    }
		    catch(Exception ex)
		    {
			Logger.WriteToLog("Exception handled: " + ex.Message);
		    }
		    if (false == this._ContinueScanning)
		    {
			break;
		    }
		}
		// The folder itself is granted permission only when it holds at least one company file. A
		// drive root is left alone.
		if ((true == foundAFile) && (true == this._ContinueScanning))
		{
		    String rootPath;
		    
		    
		    rootPath = Directory.GetDirectoryRoot(baseDirectory);
		    if (rootPath != baseDirectory)
		    {
                try
                {
                    CFFinder.SetCompanyFilePermission(baseDirectory);
                }
                catch (Exception exSetPermission)
                {
                    Logger.WriteToLog("Exception handled: " + exSetPermission.Message);
                }
		    }
		}
		// The recursion checks _ContinueScanning only before listing the subfolders. After
		// StopScanning, each remaining subfolder still fires OnFolderChange and then returns
		// quickly.
		if (true == recurseSubFolders && (true == this._ContinueScanning) )
		{
		    string[] dirList;
		    
		    try
		    {
			dirList = Directory.GetDirectories(baseDirectory);
			foreach(string subDir in dirList)
			{
			    this.FindFiles (subDir, fileTypes, recurseSubFolders);
			}
		    }
		    catch(Exception ex)
		    {
			Logger.WriteToLog("Exception handled: " + ex.Message);
		    }
		}
	    }
	    else if (!di.Exists || (di.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
	    {
		rc = cfReturnCodes.InvalidDirectory;
	    }
	    
	    return rc;
	}

	/// <summary>
	/// This function starts the scanning process. 
	/// </summary>
	public Boolean StartScanning()
	{
	    // A Thread cannot be started twice, so a scan after a finished one runs on a new thread.
	    if (!_scanThread.IsAlive )
	    {
		if (_scanThread.ThreadState != ThreadState.Unstarted)
		{
		    _scanThread = new Thread (new ThreadStart (FindThreadProc));
		    _scanThread.Name = "Scanner Thread";
		}
		_ContinueScanning = true;
		_scanThread.Priority = System.Threading.ThreadPriority.Highest;
		_scanThread.Start();
	    }

	    return (_scanThread.IsAlive);
	}
	/// <summary>
	/// This function tells the scanner thread to stop scanning
	/// </summary>
	public Boolean StopScanning()
	{
	    this._ContinueScanning = false;
	    // Blocks the calling thread, polling every 500 ms, until the scanner has seen the flag and
	    // returned. If called from the UI thread while the scanner is still raising
	    // ScannerFolderChange, the UI stops responding until then.
	    while (_scanThread.IsAlive == true)
	    {
		Thread.Sleep (500);
	    }
	    return (true);
	}
	public Boolean ScanAlive()
	{
	    return (_scanThread.IsAlive);
	}
	public cfReturnCodes CreateNdFile(String theCompanyFileName)
	{
	    cfReturnCodes   ret;
	    String          NdFileName;
	    
	    ret = cfReturnCodes.GeneralFailure;
	    // The lower-case ".nd" is joined with the company file name here. Windows treats it the
	    // same as kNDFileExt.
	    NdFileName = theCompanyFileName + ".nd";
	    // A new file yields the result of CreateNewNDFile (Success once written) and an existing
	    // one NdAlreadyExists.
	    if (false == File.Exists (NdFileName))
	    {
		ret = CreateNewNDFile (NdFileName, theCompanyFileName);
	    }
	    else
	    {
		this.ReWriteNdFile (theCompanyFileName);
		ret = cfReturnCodes.NdAlreadyExists;
	    }
	    return (ret);
	}
	/// <summary>
	/// Like the overload above, this one returns the real outcome of CreateNewNDFile. With
	/// notification set, it returns NdFileHasProblem when the stored FilePath names a different
	/// file.
	/// </summary>
	public cfReturnCodes CreateNdFile(String theCompanyFileName, Boolean needNotification)
	{
	    cfReturnCodes    ret;
	    String           NdFileName;
	    
	    ret = cfReturnCodes.GeneralFailure;
	    NdFileName = theCompanyFileName + kNDFileExt;
	    if (false == File.Exists (NdFileName))
	    {
		ret = CreateNewNDFile (NdFileName, theCompanyFileName);            
	    }
	    else
	    {
		if (needNotification == true)
		{
		    ret = ReWriteNDFileWithNotification (theCompanyFileName, true);
		}
		else
		{
		    this.ReWriteNdFile (theCompanyFileName);
		    ret = cfReturnCodes.NdAlreadyExists;
		}
	    }
	    return (ret);
	}
	#region Return an .ND file info
	/// <summary>
	/// Compares the FilePath entry with the company file after expanding both to long names and
	/// upper-casing them. For example, "C:\PROGRA~1\a.qbw" and "c:\Program Files\A.QBW" count as
	/// the same file. When shouldFixProblem is set, the entry is rewritten with the expanded name.
	/// </summary>
	public  cfReturnCodes ReWriteNDFileWithNotification(String theCompanyFileName, Boolean shouldFixProblem)
	{
	    cfReturnCodes   ret;
	    String          theNdFileName;
	    ArrayList       stringArray;
	    
	    ret = cfReturnCodes.Success;
	    theNdFileName = theCompanyFileName;
	    theNdFileName += CFFinder.kNDFileExt;
	    stringArray = new System.Collections.ArrayList();
	    // The whole file is read and closed first, because the write stream below opens the same
	    // path.
	    if (File.Exists(theNdFileName) == true)
	    {
		using (StreamReader sr = File.OpenText(theNdFileName))
		{
		    String aLine = "";
		    while ((aLine = sr.ReadLine()) != null)
		    {
			stringArray.Add(aLine);
		    }
		    sr.Close();
		}
	    }
	    else
	    {
		ret = cfReturnCodes.NdFileDoesNotExists;
	    }
	    if (stringArray.Count != 0)
	    {
		// FileMode.Truncate empties the file first, so no old bytes stay after the last written
		// line when the new content is shorter than the old.
		using (FileStream ndFileStream = new FileStream (theNdFileName, FileMode.Truncate, FileAccess.Write, FileShare.Read, 8, false))
		{
		    Byte [] info = null;
		    UTF8Encoding encoder;
		    int file_position;
		    // With this encoder, GetBytes adds no byte order mark, so every line is written as
		    // plain UTF-8.
		    encoder = new System.Text.UTF8Encoding (true);
		    String testStr = "This is to test the OpenWrite method.";
		    info  = encoder.GetBytes(testStr);
		    file_position = 0;
		    foreach (String line in stringArray)
		    {
			/// Split the line into tag=value pairs
			String[] tagValuePair;
				
				char[] charSeparator = new char[] {'='};
			// The line is split at its first '=' only, so a value containing '=' is kept whole.
			tagValuePair = line.Split(charSeparator, 2);
			if (tagValuePair.Length > 1)
			{
			    /// See if the tag that we found was the "FilePath=" tag
			    if ( kFilePathTag == tagValuePair[0] )
			    {
				System.Text.StringBuilder longPathNameCF;
				System.Text.StringBuilder longPathNameND;
				int charcters;
				
				charcters = 0;				   
				longPathNameCF = new System.Text.StringBuilder (1024);
				longPathNameND = new System.Text.StringBuilder (1024);
				// GetLongPathName returns 0 on failure, or a number larger than 1024 when the
				// buffer is too small. Only 0 falls back to the raw path.
				charcters = CFFinder.GetLongPathName(theCompanyFileName, longPathNameCF, longPathNameCF.Capacity);
				if (charcters == 0)
				{
				    longPathNameCF.Append(theCompanyFileName);
				}
				charcters = CFFinder.GetLongPathName(tagValuePair[1], longPathNameND, longPathNameND.Capacity);
				if (charcters == 0)
				{
				    longPathNameND.Append(tagValuePair[1]);
				}
				string cfLongName = longPathNameCF.ToString();
				string ndLongName = longPathNameND.ToString();
				if ((cfLongName.ToUpper().Equals(ndLongName.ToUpper())) == false)
				{
				    ret = cfReturnCodes.NdFileHasProblem;
				}
				if (shouldFixProblem)
				{
				    info = encoder.GetBytes(kFilePathTag + "=" + cfLongName + "\r\n");
				}
				else
				{
				    info = encoder.GetBytes(kFilePathTag + "=" + tagValuePair[1] + "\r\n");
				}
			    }
			    else
			    {
				info = encoder.GetBytes(line + "\r\n");
			    }
			}
			else
			{
			    info = encoder.GetBytes(line + "\r\n");
			}
			ndFileStream.Write(info, 0, info.Length);
			file_position = file_position + info.Length;
		    }
		}
	    }
	    return (ret);
	}
	#endregion
	#endregion //Public Methods

	#region "Company File Permission"
	public static void SetCompanyFilePermission (string localPath)
	{
	    // The check and the fill are not locked, so two threads arriving first may each run the
	    // registry query.
	    if (CFFinder.s_QBDataServiceUserList == null)
	    {
		CFFinder.s_QBDataServiceUserList = GetQBDataServiceUserListInstalled();
	    }
	    foreach (string serviceUser in  CFFinder.s_QBDataServiceUserList)
	    {
		SetPermissionsForSpecificQBDataServiceUser (localPath, serviceUser);
	    }
	}
	public static void SetPermissionsForSpecificQBDataServiceUser(string localPath, string serviceUser)
	{
	    bool boolSuccess = false;
	    string ownerName = null;
	    // Both the owner name buffer and its length are passed as empty or zero, so no owner name
	    // is returned.
	    int owner_name_buffer_length = 0;
	    try
	    {
		// The same local variable is passed as the error flag and then overwritten by the return
		// value. After the call it holds only the return value.
		boolSuccess = SetServiceUserRWPermission (localPath, serviceUser, ref ownerName, owner_name_buffer_length, ref boolSuccess);
		if ((!boolSuccess))
		{
		    Logger.WriteToFileInfo (string.Format("Unable to set permissions for service user: {0} on {1}", serviceUser, localPath));
		}
	    }
	    catch (Exception ex)
	    {
		Logger.WriteToFileInfo (string.Format ("Unable to set permissions for service user: {0} {1}", serviceUser, ex));
	    }
	}

    public static void SetPermissionsForSpecificQBDataServiceUser(string localPath, string serviceUser, out bool errorOccurred)
    {
        errorOccurred = false;
        string ownerName = null;
        int owner_name_buffer_length = 0;
        try
        {
            // errorOccurred is set when the native call does not report success.
            errorOccurred = !SetServiceUserRWPermission(localPath, serviceUser, ref ownerName, owner_name_buffer_length, ref errorOccurred);
            if (errorOccurred)
            {
                Logger.WriteToFileInfo(string.Format("Unable to set permissions for service user: {0} on {1}", serviceUser, localPath));
            }
        }
        catch (Exception ex)
        {
            errorOccurred = true;
            Logger.WriteToFileInfo(string.Format("Unable to set permissions for service user: {0} {1} ", serviceUser, ex));
        }

    }


	private static ArrayList GetQBDataServiceUserListInstalled()
	{
	    ArrayList qbdataserviceUserList = new ArrayList();
	    try
	    {
                RegistryKey rk = Registry.LocalMachine;
		RegistryKey subKey = rk.OpenSubKey(QB_DBMGR_REGISTRY_LOCATION);
		if (subKey != null)
		{
		    // Each subkey name must parse as an integer. A non-numeric name throws, ends the loop
		    // and keeps only the users gathered so far.
		    String[] subKeys = subKey.GetSubKeyNames(); // For all DBMgr versions - currently installed
		    string user;
		    foreach (String DbMgr in subKeys)
		    {
			user = "";
			// For example, subkey "18" gives "QBDataServiceUser18", while version 16 maps to the
			// plain "QBDataServiceUser".
			if (Convert.ToInt32(DbMgr.ToString()) != DENALI_DBMGR_VERSION)
			{
			    user = string.Format (CFFinder.QB_DATASERVICE_USER, DbMgr.ToString());
			}
			else
			{
			    user = CFFinder.QB_DATASERVICE_USER_DENALI;
			}
			qbdataserviceUserList.Add (user);
		    }
		}
	    }
	    catch (Exception ex)
	    {
		Logger.WriteToLog ("Unable to retrieve QBDataServiceUser list: " + ex);
	    }
	    return (qbdataserviceUserList);
	}
	#endregion

	#region Utilities
	private void OnFolderChange ( string folderName)
	{
	    if (ScannerFolderChange != null)
	    {
		ScannerFolderChange (this, folderName);
	    }
	}
	private cfReturnCodes CreateNewNDFile (String ndFileName, String theCompanyFileName)
	{
	    cfReturnCodes ret;
	    
	    ret = cfReturnCodes.Success;
	    try
	    {
		// The content is built before File.Create, which truncates any existing file, so a failed
		// host lookup creates no ".nd" file and returns GeneralFailure.
		String HostName;
		IPHostEntry HostInfo;
		IPAddress[] HostIPs;
		
		HostName = Dns.GetHostName ();
		HostInfo = Dns.GetHostEntry (HostName);
		HostIPs = HostInfo.AddressList;
		String infoData = "// This is QuickBooks configuration File. It exists while users are connected\r\n"; 
		infoData += "// to a company file. Do not delete this file yourself. QuickBooks may not\r\n";
		infoData += "// operate correctly if you manually delete this file. \r\n";
		infoData += "[NetConnect]\r\n";
		// Uses the first address DNS returns, which may be IPv6 or a different adapter's
		// address. An empty list throws IndexOutOfRangeException, caught below as
		// GeneralFailure.
		infoData += "ServerIp=" + HostIPs[0] + "\r\n";
		infoData += "EngineName=QB_" + HostName + "_18\r\n";
		infoData += "ServerPort=10180\r\n";
		infoData += "FilePath=" + theCompanyFileName + "\r\n";
		infoData += "ServerMode=1\r\n";
		using (FileStream ndFileStream = File.Create(ndFileName))
		{
		    UTF8Encoding encoder = new System.Text.UTF8Encoding (true);
		    byte[] info = encoder.GetBytes(infoData);
		    ndFileStream.Write(info,0,info.Length);
		    ndFileStream.Close();
		    ret = cfReturnCodes.Success;
		}
	    }
	    catch (System.UnauthorizedAccessException exc)
	    {
		Logger.WriteToLog ("Error: " + exc.Message);		
		ret = cfReturnCodes.NotAuthorized;
	    }
	    catch (System.IO.DirectoryNotFoundException exc)
	    {
		Logger.WriteToLog ("Error: " + exc.Message);				
		ret = cfReturnCodes.InvalidDirectory;
	    }
	    catch (System.IO.IOException exc)
	    {
		Logger.WriteToLog ("Error: " + exc.Message);				
		ret = cfReturnCodes.IOError;
	    }
	    catch
	    {
		ret = cfReturnCodes.GeneralFailure;
	    }
	    return (ret);
	}
	/// <summary>
	/// Replaces only the FilePath value with fileName as given, without long-path expansion. Every
	/// other line is copied back unchanged, in the same order.
	/// </summary>
	private  void ReWriteNdFile(String fileName)
	{
	    String       theNdFileName;
	    ArrayList    stringArray;
	    
	    theNdFileName = fileName;
	    theNdFileName += CFFinder.kNDFileExt;
	    stringArray = new System.Collections.ArrayList();
	    // Unlike ReWriteNDFileWithNotification, this does not check that the file exists. A
	    // missing ".nd" file throws FileNotFoundException to the caller.
	    using (StreamReader sr = File.OpenText(theNdFileName))
	    {
		String aLine = "";
		while ((aLine = sr.ReadLine()) != null)
		{
		    stringArray.Add(aLine);
		}
		sr.Close();
	    }
	    if (stringArray.Count != 0)
	    {	
		using (FileStream ndFileStream = new FileStream (theNdFileName, FileMode.Truncate, FileAccess.Write, FileShare.Read, 8, false))
		{
		    Byte [] info = null;
		    UTF8Encoding encoder;

		    encoder = new System.Text.UTF8Encoding (true);
		    String testStr = "This is to test the OpenWrite method.";
		    info  = encoder.GetBytes(testStr);
		    int file_position = 0;
		    foreach (String line in stringArray)
		    {
			/// Split the line into tag=value pairs
			String[] tagValuePair;
			
			char[] charSeparator = new char[] {'='};
			tagValuePair = line.Split(charSeparator);
			if (tagValuePair.Length > 1)
			{
			    /// See if the tag that we found was the "FilePath=" tag
			    if ( CFFinder.kFilePathTag == tagValuePair[0] )
			    {
				/// we found the FilePath token. So replace it with the company file name.
				info = encoder.GetBytes(CFFinder.kFilePathTag + "=" + fileName + "\r\n");
			    }
			    else
			    {
				info = encoder.GetBytes(line + "\r\n");
			    }
			}
			else
			{
			    info = encoder.GetBytes(line + "\r\n");
			}
			ndFileStream.Write(info, 0, info.Length);
			file_position = file_position + info.Length;
		    }
		}
	    }
	}

	[System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)] 
		    public static extern int GetLongPathName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]string path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]System.Text.StringBuilder longPath, int longPathLength);
	
	private String _baseDirectory;
	private String[] _fileTypes;
	private Boolean _recurseSubFolders;
	private Thread _scanThread;
	private bool _isDone;
	private DateTime _start;
	public ArrayList _qbFileList;
	public ArrayList _ndFileList;
	private Boolean _ContinueScanning;
	public ArrayList GetQBAlteredFiles()
	{
	    return (this._qbFileList);
	}
	#endregion //Utilities
    }
}
