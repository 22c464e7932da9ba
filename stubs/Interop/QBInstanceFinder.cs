// Stands in for the accounting program's installed-instance finder (a COM library): it answers from
// the installation records that Utilities.QBProducts reads (see stubs/SeedInstall).
using System;
using Microsoft.Win32;
using Utilities;

namespace QBInstanceFinder
{
    public enum FLAVORMATCHTYPE { fmtANY = 0 }
    public enum VERSIONMATCHTYPE { vmtMATCH_EXACT = 0 }
    public enum VERSIONSEARCHTYPE { vstLATEST = 0 }

    public interface IInstalledInstanceInfo2
    {
        string exePath { get; }
        int majorVersion { get; }
        int releaseNumber { get; }
        string flavor { get; }
    }

    public interface IInstalledInstanceFinder2
    {
        object GetInstallation(string flavor, FLAVORMATCHTYPE flavorMatch, int majorVersion, VERSIONMATCHTYPE versionMatch, int releaseNumber, VERSIONSEARCHTYPE versionSearch);
    }

    public class InstalledInstanceInfo2 : IInstalledInstanceInfo2
    {
        public string exePath { get; set; }
        public int majorVersion { get; set; }
        public int releaseNumber { get; set; }
        public string flavor { get; set; }
    }

    /// <summary>
    /// Finds the latest installed product of any flavor (the only search the tool makes); null
    /// when nothing is installed.
    /// </summary>
    public class InstalledInstanceFinderClass : IInstalledInstanceFinder2
    {
        public object GetInstallation(string flavor, FLAVORMATCHTYPE flavorMatch, int majorVersion, VERSIONMATCHTYPE versionMatch, int releaseNumber, VERSIONSEARCHTYPE versionSearch)
        {
            InstalledInstanceInfo2 latest = null;
            foreach (QBProducts.QBProduct product in new QBProducts().InstalledQBProducts)
            {
                int major = (int)double.Parse(product.Version, System.Globalization.CultureInfo.InvariantCulture);
                if (latest == null || major > latest.majorVersion)
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(QBProducts.PRODUCTS_KEY + @"\" + product.Version + @"\" + product.SKU))
                    {
                        latest = new InstalledInstanceInfo2 { exePath = product.Path, majorVersion = major, releaseNumber = Convert.ToInt32(key.GetValue("ReleaseNumber", 0)), flavor = product.SKU };
                    }
                }
            }
            return latest;
        }
    }
}
