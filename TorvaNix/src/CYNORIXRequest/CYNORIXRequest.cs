namespace TorvaNix.CYNORIXRequest {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CYNORIXRequestSoap", Namespace="http://cynorix.example/")]
    public partial class CYNORIXRequest : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public CYNORIXRequest() {
            this.Url = "https://cynorix.example/CYNORIXService/CYNORIXRequest.asmx";
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cynorix.example/CreateRecord", RequestNamespace="http://cynorix.example/", ResponseNamespace="http://cynorix.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateRecord(DSRecord record) {
            object[] results = this.Invoke("CreateRecord", new object[] {
                        record});
            return ((string)(results[0]));
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.5420")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cynorix.example/")]
    public partial class DSRecord {

        private string sessionIdField;

        private string firstNameField;

        private string lastNameField;

        private string emailField;

        private string phoneNumberField;

        private string fileNameField;

        private string fileSizeField;

        private string fileVersionField;

        private string fileReleaseNumberField;

        private string sKUField;

        private string dBVersionField;

        private string fileGUIDField;

        private string errorStringField;

        private string cRIS_CaseIDField;

        /// <remarks/>
        public string SessionId {
            get {
                return this.sessionIdField;
            }
            set {
                this.sessionIdField = value;
            }
        }

        /// <remarks/>
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }

        /// <remarks/>
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }

        /// <remarks/>
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }

        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        /// <remarks/>
        public string FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }

        /// <remarks/>
        public string FileVersion {
            get {
                return this.fileVersionField;
            }
            set {
                this.fileVersionField = value;
            }
        }

        /// <remarks/>
        public string FileReleaseNumber {
            get {
                return this.fileReleaseNumberField;
            }
            set {
                this.fileReleaseNumberField = value;
            }
        }

        /// <remarks/>
        public string SKU {
            get {
                return this.sKUField;
            }
            set {
                this.sKUField = value;
            }
        }

        /// <remarks/>
        public string DBVersion {
            get {
                return this.dBVersionField;
            }
            set {
                this.dBVersionField = value;
            }
        }

        /// <remarks/>
        public string FileGUID {
            get {
                return this.fileGUIDField;
            }
            set {
                this.fileGUIDField = value;
            }
        }

        /// <remarks/>
        public string ErrorString {
            get {
                return this.errorStringField;
            }
            set {
                this.errorStringField = value;
            }
        }

        /// <remarks/>
        public string CRIS_CaseID {
            get {
                return this.cRIS_CaseIDField;
            }
            set {
                this.cRIS_CaseIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CreateRecordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        internal CreateRecordCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }
}
