using System;
using System.ServiceProcess;

namespace Utilities
{
    /// <summary>
    /// Checks and starts Windows services by name. Errors other than a failed start or a
    /// timeout reach the caller.
    /// </summary>
    public static class SvcMgr
    {
        public enum smReturnCodes { Success, Failed, Timeout }

        public static ServiceController GetServiceControlObject(string serviceName)
        {
            return new ServiceController(serviceName);
        }

        public static bool isRunning(ServiceController service)
        {
            service.Refresh();
            return service.Status == ServiceControllerStatus.Running;
        }

        /// <summary>Starts the service and waits up to timeout seconds until it runs.</summary>
        public static smReturnCodes StartService(ServiceController service, int timeout)
        {
            try
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(timeout));
                return smReturnCodes.Success;
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                return smReturnCodes.Timeout;
            }
            catch (InvalidOperationException)
            {
                return smReturnCodes.Failed;
            }
        }
    }
}
