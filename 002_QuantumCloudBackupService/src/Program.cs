using System.ServiceProcess;

namespace QuantumCloudBackupService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new QuantumCloudBackupService() 
			};
            // Run blocks until the service stops; this process hosts only this one service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
