using System;
using System.Reflection;
using System.Text;
using Utilities;
using Utilities.CYNORIXUploadDataToQuickBase;

namespace DBRepairTool
{
    /// <summary>
    /// The usage data of one run, filled in by the Controller as the user goes. UpdateTrackingData
    /// sends every public field, one "Name=Value" line each, to the tracking service. Neither method
    /// throws: the form waits on UpdateTrackingData before it shows a result screen.
    /// </summary>
    public class CleanSheetTracker
    {
        public string ToolVersion = string.Empty;
        public string Result = string.Empty;
        public string LicenseNo = string.Empty;
        public string ADRFlavour = string.Empty;
        public string FileOpenStatus = string.Empty;
        public string PortFinderService = string.Empty;
        public string WindowsFirewall = string.Empty;
        public string HostingMode = string.Empty;
        public string NDTResult = string.Empty;
        public string ThirdPartyFirewall = string.Empty;
        public string FileName = string.Empty;
        public string UploadIncompleteReason = string.Empty;
        public string FileFlavour = string.Empty;
        public decimal FileSize;
        public double AverageUploadSpeed;
        public bool NDTUserResponse;
        public int QFDMode;
        public int ProblemFound;
        public int ProblemFixed;
        public int FixAttempted;
        public int SupportValid;
        public int AdrFound;
        public int ADRMajorVersion;
        public int ADRMinorVersion;
        public int AdrUsed;
        public int NDTChecked;
        public int NDTFixAttempted;
        public int NDTProblemFixed;
        public int NDTProblemFound;
        public int PortFinderServiceAfter;
        public int PortFinderServiceBefore;
        public int DBServiceReachableAfter;
        public int DBServiceReachable;
        public int FileDirWritableAfter;
        public int FileDirWritable;
        public int WindowsFirewallFixed;
        public int WindowsFirewallBlocking;
        public int FolderShared;
        public int NetworkConnectivity;
        public int ReverseIPLookup;
        public int UploadSucceeded;
        public int FileMajorVersion;
        public int FileMinorVersion;
        public int FolderShareClicked;
        public int FolderShareSuceeded;
        public int SelfService;
        public int UploadClicked;

        /// <summary>
        /// True once the tracking service has taken the data.
        /// </summary>
        public bool DataTracked { get; private set; }

        /// <summary>
        /// Sends the data once; a failure is logged and leaves DataTracked as it was.
        /// </summary>
        public void UpdateTrackingData()
        {
            try
            {
                new CYNORIXUploadDataToQuickbase().LogToolLaunchAndFeedbackToQuickbase("TrackingData", ToolVersion, GetTrackingData());
                DataTracked = true;
            }
            catch (Exception x)
            {
                Logger.WriteToLog("UpdateTrackingData: " + x.Message);
            }
        }

        /// <summary>
        /// Called on close after a last try to send: data the service has not taken is kept in the
        /// log, so that it is not lost with the run.
        /// </summary>
        public void DataUpload()
        {
            if (!DataTracked)
            {
                Logger.WriteToFileInfo("Tracking data not sent:" + Environment.NewLine + GetTrackingData());
            }
        }

        private string GetTrackingData()
        {
            StringBuilder data = new StringBuilder();
            foreach (FieldInfo field in GetType().GetFields())
            {
                data.Append(field.Name + "=" + field.GetValue(this) + "\n");
            }
            return data.ToString();
        }
    }
}
