/*
 * Checks how NetworkConnectivityStatus folds its separate checks into Result and NWOnlyResult. It
 * then runs NetworkRepair against a product install seeded into the test folder, opening and
 * closing loopback listeners so that the database port and port 8019 are reachable or not. The two
 * file steps of repair are also run directly: rewriting the descriptor beside a company file, and
 * granting a user rights on that file. Dispose removes the seeded install and restores the working
 * directory before the temp folder is cleaned up.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Intuit.SYBEVAN.DataHelper.CFScan;
using NetworkRepairCore;
using SeedInstall;
using Xunit;

namespace DBRepairTool.Tests
{
    public class NetworkRepairTests : TempFolder
    {
        /// <summary>
        /// Captured at construction, before any NetworkRepair changes it.
        /// </summary>
        private readonly string m_cwd = Directory.GetCurrentDirectory();

        // NetworkRepair makes the install folder the current directory.
        public override void Dispose()
        {
            Installation.Remove();
            // The working directory is moved back before base.Dispose, so the folder that call
            // cleans up is no longer the current one.
            Directory.SetCurrentDirectory(m_cwd);
            base.Dispose();
        }

        private const FirewallStatus Defined = FirewallStatus.ExceptionsDefined;
        /// <summary>
        /// Short aliases keep the theory rows readable.
        /// </summary>
        private const ConnectivityStatus G = ConnectivityStatus.Green, R = ConnectivityStatus.Red, Y = ConnectivityStatus.Yellow;

        // Every check passing unless the row says otherwise.
        [Theory]
        [InlineData(false, true, false, true, Defined, G, false, ConnectivityStatus.NotAdminUser, G)]
        [InlineData(true, false, false, true, Defined, G, false, ConnectivityStatus.QBNotInstalled, G)]
        [InlineData(true, true, false, true, Defined, G, false, G, G)]
        [InlineData(true, true, false, false, Defined, G, false, R, R)]
        [InlineData(true, true, false, true, Defined, R, false, R, G)]
        [InlineData(true, true, false, true, Defined, Y, false, Y, G)]
        [InlineData(true, true, false, true, Defined, G, true, Y, G)]
        [InlineData(true, true, false, true, FirewallStatus.Unknown, G, false, Y, Y)]
        [InlineData(true, true, true, false, Defined, R, false, G, R)]
        [InlineData(true, true, true, true, Defined, G, true, Y, G)]
        [InlineData(true, true, true, true, FirewallStatus.ExceptionsNotDefined, G, false, R, R)]
        public void ResultRules(bool admin, bool installed, bool remote, bool hosting, FirewallStatus firewall,
            ConnectivityStatus fileOpen, bool thirdParty, ConnectivityStatus result, ConnectivityStatus nwOnly)
        {
            // In the rows, thirdParty adds one entry to ThirdPartyFirewall, result is the expected
            // Result and nwOnly the expected NWOnlyResult. Not admin, or not installed, puts that
            // status into Result while NWOnlyResult stays Green. Local hosting switched off gives
            // Red for both. A Red or Yellow FileOpenStatus reaches Result only, and a third-party
            // firewall turns Result Yellow. A remote host that is not hosting gives Green overall
            // but Red network-only. An Unknown Windows firewall gives Yellow for both, and
            // ExceptionsNotDefined gives Red for both.
            NetworkConnectivityStatus status = new NetworkConnectivityStatus
            {
                IsAdminUser = admin, IsQBInstalled = installed, RemoteHostingServer = remote, HostingMode = hosting,
                WindowsFirewall = firewall, FileOpenStatus = fileOpen, ThirdPartyFirewall = thirdParty ? new[] { "AV" } : null,
                NetworkConnectivity = true, IsCompanyFileFolderShared = true, ReverseIPLookup = true,
                PortFinderService = G, DBServiceReachable = true
            };
            Assert.Equal(result, status.Result);
            Assert.Equal(nwOnly, status.NWOnlyResult);
        }

        private NetworkRepair Seeded(string hostingMode)
        {
            // Seeds an install under m_dir/qb with the given hosting mode before the NetworkRepair
            // is built, then points the repair at an ini file in the test folder.
            Installation.Seed(Path.Combine(m_dir, "qb"), 22, "pro", hostingMode, null);
            NetworkRepair repair = new NetworkRepair();
            repair.iniFile = Path.Combine(m_dir, "QBConnTool.ini");
            return repair;
        }

        [Fact]
        public void NoInstallationMeansNoCheck()
        {
            Installation.Remove();
            NetworkRepair repair = new NetworkRepair();
            Assert.False(repair.QBInstallationFound);
            // With no install the check still returns a status, and it reports the database
            // service as unreachable.
            Assert.False(repair.CheckNetworkAccessToFile().DBServiceReachable);
        }

        // Job 5: the check of a company file on this computer as host, then the repair a Red result starts.
        [Fact]
        public void CheckFollowsDatabaseServiceAndHostingRecordThenRepairs()
        {
            NetworkRepair repair = Seeded("hostingservice");
            Assert.True(repair.QBInstallationFound);
            Assert.True(repair.IsAdminUser());
            repair.FileFullName = Path.Combine(m_dir, "company.qbw");
            File.WriteAllText(repair.FileFullName, "data");

            // No listener is open yet, so the database port is closed and the result is Red even
            // though hosting is on.
            NetworkConnectivityStatus status = repair.CheckNetworkAccessToFile();
            Assert.True(status.HostingMode);
            Assert.False(status.DBServiceReachable);
            Assert.Equal(ConnectivityStatus.Red, status.Result);

            // A loopback listener on QBConnectivity.m_DBPort is enough for the next check to find
            // the service reachable; the finally frees the port for later tests.
            TcpListener listener = new TcpListener(IPAddress.Loopback, QBConnectivity.m_DBPort);
            listener.Start();
            try
            {
                Assert.True(repair.CheckNetworkAccessToFile().DBServiceReachable);
            }
            finally
            {
                listener.Stop();
            }

            // Reseeding the same install with hosting off changes the next check, so each check
            // rereads the hosting mode rather than keeping the value from construction.
            Installation.Seed(Path.Combine(m_dir, "qb"), 22, "pro", "off", null);
            Assert.False(repair.CheckNetworkAccessToFile().HostingMode);

            // The repair returns the same object as the first check's status, and the flags
            // asserted next are read through that reference: the firewall step fails, so the
            // attempt is recorded but Fixed stays false.
            Assert.Same(status, repair.RepairNetworkAccessToFile());
            Assert.True(status.FixAttempted);
            Assert.False(status.Fixed);
            Assert.Equal("Failed to define Windows firewall exceptions for QuickBooks.", status.FirewallExceptionStatus);
        }

        // The repair's file step: the descriptor is rewritten whole, and the service user is granted the file.
        [Fact]
        public void RepairRewritesTheDescriptorAndGrantsTheServiceUser()
        {
            string file = Path.Combine(m_dir, "company.qbw");
            File.WriteAllText(file, "data");
            // The descriptor names a path with an extra suffix and uses \n line endings;
            // CheckNDFile must point FilePath back at the company file, keep ServerMode, and write
            // the whole file back with \r\n endings.
            File.WriteAllText(file + CFFinder.kNDFileExt, "[NetConnect]\nFilePath=" + file + ".moved\nServerMode=1\n");
            new QBConnectivity().CheckNDFile(file);
            Assert.Equal("[NetConnect]\r\nFilePath=" + file + "\r\nServerMode=1\r\n", File.ReadAllText(file + CFFinder.kNDFileExt));

            bool error;
            // The current user exists, so the grant leaves error false; an unknown user name sets
            // it.
            CFFinder.SetPermissionsForSpecificQBDataServiceUser(file, Environment.UserName, out error);
            Assert.False(error);
            CFFinder.SetPermissionsForSpecificQBDataServiceUser(file, "no-such-service-user", out error);
            Assert.True(error);
        }

        // Job 7: the connectivity check of a remote host by name, without a company file.
        [Fact]
        public void RemoteHostCheckReachesTheNamedHost()
        {
            // Remote mode with a HostName checks a host by name; no company file path is set.
            NetworkRepair repair = Seeded("hostingservice");
            repair.RemoteHosting = true;
            repair.HostName = "localhost";
            // With only the database port closed, its message alone is listed.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 8019);
            portFinder.Start();
            try
            {
                // Assert.Single checks that exactly one port message is listed and returns it for
                // the text match.
                Assert.Contains("'QuickBooks Database Port Service'", Assert.Single(repair.CheckNetworkAccessToFile().PortsStatus));
            }
            finally
            {
                portFinder.Stop();
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, QBConnectivity.m_DBPort);
            listener.Start();
            try
            {
                // With the database port open, the remote check reaches the service and the
                // reverse lookup succeeds; with no file given, FileOpenStatus is Yellow.
                NetworkConnectivityStatus status = repair.CheckNetworkAccessToFile();
                Assert.True(status.RemoteHostingServer);
                Assert.True(status.DBServiceReachable);
                Assert.True(status.ReverseIPLookup);
                Assert.Equal(ConnectivityStatus.Yellow, status.FileOpenStatus);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
