namespace Utilities
{
    /// <summary>
    /// Version of the accounting program that a company file was last written by, filled in by
    /// Util.GetDataFileVersionInfo.
    /// </summary>
    public class QBFileVersionInfo
    {
        public string stratum;
        public int majorVer;
        public int releaseNumber;
    }
}
