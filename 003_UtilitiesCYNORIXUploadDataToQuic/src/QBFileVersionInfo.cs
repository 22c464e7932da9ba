namespace Utilities
{
    /// <summary>
    /// The edition and major version of the accounting program that a company file belongs to.
    /// </summary>
    public class QBFileVersionInfo
    {
        public string stratum;
        public int majorVer;
    }
}
