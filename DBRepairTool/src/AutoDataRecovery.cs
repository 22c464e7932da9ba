using System;
using System.IO;

using Utilities;

namespace DBRepairTool
{
    /// <summary>
    /// The accounting program keeps an automatic-recovery (ADR) copy of a company file in a
    /// "QuickBooksAutoDataRecovery" folder beside it, named after the file with ".adr" added, for
    /// example "QuickBooksAutoDataRecovery\Sample.QBW.adr" for "Sample.QBW". Restoring it puts the
    /// copy in the company file's place and keeps the original as "Sample.QBW.original" until it is
    /// needed for upload.
    /// </summary>
    public class AutoDataRecovery
    {
        public enum ADRInvocationStatus
        {
            INVOKE_OK,
            NO_MATCHING_QB_VERSION,
            OTHER_QB_INSTANCES_RUNNING,
            CANT_OPEN
        }

        private const string ADR_FOLDER = "QuickBooksAutoDataRecovery";

        private string m_companyFile;
        private string m_adrFile;
        private string m_originalFile;

        public bool ADRFound;
        public DateTime ADRCopyCreationTime;
        public bool ADRInvokeSuccess;
        public string AdrCopyFlavour = string.Empty;
        public int AdrCopyMajorVer;
        public int AdrCopyRelease;
        public string AdrCopyStratum = string.Empty;

        public AutoDataRecovery(string companyFile)
        {
            m_companyFile = companyFile;
            m_adrFile = Path.Combine(Path.Combine(Path.GetDirectoryName(companyFile), ADR_FOLDER), Path.GetFileName(companyFile) + ".adr");
            m_originalFile = companyFile + ".original";
        }

        /// <summary>
        /// The copy's time is its last write: the program rewrites the copy each time it makes it.
        /// </summary>
        public bool CheckForADRFile()
        {
            ADRFound = File.Exists(m_adrFile);
            if (ADRFound)
            {
                ADRCopyCreationTime = File.GetLastWriteTime(m_adrFile);
                GetADRCopyQBVersionInfo();
            }
            return ADRFound;
        }

        /// <summary>
        /// The copy is of the company file's own version, which the program records for the file
        /// as "path|major version|release|edition" under its QBFinder key.
        /// </summary>
        public void GetADRCopyQBVersionInfo()
        {
            QBFileVersionInfo versionInfo = new QBFileVersionInfo();
            if (Util.GetDataFileVersionInfo(m_companyFile, ref versionInfo))
            {
                AdrCopyMajorVer = versionInfo.majorVer;
                AdrCopyRelease = versionInfo.releaseNumber;
                AdrCopyStratum = versionInfo.stratum;
                AdrCopyFlavour = versionInfo.stratum.ToLower();
            }
        }

        /// <summary>
        /// Opens the ADR copy, in the company file's place, in the installed program of its version.
        /// </summary>
        public ADRInvocationStatus RecoverCompanyFile()
        {
            string exePath = "";
            if (!Util.IsMatchingInstallationFound(m_companyFile, true, ref exePath))
            {
                return ADRInvocationStatus.NO_MATCHING_QB_VERSION;
            }
            if (Util.IsQBRunning())
            {
                return ADRInvocationStatus.OTHER_QB_INSTANCES_RUNNING;
            }
            if (!MakeADRCopyAsMainCompanyFile())
            {
                return ADRInvocationStatus.CANT_OPEN;
            }
            try
            {
                Util.StartProcess(exePath, m_companyFile);
            }
            catch (Exception x)
            {
                Logger.WriteToLog("ADR invocation failed: " + x.Message);
                return ADRInvocationStatus.CANT_OPEN;
            }
            return ADRInvocationStatus.INVOKE_OK;
        }

        /// <summary>
        /// Puts the ADR copy in the company file's place. The original is kept aside once, so a
        /// second restore does not overwrite it with the copy.
        /// </summary>
        public bool MakeADRCopyAsMainCompanyFile()
        {
            try
            {
                if (!ADRInvokeSuccess)
                {
                    File.Copy(m_companyFile, m_originalFile, true);
                }
                File.Copy(m_adrFile, m_companyFile, true);
                ADRInvokeSuccess = true;
                return true;
            }
            catch (Exception x)
            {
                Logger.WriteToLog("Can't make the ADR copy the company file: " + x.Message);
                return false;
            }
        }

        /// <summary>
        /// Puts the original company file back in its place, so that support gets the damaged file.
        /// </summary>
        public bool GetBackOriginalFileForUpload()
        {
            try
            {
                File.Copy(m_originalFile, m_companyFile, true);
                File.Delete(m_originalFile);
                ADRInvokeSuccess = false;
                return true;
            }
            catch (Exception x)
            {
                Logger.WriteToLog("Can't get back the original company file: " + x.Message);
                return false;
            }
        }
    }
}
