/*
 * Starts the process as a Windows service running FileProcessService.
 */
using System.ServiceProcess;

namespace FileProcessService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new FileProcessService());
        }
    }
}
