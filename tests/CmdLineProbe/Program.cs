using System;
using Benefits.Core.RemoteScanner;

namespace CmdLineProbe
{
    /// <summary>
    /// Runs CmdLineParser on this process's own arguments and prints "code|list".
    /// </summary>
    class Program
    {
        static void Main()
        {
            CmdLineParser parser = new CmdLineParser();
            int ret = parser.LoadCommandLine();
            Console.Write(ret + "|" + parser.ArgMachineList);
        }
    }
}
