using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Utilities
{
    /// <summary>
    /// The installed products of the accounting program, read from their installation records:
    /// one key HKLM\Software\Intuit\QuickBooks\&lt;version&gt;\&lt;flavor&gt; per product, whose Path value
    /// is the install folder holding qbw32.exe. Keys without a Path value (such as "server") are
    /// not products.
    /// </summary>
    public class QBProducts
    {
        public const string PRODUCTS_KEY = @"Software\Intuit\QuickBooks";
        public const string PROGRAM_EXE = "qbw32.exe";

        public class QBProduct
        {
            /// <summary>Full path of the program executable.</summary>
            public string Path { get; set; }
            /// <summary>Version key name, for example "22.0".</summary>
            public string Version { get; set; }
            /// <summary>Flavor key name, for example "pro".</summary>
            public string SKU { get; set; }
        }

        public QBProducts()
        {
            List<QBProduct> products = new List<QBProduct>();
            try
            {
                using (RegistryKey productsKey = Registry.LocalMachine.OpenSubKey(PRODUCTS_KEY))
                {
                    if (productsKey != null)
                    {
                        foreach (string version in productsKey.GetSubKeyNames())
                        {
                            using (RegistryKey versionKey = productsKey.OpenSubKey(version))
                            {
                                foreach (string flavor in versionKey.GetSubKeyNames())
                                {
                                    using (RegistryKey flavorKey = versionKey.OpenSubKey(flavor))
                                    {
                                        string installDir = flavorKey.GetValue("Path") as string;
                                        if (!string.IsNullOrEmpty(installDir))
                                        {
                                            products.Add(new QBProduct { Path = System.IO.Path.Combine(installDir, PROGRAM_EXE), Version = version, SKU = flavor });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Exception while reading the installed QuickBooks products: " + ex);
            }
            InstalledQBProducts = products.ToArray();
        }

        public QBProduct[] InstalledQBProducts { get; private set; }

        public int NumberOfQBVersions
        {
            get { return InstalledQBProducts.Length; }
        }
    }
}
