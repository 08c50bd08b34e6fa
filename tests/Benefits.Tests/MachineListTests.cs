using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Benefits.Core.RemoteScanner;
using Xunit;

namespace Benefits.Tests
{
    public class MachineListTests
    {
        [Fact]
        public void LoadMachineListReturnsItsCodes()
        {
            MachineList list = new MachineList();

            // An https scheme sets SSL; the port after the colon is parsed into Port.
            Assert.Equal(Errors.ERROR_SUCCESS, list.LoadMachineList("https://alpha:13568;http://beta:80"));
            Assert.Equal(2, list.Total);
            Assert.True(list.Machines[0].SSL);
            Assert.Equal("beta", list.Machines[1].Name);
            Assert.Equal(80, list.Machines[1].Port);
            Assert.Equal(Errors.ERROR_NO_ENTRIES, list.LoadMachineList(""));
            // One bad entry fails the whole list: "beta" has neither scheme nor port.
            Assert.Equal(Errors.ERROR_INVALID_FORMAT, list.LoadMachineList("https://alpha:13568;beta"));
            Assert.Equal(Errors.ERROR_INVALID_FORMAT, list.LoadMachineList("https://alpha:port"));
        }

        [Fact]
        public void UpdateMachineStatusKeepsTheListedConnection()
        {
            MachineList list = new MachineList();
            list.LoadMachineList("https://alpha:13568;http://beta:80");

            // Updates are matched by name; the listed Port and SSL are kept, so Port 1 is ignored
            // while counters such as Rdiocnt are copied.
            list.UpdateMachineStatus("alpha", new Machine() { Name = "alpha", Port = 1, Rdiocnt = 200 });
            list.UpdateMachineStatus("beta", new Machine() { Name = "beta", ErrorCode = unchecked((int)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE) });
            // A name not in the list is ignored, so Total stays 2.
            list.UpdateMachineStatus("gamma", new Machine() { Name = "gamma" });

            Assert.Equal(MachineStatus.Success, list.Machines[0].Status);
            Assert.Equal(13568, list.Machines[0].Port);
            Assert.True(list.Machines[0].SSL);
            Assert.Equal(200u, list.Machines[0].Rdiocnt);
            Assert.Equal(MachineStatus.Failed, list.Machines[1].Status);
            Assert.Equal(2, list.Total);
            Assert.Equal(1, list.TotalSuccess);
        }

        [Fact]
        public void ExportToCSVWritesAHeaderAndALinePerMachine()
        {
            MachineList list = new MachineList();
            list.LoadMachineList("https://alpha:13568");
            list.UpdateMachineStatus("alpha", new Machine() { Name = "alpha", Rdiocnt = 200, Rdcachehits_iocnt = 30, Rdextioreduce_iocnt = 20, Rdiosize_bytes = 1610612736, IOTime = 2500000 });
            string csv = "";
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma; the export must still use "." so
            // numbers do not split into extra columns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

            Assert.Equal(0, list.ExportToCSV(ref csv));
            Thread.CurrentThread.CurrentCulture = culture;

            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.Equal(lines[0].Split(',').Length, lines[1].Split(',').Length);
            // 50 = 30 cache hits + 20 read reductions.
            Assert.StartsWith("alpha,50,200,", lines[1]);
            // 1610612736 bytes = 1.5 × 2^30, written with three decimals.
            Assert.Contains(",1.500,", lines[1]);
            Assert.EndsWith(",No,2", lines[1]);
        }

        static string RunCmdLineProbe(string arguments)
        {
            // The probe executable sits beside the test assembly; off Windows it is started
            // through mono with its path quoted.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CmdLineProbe.exe");
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            ProcessStartInfo start = new ProcessStartInfo(windows ? exe : "mono", windows ? arguments : "\"" + exe + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process probe = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the probe.
                string output = probe.StandardOutput.ReadToEnd();
                probe.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void CmdLineParserReadsTheListFromLOrF()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "https://alpha:13568;\r\nhttp://beta:80;\r\n");

            // Output is "code|list"; trailing semicolons from -l and line breaks from the -f file
            // are both dropped, giving the same list.
            Assert.Equal("0|https://alpha:13568;http://beta:80", RunCmdLineProbe("-l \"https://alpha:13568;http://beta:80;\""));
            Assert.Equal("0|https://alpha:13568;http://beta:80", RunCmdLineProbe("-f \"" + file + "\""));
            // On failure the code is printed with an empty list.
            Assert.Equal(Errors.ERROR_NOT_FOUND + "|", RunCmdLineProbe("-f \"" + file + ".missing\""));
            Assert.Equal(Errors.ERROR_INVALID_FORMAT + "|", RunCmdLineProbe("-x list"));
            File.Delete(file);
        }
    }
}
