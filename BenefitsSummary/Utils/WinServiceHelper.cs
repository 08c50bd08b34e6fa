using System;
using System.ServiceProcess;
using System.Threading;

namespace BenefitsSummary.Utils
{
    public class WinServiceHelper
    {
        private const string VL_SERVICE_NAME = "V-locity";
        /// <summary>
        /// Starts the product service required for this product (vl only at this time)
        /// </summary>
        public static void TryStartProductService()
        {
            // Only product code 7 starts a service; for every other product this returns without
            // touching any service.
            if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE)
            {
                Start(VL_SERVICE_NAME);
            }
        }

        /// <summary>
        /// This routine will try to start the specified service.
        /// </summary>
        /// <param name="serviceName">Service name to be started</param>
        public static void Start(string serviceName)
        {
            // Every failure is caught and only written to the console, so callers never learn
            // whether the service started.
            try
            {
                System.Console.WriteLine(string.Format("Attempting to start service : {0}", serviceName));
                using (ServiceController serviceController = new ServiceController(serviceName))
                {
                    // Start is skipped when the service is already running, because
                    // ServiceController.Start throws on a running service.
                    if (serviceController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        serviceController.Start();
                        // If the service is not running within 20 seconds this throws, the catch below
                        // logs it, and the sleep is skipped.
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
                        System.Console.WriteLine("Service status: " + serviceController.Status.ToString());
                        Thread.Sleep(3000); // Give the service a moment to really kick in
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Failed : " + ex.Message);
            }
        }

        /// <summary>
        /// This routine will try to stop the specified service.
        /// </summary>
        /// <param name="servicename">Service name to be stopped</param>
        public static void Stop(string servicename)
        {
            try
            {
                System.Console.WriteLine(string.Format("Attempting to stop service : {0}", servicename));
                using (ServiceController serviceController = new ServiceController(servicename))
                {
                    serviceController.Stop();
                    // No timeout is given, so this blocks until the service reports Stopped; stopping
                    // a service that is not running throws and is logged below.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
                    System.Console.WriteLine("Service status: " + serviceController.Status.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Failed : " + ex.Message);
            }
        }
    }
}
