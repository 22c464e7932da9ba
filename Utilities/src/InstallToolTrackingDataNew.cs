namespace Utilities.CYNORIXUploadDataToQuickBase {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5473")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.quickbooks.com/")]
    public class InstallToolTrackingDataNew {
        
        private string toolVersionField;
        
        private string osField;
        
        private int processorField;
        
        private int qBMajorVersionField;
        
        private int qBMinorVersionField;
        
        private string qBSKUField;
        
        private string qBYearField;
        
        private string errorTitleField;
        
        private string errorDetailsField;
        
        private string failedComponentNameField;
        
        private int errorCodeBeforeRepairField;
        
        private int errorCodeAfterRepairField;
        
        private string installToolLogFileField;
        
        private string quickBooksWinLogFileField;
        
        private string qBInstallLogFileBeforeRepairField;
        
        private string failedComponentLogfilesField;
        
        private int folderPermissionIssuesFoundField;
        
        private int registryPermissionIssuesFoundField;
        
        private int permissionIssuesFixedField;
        
        private int rebootedField;
        
        private int toolFinalResultField;
        
        private string succeededFixSequenceField;
        
        private string qBInstallLogFileAfterRepairField;
        
        private int quickBaseCustomerCallField;
        
        private string customerCommentsField;
        
        private int repairAttemptedField;
        
        private string permissionIssueDetailsField;
        
        private string msiVerboseLogField;
        
        private string qBLicenseField;
        
        /// <remarks/>
        public string ToolVersion {
            get {
                return this.toolVersionField;
            }
            set {
                this.toolVersionField = value;
            }
        }
        
        /// <remarks/>
        public string OS {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }
        
        /// <remarks/>
        public int Processor {
            get {
                return this.processorField;
            }
            set {
                this.processorField = value;
            }
        }
        
        /// <remarks/>
        public int QBMajorVersion {
            get {
                return this.qBMajorVersionField;
            }
            set {
                this.qBMajorVersionField = value;
            }
        }
        
        /// <remarks/>
        public int QBMinorVersion {
            get {
                return this.qBMinorVersionField;
            }
            set {
                this.qBMinorVersionField = value;
            }
        }
        
        /// <remarks/>
        public string QBSKU {
            get {
                return this.qBSKUField;
            }
            set {
                this.qBSKUField = value;
            }
        }
        
        /// <remarks/>
        public string QBYear {
            get {
                return this.qBYearField;
            }
            set {
                this.qBYearField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorTitle {
            get {
                return this.errorTitleField;
            }
            set {
                this.errorTitleField = value;
            }
        }
        
        /// <remarks/>
        public string ErrorDetails {
            get {
                return this.errorDetailsField;
            }
            set {
                this.errorDetailsField = value;
            }
        }
        
        /// <remarks/>
        public string FailedComponentName {
            get {
                return this.failedComponentNameField;
            }
            set {
                this.failedComponentNameField = value;
            }
        }
        
        /// <remarks/>
        public int ErrorCodeBeforeRepair {
            get {
                return this.errorCodeBeforeRepairField;
            }
            set {
                this.errorCodeBeforeRepairField = value;
            }
        }
        
        /// <remarks/>
        public int ErrorCodeAfterRepair {
            get {
                return this.errorCodeAfterRepairField;
            }
            set {
                this.errorCodeAfterRepairField = value;
            }
        }
        
        /// <remarks/>
        public string InstallToolLogFile {
            get {
                return this.installToolLogFileField;
            }
            set {
                this.installToolLogFileField = value;
            }
        }
        
        /// <remarks/>
        public string QuickBooksWinLogFile {
            get {
                return this.quickBooksWinLogFileField;
            }
            set {
                this.quickBooksWinLogFileField = value;
            }
        }
        
        /// <remarks/>
        public string QBInstallLogFileBeforeRepair {
            get {
                return this.qBInstallLogFileBeforeRepairField;
            }
            set {
                this.qBInstallLogFileBeforeRepairField = value;
            }
        }
        
        /// <remarks/>
        public string FailedComponentLogfiles {
            get {
                return this.failedComponentLogfilesField;
            }
            set {
                this.failedComponentLogfilesField = value;
            }
        }
        
        /// <remarks/>
        public int FolderPermissionIssuesFound {
            get {
                return this.folderPermissionIssuesFoundField;
            }
            set {
                this.folderPermissionIssuesFoundField = value;
            }
        }
        
        /// <remarks/>
        public int RegistryPermissionIssuesFound {
            get {
                return this.registryPermissionIssuesFoundField;
            }
            set {
                this.registryPermissionIssuesFoundField = value;
            }
        }
        
        /// <remarks/>
        public int PermissionIssuesFixed {
            get {
                return this.permissionIssuesFixedField;
            }
            set {
                this.permissionIssuesFixedField = value;
            }
        }
        
        /// <remarks/>
        public int Rebooted {
            get {
                return this.rebootedField;
            }
            set {
                this.rebootedField = value;
            }
        }
        
        /// <remarks/>
        public int ToolFinalResult {
            get {
                return this.toolFinalResultField;
            }
            set {
                this.toolFinalResultField = value;
            }
        }
        
        /// <remarks/>
        public string SucceededFixSequence {
            get {
                return this.succeededFixSequenceField;
            }
            set {
                this.succeededFixSequenceField = value;
            }
        }
        
        /// <remarks/>
        public string QBInstallLogFileAfterRepair {
            get {
                return this.qBInstallLogFileAfterRepairField;
            }
            set {
                this.qBInstallLogFileAfterRepairField = value;
            }
        }
        
        /// <remarks/>
        public int QuickBaseCustomerCall {
            get {
                return this.quickBaseCustomerCallField;
            }
            set {
                this.quickBaseCustomerCallField = value;
            }
        }
        
        /// <remarks/>
        public string CustomerComments {
            get {
                return this.customerCommentsField;
            }
            set {
                this.customerCommentsField = value;
            }
        }
        
        /// <remarks/>
        public int RepairAttempted {
            get {
                return this.repairAttemptedField;
            }
            set {
                this.repairAttemptedField = value;
            }
        }
        
        /// <remarks/>
        public string PermissionIssueDetails {
            get {
                return this.permissionIssueDetailsField;
            }
            set {
                this.permissionIssueDetailsField = value;
            }
        }
        
        /// <remarks/>
        public string MsiVerboseLog {
            get {
                return this.msiVerboseLogField;
            }
            set {
                this.msiVerboseLogField = value;
            }
        }
        
        /// <remarks/>
        public string QBLicense {
            get {
                return this.qBLicenseField;
            }
            set {
                this.qBLicenseField = value;
            }
        }
    }
}
