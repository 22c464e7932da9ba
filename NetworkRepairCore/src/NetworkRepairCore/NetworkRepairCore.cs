/*
 * Declares enum value sets: error kinds for file and network-path work, firewall and
 * connection-sharing states, and connectivity results that include not-admin and not-installed
 * cases.
 */
using NetworkRepairCore;
using Intuit.SYBEVAN.DataHelper.CFScan;
using Utilities;
using System.ServiceProcess;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Management;

namespace NetworkRepairCore
{
    public enum NWCoreErrors
    {
	/// <summary>
	/// None is 0, so a default NWCoreErrors value means no error.
	/// </summary>
	None,
	UnauthorizedFileAccess,
	FileException,
	ExceptionGettingHostEntry,
	InvalidNWPath
    }
    public enum FirewallStatus
    {
	Unknown,
	ICSEnabled,
	DisabledExceptionDefined,
	ExceptionsDefined,
	ExceptionsNotDefined,
	DisabledExceptionNotDefined
    };

    public enum ConnectivityStatus
    {
	Green,
	Red,
	Yellow,
	NotAdminUser,
	QBNotInstalled
    };
}
