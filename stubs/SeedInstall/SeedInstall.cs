// Stands in for an installation of the accounting program: seeds its installation records in the
// (file-backed) registry and its install folder, for a run or a test. Layout: README, "Stand-ins".
using System;
using System.IO;
using Microsoft.Win32;
using Utilities;

namespace SeedInstall
{
    public static class Installation
    {
        public const string DBMGR_KEY = @"Software\Intuit\DbMgr";
        public const string COMMON_KEY = @"Software\Intuit\QuickBooksCommon\";
        // The database server's port settings, in the common application data folder as the shell32 stand-in names it.
        public static readonly string PORT_INI = Path.Combine(Environment.GetEnvironmentVariable("ProgramData") ??
            Path.Combine(Environment.GetEnvironmentVariable("HOME"), "ProgramData"), "Intuit/Quickbooks/QBGlobalAppConfig.INI");

        /// <summary>
        /// SeedInstall.exe [folder [major version [flavor [hosting mode [company file...]]]]]; prints the program path.
        /// Each company file is recorded, as the program records a file it opens, with the seeded version and flavor.
        /// </summary>
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetEnvironmentVariable("HOME"), "qb-standin");
            int version = args.Length > 1 ? int.Parse(args[1]) : 22;
            string flavor = args.Length > 2 ? args[2] : "pro";
            string hostingMode = args.Length > 3 ? args[3] : "hostingservice";
            Console.WriteLine(Seed(folder, version, flavor, hostingMode, Environment.GetEnvironmentVariable("QB_PROGRAM")));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(COMMON_KEY + "QBFinder"))
                for (int i = 4; i < args.Length; i++)
                    key.SetValue(Path.GetFullPath(args[i]), Path.GetFullPath(args[i]) + "|" + version + "|1|" + flavor);
        }

        /// <summary>
        /// Replaces every installation record with one product of the given version and flavor
        /// installed in folder. The program is a copy of programFile, or an empty file when none is
        /// given. Returns the program's path.
        /// </summary>
        public static string Seed(string folder, int version, string flavor, string hostingMode, string programFile)
        {
            string installDir = Directory.CreateDirectory(folder).FullName + "/";
            string commonDir = Directory.CreateDirectory(Path.Combine(installDir, "Common")).FullName + "/";
            string program = Path.Combine(installDir, QBProducts.PROGRAM_EXE);
            if (programFile != null)
                File.Copy(programFile, program, true);
            else if (!File.Exists(program))
                File.WriteAllBytes(program, new byte[0]);

            Remove();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(QBProducts.PRODUCTS_KEY + @"\" + version + @".0\" + flavor))
            {
                key.SetValue("Path", installDir);
                key.SetValue("ReleaseNumber", 1);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(DBMGR_KEY + @"\" + version))
            {
                key.SetValue("HostingMode", hostingMode);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(COMMON_KEY))
            {
                key.SetValue("CommonFilesPath", commonDir);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(PORT_INI));
            File.WriteAllText(PORT_INI, "[QBDBPortFinder]\nStartPortNumber=50000\nRange=10\n");
            return program;
        }

        /// <summary>Removes every installation record.</summary>
        public static void Remove()
        {
            Registry.LocalMachine.DeleteSubKeyTree(QBProducts.PRODUCTS_KEY, false);
            Registry.LocalMachine.DeleteSubKeyTree(DBMGR_KEY, false);
            Registry.LocalMachine.DeleteSubKeyTree(COMMON_KEY, false);
            if (File.Exists(PORT_INI))
                File.Delete(PORT_INI);
        }
    }
}
