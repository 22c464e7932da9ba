[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DBRepairTool.Tests")]

namespace DBRepairTool
{
    using System;
    using Utilities;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main form shows its own splash screen while it is built.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CYNORIXScreen());
        }

        /// <summary>
        /// True when any network connection is up.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            return Util.IsNetworkAvailable();
        }
    }
}
