using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Utilities
{
    public static class Util
    {
        // QBDBDiagnostics.ini keeps the last company file checked as "LastCF=<path>" under [State].
        private const string STATE_SECTION = "[State]";
        private const string LAST_CF_KEY = "LastCF=";

        // Backups are kept in this folder beside the company file.
        private const string BACKUP_FOLDER = "QBDBDiagnosticsBackup";

        // The accounting program's own list of company files. Each value holds
        // "path|major version|release|edition", for example "C:\Co\Sample.QBW|22|5|Pro".
        private const string QB_FINDER_KEY = @"Software\Intuit\QuickBooksCommon\QBFinder";

        // Process name of the accounting program (qbw32.exe).
        private const string QB_PROCESS_NAME = "qbw32";

        // GetTokenInformation class and the value for an administrator's filtered token under UAC.
        private const int TokenElevationType = 18;
        private const int TokenElevationTypeLimited = 3;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr token, int infoClass, out int info, int length, out int returnLength);

        public static bool IsValidEmailAddress(string email)
        {
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>True for a computer name or an IPv4/IPv6 address.</summary>
        public static bool IsValidHostName(string hostName)
        {
            return Uri.CheckHostName(hostName.Trim()) != UriHostNameType.Unknown;
        }

        /// <summary>
        /// Whether the current user is an administrator. On Vista or higher an administrator whose
        /// token is filtered by UAC is not in the role until elevated: that gives ADMIN_USERUACON.
        /// </summary>
        public static PREVILIAGE_TYPE CheckForAdminPrivileges(bool isVistaOrHigher)
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                bool isAdmin = new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                if (!isVistaOrHigher)
                {
                    return isAdmin ? PREVILIAGE_TYPE.ADMIN_USER_XP : PREVILIAGE_TYPE.NON_ADMIN_USER_XP;
                }
                if (isAdmin)
                {
                    return PREVILIAGE_TYPE.ADMIN_USER_VISTAORHIGHER;
                }
                int elevationType, size;
                if (!GetTokenInformation(identity.Token, TokenElevationType, out elevationType, sizeof(int), out size))
                {
                    return PREVILIAGE_TYPE.CANT_FIND;
                }
                return elevationType == TokenElevationTypeLimited ? PREVILIAGE_TYPE.ADMIN_USERUACON : PREVILIAGE_TYPE.NON_ADMIN_USER_VISTAORHIGHER;
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception in CheckForAdminPrivileges " + e.ToString());
                return PREVILIAGE_TYPE.CANT_FIND;
            }
        }

        /// <summary>The last company file recorded by SaveState, or an empty string.</summary>
        public static string GetLastCF(string iniFile)
        {
            try
            {
                foreach (string line in File.ReadAllLines(iniFile))
                {
                    if (line.StartsWith(LAST_CF_KEY))
                    {
                        return line.Substring(LAST_CF_KEY.Length);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception in GetLastCF " + e.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Records cf as the last company file. The ini is rebuilt in tempFile, with the LastCF line
        /// replaced and every other line kept, then copied over. Nothing changes when no file was
        /// checked or it is the one already recorded (lastCF).
        /// </summary>
        public static void SaveState(string lastCF, string cf, string iniFile, string tempFile)
        {
            try
            {
                if (string.IsNullOrEmpty(cf) || cf == lastCF)
                {
                    return;
                }
                bool found = false;
                using (StreamWriter sw = new StreamWriter(tempFile))
                {
                    foreach (string line in File.Exists(iniFile) ? File.ReadAllLines(iniFile) : new string[0])
                    {
                        found |= line.StartsWith(LAST_CF_KEY);
                        sw.WriteLine(line.StartsWith(LAST_CF_KEY) ? LAST_CF_KEY + cf : line);
                    }
                    if (!found)
                    {
                        sw.WriteLine(STATE_SECTION);
                        sw.WriteLine(LAST_CF_KEY + cf);
                    }
                }
                File.Copy(tempFile, iniFile, true);
                File.Delete(tempFile);
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception in SaveState " + e.ToString());
            }
        }

        /// <summary>
        /// Copies the company file into the backup folder beside it, the time of the copy added to
        /// its name so that earlier backups are kept. False when the copy failed.
        /// </summary>
        public static bool CreateCompanyFileBackup(string companyFile)
        {
            try
            {
                string folder = Directory.CreateDirectory(GetBackupFolder(companyFile)).FullName;
                string backup = Path.Combine(folder, Path.GetFileNameWithoutExtension(companyFile)
                    + DateTime.Now.ToString("_yyyyMMdd_HHmmss") + Path.GetExtension(companyFile));
                File.Copy(companyFile, backup, true);
                Logger.WriteToLog("Company file backed up to " + backup);
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Exception in CreateCompanyFileBackup " + e.ToString());
                return false;
            }
        }

        public static void ViewBackupFolder(string companyFile)
        {
            Open(GetBackupFolder(companyFile));
        }

        public static void ViewFile(string file)
        {
            Open(file);
        }

        public static void OpenURL(string url)
        {
            Open(url);
        }

        /// <summary>True while another stream or process holds the file open.</summary>
        public static bool FileIsInUse(string file)
        {
            try
            {
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException e)
            {
                // ERROR_SHARING_VIOLATION or ERROR_LOCK_VIOLATION
                int code = e.HResult & 0xFFFF;
                return code == 32 || code == 33;
            }
        }

        public static bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Reads the edition and major version of a company file from the accounting program's
        /// record of it. False when the program holds no record of the file.
        /// </summary>
        public static bool GetDataFileVersionInfo(string file, ref QBFileVersionInfo versionInfo)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(QB_FINDER_KEY, false);
            if (key == null)
            {
                return false;
            }
            foreach (string name in key.GetValueNames())
            {
                string[] fields = ((key.GetValue(name) as string) ?? "").Split('|');
                if (fields.Length > 3 && string.Compare(fields[0], file, true) == 0)
                {
                    versionInfo.majorVer = int.Parse(fields[1]);
                    versionInfo.releaseNumber = int.Parse(fields[2]);
                    versionInfo.stratum = fields[3];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for an installed product of the file's major version (and, with matchStratum,
        /// of its edition too) and gives back its program.
        /// </summary>
        public static bool IsMatchingInstallationFound(string file, bool matchStratum, ref string exePath)
        {
            QBFileVersionInfo versionInfo = new QBFileVersionInfo();
            if (!GetDataFileVersionInfo(file, ref versionInfo))
            {
                return false;
            }
            QBProducts products = new QBProducts();
            for (int i = 0; i < products.NumberOfQBVersions; i++)
            {
                string version = products.InstalledQBProducts[i].Version;
                int iPos = version.IndexOf('.');
                if (iPos != -1)
                {
                    version = version.Substring(0, iPos);
                }
                if (version == versionInfo.majorVer.ToString() &&
                    (!matchStratum || string.Compare(products.InstalledQBProducts[i].SKU, versionInfo.stratum, true) == 0))
                {
                    exePath = products.InstalledQBProducts[i].Path;
                    return true;
                }
            }
            return false;
        }

        public static bool IsQBRunning()
        {
            return Process.GetProcessesByName(QB_PROCESS_NAME).Length > 0;
        }

        public static void StartProcess(string exe, string args)
        {
            Process.Start(exe, args);
        }

        /// <summary>True when the host answers an ICMP echo; a name that cannot be resolved or
        /// any other failure counts as no answer.</summary>
        public static bool PingHost(string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(host).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string GetBackupFolder(string companyFile)
        {
            return Path.Combine(Path.GetDirectoryName(companyFile), BACKUP_FOLDER);
        }

        /// <summary>
        /// Hands a file, folder or address to the desktop's opener: the shell on Windows, xdg-open
        /// elsewhere (given the full path of a file or folder). Errors are logged.
        /// </summary>
        private static void Open(string target)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    Process.Start(target);
                    return;
                }
                if (File.Exists(target) || Directory.Exists(target))
                {
                    target = Path.GetFullPath(target);
                }
                Process.Start("xdg-open", "\"" + target + "\"");
            }
            catch (Exception e)
            {
                Logger.WriteToLog("Cannot open " + target + ": " + e.ToString());
            }
        }

        /// <summary>
        /// Returns the value written between &lt;tag&gt; and &lt;/tag&gt; in a status string of
        /// FileTransferUpload, or an empty string when the tag is not there.
        /// </summary>
        public static string ParseStatusString(string message, string tag)
        {
            int start = message.IndexOf("<" + tag + ">");
            int end = message.IndexOf("</" + tag + ">");
            if (start < 0 || end < start)
            {
                return string.Empty;
            }
            start += tag.Length + 2;
            return message.Substring(start, end - start);
        }
    }
}
