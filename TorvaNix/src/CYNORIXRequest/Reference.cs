namespace TorvaNix.CYNORIXRequest {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.5420")]
    public delegate void CreateRecordCompletedEventHandler(object sender, CreateRecordCompletedEventArgs e);
}
