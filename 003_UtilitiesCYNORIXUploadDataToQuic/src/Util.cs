using System;
using System.Net.NetworkInformation;

namespace Utilities
{
    public static class Util
    {
        /// <summary>True when the host answers an ICMP echo; a name that cannot be resolved or
        /// any other failure counts as no answer.</summary>
        public static bool PingHost(string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(host).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
