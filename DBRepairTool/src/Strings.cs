/*
 * Maps fixed message keys to the user-facing texts of the file and upload checks through one
 * static dictionary shared by every instance. GetString is an instance method but reads only that
 * table, so any Strings object gives the same answers.
 */
namespace DBRepairTool
{
    using System.Collections.Generic;

    /// <summary>
    /// The tool's message texts, looked up by key.
    /// </summary>
    class Strings
    {
        /// <summary>
        /// Some messages span several keys, SLOW_INTERNET through SLOW_INTERNET4, and NEED_HELP
        /// ends in a space so that a code can be appended directly after it.
        /// </summary>
        private static readonly Dictionary<string, string> m_table = new Dictionary<string, string>
        {
            { "FILE_IN_USE", "The company file is in use. Please close QuickBooks, or any other program using the file, and try again" },
            { "NO_INTERNET", "The upload has stopped because this computer is not connected to the Internet. Please check your connection and click Resume." },
            { "SERVER_DOWN", "The upload has stopped because we can't reach the upload server right now. Please click Resume to try again later." },
            { "SLOW_INTERNET", "Your Internet connection seems to be slow." },
            { "SLOW_INTERNET2", "The upload may take 5 hours or more to finish." },
            { "SLOW_INTERNET3", "You can click Cancel now and resume the upload later," },
            { "SLOW_INTERNET4", "from where it stopped." },
            { "FILE_TOO_BIG", "Sorry, your company file is larger than 2 GB and can't be uploaded." },
            { "NEED_HELP", "Need help? Contact support and quote the code " },
            { "NEED_HELP_LINK", "http://support.example/Support/ContactUsPhoneList.aspx" },
            { "FILE_TOO_SMALL", "Sorry, your company file is smaller than 5 KB and can't be uploaded." },
            { "NO_ENTITLEMENT", "Sorry, uploading your company file needs a valid support plan for your QuickBooks registration." }
        };

        public string GetString(string key)
        {
            // An unknown key makes the indexer throw KeyNotFoundException, and a null key throws
            // ArgumentNullException; there is no fallback text.
            return m_table[key];
        }
    }
}
