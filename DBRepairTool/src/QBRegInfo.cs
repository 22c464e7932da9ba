using System;

namespace DBRepairTool
{
    /// <summary>
    /// The registration (licence) check that opens the upload of a company file to support. No
    /// registration can be verified with the maker here, so it always refuses and upload stays
    /// unavailable.
    /// </summary>
    public class QBRegInfo
    {
        private const string NOT_VERIFIED = "Sorry, we can't verify your registration, so you can't send your company file to us. Please contact support.";

        public class ValidationResult
        {
            public bool IsValid { get; set; }
            public string LicenseNo { get; set; }
            public string Message { get; set; }
        }

        public ValidationResult ValidateRegistration()
        {
            ValidationResult result = new ValidationResult();
            result.IsValid = false;
            result.LicenseNo = string.Empty;
            result.Message = NOT_VERIFIED;
            return result;
        }
    }
}
