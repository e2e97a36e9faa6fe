/*
 * Runs the image processing as a Windows service: on start it initializes Main. If Main reports an
 * error, it writes a warning to the event log and stops itself from a background thread after a
 * delay, without starting processing. Otherwise it starts processing, and a service stop calls
 * Main.StopProcessing.
 */
using System.ServiceProcess;
using System.Threading;
using ImageProcessing_FM.Properties;
using Service.Core;

namespace ImageProcessing_FM
{
	public class ImageProcessingFmService : ServiceBase
	{
        #region [ Fields ]

        private System.ComponentModel.IContainer components;

        #endregion


		#region [ Constructors ]

		public ImageProcessingFmService()
		{
            InitializeComponent();
		}

        #endregion


        #region [ Overrides ]

        protected override void OnStart(string[] arg)
	    {
            Main.Init();

	        if (Main.IsError)
	        {
	            try
	            {
	                EventLog.WriteEntry(Main.Error + ". " + Resources.ServiceStopped, System.Diagnostics.EventLogEntryType.Warning);
	            }
	            catch { }  // игнорирование ошибок записи в журнал

                // задержка для обработки ошибок и остановка службы
	            Thread t = new Thread(() =>
	            {
	                int counter = 100;

	                // Post-decrement compares 100 down to 0 as true, so the loop sleeps 101 times,
	                // about 10.1 seconds, before the stop request.
	                while (counter-- >= 0)
	                {
	                    Thread.Sleep(100);
	                }

	                // Finds this service by the ServiceName set in InitializeComponent; the stop
	                // is issued from this thread so OnStart can return first.
	                ServiceController cont = new ServiceController(ServiceName);
	                cont.Stop();
	            });
	            t.Start();

	            return;
	        }

	        // запуск обработки
	        Main.StartProcessing();
	    }

	    protected override void OnStop()
	    {
            // остановка обработки
	        Main.StopProcessing();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region [ Initialization ]

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = Resources.AppName;
        }

        #endregion
    }
}
