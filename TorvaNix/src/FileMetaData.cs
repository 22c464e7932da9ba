using System;

namespace TorvaNix
{
    /// <summary>
    /// What the case record tells support about an uploaded company file.
    /// </summary>
    public class FileMetaData
    {
        public long FileSize { get; set; }
        public String FileName { get; set; }
        public String FileVersion { get; set; }
        public String ReleaseNumber { get; set; }
        public String QBFlavour { get; set; }
        public String FileGUID { get; set; }
        public String DBVersion { get; set; }
        public String ErrorString { get; set; }
    }
}
