/*
 * Entry point that hands a single ImageProcessingFmService instance to the service control manager
 * through ServiceBase.Run.
 */
using System.ServiceProcess;
using ImageProcessing_FM.Properties;
using Service.Core;

namespace ImageProcessing_FM
{
    static class Program
    {
        static void Main()
        {
            // передача в сервис необходимых сущностей
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ImageProcessingFmService()
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
