using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Utilities
{
    public static class Util
    {
        /// <summary>
        /// The accounting program's own list of company files. Each value holds
        /// "path|major version|release|edition", for example "C:\Co\Sample.QBW|22|5|Pro".
        /// </summary>
        private const string QB_FINDER_KEY = @"Software\Intuit\QuickBooksCommon\QBFinder";

        /// <summary>
        /// Process name of the accounting program (qbw32.exe).
        /// </summary>
        private const string QB_PROCESS_NAME = "qbw32";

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
    }
}
