using System;

namespace TorvaNix
{
    /// <summary>
    /// The contact details that go with an upload of a company file to support.
    /// </summary>
    public class CustomerData
    {
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String PhoneNumber { get; set; }
        public String EmailID { get; set; }
        public String CaseID { get; set; }
    }
}
