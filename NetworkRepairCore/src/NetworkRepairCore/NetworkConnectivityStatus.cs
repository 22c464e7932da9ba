/*
 * Holds the outcome of a set of network diagnostic checks as settable properties and folds them
 * into one ConnectivityStatus verdict. A caller fills the flags and enum fields, then reads
 * Result, or NWOnlyResult when only the networking checks matter. Both verdicts test the Red
 * conditions first and grant Green only when every check has a passing value. Anything in between,
 * such as an Unknown firewall state, falls back to Yellow. Result also reports a non-admin user or
 * a missing install ahead of any network verdict.
 */
namespace NetworkRepairCore
{
    public class NetworkConnectivityStatus
    {
        /// <summary>
        /// With these defaults a fresh object reads as Red from both verdicts, since
        /// NetworkConnectivity starts false. The admin and install flags start true, so Result
        /// reports neither NotAdminUser nor QBNotInstalled until a caller clears them.
        /// </summary>
        public NetworkConnectivityStatus()
        {
            //QuickBook Installation Status should not be the first variable to assign because it will get over write
            //by initialize process
            this.RemoteHostingServer = false;

            this.LocalHostingOnly = false;
            this.HostingMode = false;
            this.NetworkConnectivity = false;

            this.ReverseIPLookup = false;
            // Yellow is neither pass nor fail: a tri-state check left at Yellow keeps Green out of
            // reach without forcing Red.
            this.PortFinderService = ConnectivityStatus.Yellow;
            this.DBServiceReachable = false;

            this.FileOpenStatus = ConnectivityStatus.Yellow;
            this.FileDirWritable = false;

            this.WindowsFirewall = FirewallStatus.Unknown;
            // Null means no third-party firewall was found. Result needs it to stay null for
            // Green, so even an empty array holds the verdict at Yellow.
            this.ThirdPartyFirewall = null;
            this.PortsStatus = null;
            this.FirewallExceptionStatus = null;
            this.IsAdminUser = true;
            this.IsQBInstalled = true;
            this.IsCompanyFileFolderShared = false;
            this.Fixed = false;
            this.FixAttempted = false;
            this.EveryOneAccessForFolderShare = false;
        }
      
        public bool EveryOneAccessForFolderShare { get; set; }
        public bool HostingMode { get; set; }
        public bool NetworkConnectivity { get; set; }
        public FirewallStatus WindowsFirewall { get; set; }
        public string[] ThirdPartyFirewall { get; set; }
        public string[] PortsStatus { get; set; }
        public string FirewallExceptionStatus { get; set; }
        public bool ReverseIPLookup { get; set; }
        public ConnectivityStatus PortFinderService { get; set; }
        public bool DBServiceReachable { get; set; }
        public ConnectivityStatus FileOpenStatus { get; set; }
        public bool FileDirWritable { get; set; }
        public bool RemoteHostingServer { get; set; }
        public bool LocalHostingOnly { get; set; }
        // adding QB isntall and IsAdmin user 
        public bool IsAdminUser { get; set; }
        public bool IsQBInstalled { get; set; }
        public bool IsCompanyFileFolderShared { get; set; }

        /// <summary>
        /// Neither this flag nor Fixed feeds NWOnlyResult or Result.
        /// </summary>
        public bool FixAttempted
        {
            get;
            set;
        }
        public bool Fixed { get; set; }

