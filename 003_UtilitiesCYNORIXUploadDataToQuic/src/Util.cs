using System;

namespace Utilities
{
    public static class Util
    {
        /// <summary>
        /// Returns the value written between &lt;tag&gt; and &lt;/tag&gt; in a status string of
        /// FileTransferUpload, or an empty string when the tag is not there.
        /// </summary>
        public static string ParseStatusString(string message, string tag)
        {
            int start = message.IndexOf("<" + tag + ">");
            int end = message.IndexOf("</" + tag + ">");
            if (start < 0 || end < start)
            {
                return string.Empty;
            }
            start += tag.Length + 2;
            return message.Substring(start, end - start);
        }
    }
}
