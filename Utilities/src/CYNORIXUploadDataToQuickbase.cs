namespace Utilities.CYNORIXUploadDataToQuickBase {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <remarks>
    /// The usage-tracking and feedback service. Its address comes from the CYNORIX_TRACKING_URL
    /// environment variable when that is set.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5473")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CYNORIXUploadDataToQuickbaseSoap", Namespace="http://www.quickbooks.com/")]
    public partial class CYNORIXUploadDataToQuickbase : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private System.Threading.SendOrPostCallback LogToolLaunchAndFeedbackToQuickbaseOperationCompleted;

        /// <remarks/>
        public CYNORIXUploadDataToQuickbase() {
            this.Url = System.Environment.GetEnvironmentVariable("CYNORIX_TRACKING_URL") ?? "https://tracking.example/CYNORIXService/CYNORIXUploadDataToQuickbase.asmx";
        }

        /// <remarks>
        /// Logs one event of the tool: its name (a launch, feedback, the tracking data), the tool
        /// version and what goes with the event.
        /// </remarks>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.quickbooks.com/LogToolLaunchAndFeedbackToQuickbase", RequestNamespace="http://www.quickbooks.com/", ResponseNamespace="http://www.quickbooks.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void LogToolLaunchAndFeedbackToQuickbase(string eventName, string toolVersion, string details) {
            this.Invoke("LogToolLaunchAndFeedbackToQuickbase", new object[] {
                        eventName,
                        toolVersion,
                        details});
        }

        /// <remarks/>
        public void LogToolLaunchAndFeedbackToQuickbaseAsync(string eventName, string toolVersion, string details) {
            if ((this.LogToolLaunchAndFeedbackToQuickbaseOperationCompleted == null)) {
                this.LogToolLaunchAndFeedbackToQuickbaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogToolLaunchAndFeedbackToQuickbaseOperationCompleted);
            }
            this.InvokeAsync("LogToolLaunchAndFeedbackToQuickbase", new object[] {
                        eventName,
                        toolVersion,
                        details}, this.LogToolLaunchAndFeedbackToQuickbaseOperationCompleted, null);
        }

        // Nobody waits for the answer, so a failed call is only logged.
        private void OnLogToolLaunchAndFeedbackToQuickbaseOperationCompleted(object arg) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            if ((invokeArgs.Error != null)) {
                Utilities.Logger.WriteToLog("CYNORIXUploadData: " + invokeArgs.Error.Message);
            }
        }
    }
}