        /// <summary>
        /// NWOnlyResult will be used to give the the networking status of the current system
        /// when the business functional aspects are not applicable.
        /// </summary>
        public ConnectivityStatus NWOnlyResult
        {
            // Unlike Result, this ignores the admin, install, remote hosting, file open and
            // third-party firewall checks.
            get
            {
                //first check the Red status sequence and then the Green status
                if (!NetworkConnectivity || !HostingMode || !IsCompanyFileFolderShared
                || WindowsFirewall == FirewallStatus.ICSEnabled ||
                WindowsFirewall == FirewallStatus.ExceptionsNotDefined ||
                WindowsFirewall == FirewallStatus.DisabledExceptionNotDefined ||
                !ReverseIPLookup || PortFinderService == ConnectivityStatus.Red || !DBServiceReachable)
                {
                    return ConnectivityStatus.Red;
                }

                // Past the Red test, connectivity, hosting mode and folder sharing are already
                // true. Green is then decided by the firewall being one of the two
                // exception-defined states and by PortFinderService being Green.
                if (HostingMode && NetworkConnectivity)
                {
                    if (WindowsFirewall == FirewallStatus.DisabledExceptionDefined ||
                        WindowsFirewall == FirewallStatus.ExceptionsDefined)
                    {
                        if (ReverseIPLookup && PortFinderService == ConnectivityStatus.Green &&
                            DBServiceReachable && IsCompanyFileFolderShared)
                        {
                            return ConnectivityStatus.Green;
                        }
                    }
                }
                // Reached, for example, when the firewall is Unknown or PortFinderService is still
                // Yellow while everything else passes.
                return ConnectivityStatus.Yellow;
            }
        }

        public ConnectivityStatus Result
        {
            get
            {
                #region HostedModeIsRemote
                // The admin and install checks outrank every network check, and a non-admin user
                // gets NotAdminUser even when QB is also missing.
                if (!IsAdminUser)
                {
                    return ConnectivityStatus.NotAdminUser;
                }
                if (!IsQBInstalled)
                {
                    return ConnectivityStatus.QBNotInstalled;
                }
                // A remote hosting server skips the hosting mode, folder share and file open
                // checks.
                if (RemoteHostingServer)
                {
                    //first check the Red status sequence and then the Green status
                    if (!NetworkConnectivity || WindowsFirewall == FirewallStatus.ICSEnabled ||
                    WindowsFirewall == FirewallStatus.ExceptionsNotDefined ||
                    WindowsFirewall == FirewallStatus.DisabledExceptionNotDefined ||
                    !ReverseIPLookup || PortFinderService == ConnectivityStatus.Red || !DBServiceReachable)
                    {
                        return ConnectivityStatus.Red;
                    }

                    if (NetworkConnectivity)
                    {
                        if (WindowsFirewall == FirewallStatus.DisabledExceptionDefined ||
                            WindowsFirewall == FirewallStatus.ExceptionsDefined)
                        {
                            if (ReverseIPLookup && PortFinderService == ConnectivityStatus.Green &&
                                DBServiceReachable && ThirdPartyFirewall == null)
                            {
                                return ConnectivityStatus.Green;
                            }
                        }
                    }
                    // Remote verdicts fall to Yellow, for example, when ThirdPartyFirewall lists
                    // anything.
                    return ConnectivityStatus.Yellow;
                }
                
                #endregion

                #region HostedModeIsRemoteNotCheckded
                //first check the Red status sequence and then the Green status
                if (!NetworkConnectivity || !HostingMode || !IsCompanyFileFolderShared 
                || WindowsFirewall == FirewallStatus.ICSEnabled ||
                WindowsFirewall == FirewallStatus.ExceptionsNotDefined ||
                WindowsFirewall == FirewallStatus.DisabledExceptionNotDefined ||
                !ReverseIPLookup || PortFinderService == ConnectivityStatus.Red || !DBServiceReachable ||
                 FileOpenStatus == ConnectivityStatus.Red )
                {
                    // The local case adds a Red FileOpenStatus to the Red conditions used by
                    // NWOnlyResult.
                    return ConnectivityStatus.Red;
                }

                if (HostingMode && NetworkConnectivity)
                {
                    if (WindowsFirewall == FirewallStatus.DisabledExceptionDefined ||
                        WindowsFirewall == FirewallStatus.ExceptionsDefined)
                    {
                        // Example: every flag passes and the firewall is ExceptionsDefined, but
                        // FileOpenStatus is left at its Yellow default. That fails this test and
                        // lands on Yellow.
                        if (ReverseIPLookup && PortFinderService == ConnectivityStatus.Green &&
                            DBServiceReachable && FileOpenStatus == ConnectivityStatus.Green
                            && ThirdPartyFirewall == null && IsCompanyFileFolderShared)
                        {
                            return ConnectivityStatus.Green;
                        }
                    }
                }
                return ConnectivityStatus.Yellow;
                #endregion
            }

        }
    }
}
