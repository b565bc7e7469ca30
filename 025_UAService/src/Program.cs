/*
 * Hands a single ServiceMain instance to the Windows service control manager through
 * ServiceBase.Run as the process entry.
 */
using System.ServiceProcess;

namespace UAService
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] 
			{ 
				new ServiceMain() 
			};
            ServiceBase.Run(ServicesToRun);
        }

    }
}
