using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Benefits.Tests
{
    /// <summary>
    /// A folder of host files for the stand-in scanning library, named by CTBDT_NETWORK.
    /// </summary>
    public class TestNetwork : IDisposable
    {
        public string Folder { get; private set; }

        public TestNetwork()
        {
            Folder = Path.Combine(Path.GetTempPath(), "ctbdt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("CTBDT_NETWORK", Folder);
        }

        public void AddHost(string name, string content)
        {
            File.WriteAllText(Path.Combine(Folder, name + ".xml"), "<Host features=\"0x3\">" + content + "</Host>");
        }

        /// <summary>
        /// An Hour element that many hours back from now.
        /// </summary>
        public static string Hour(int hoursAgo, string counters)
        {
            string time = DateTime.UtcNow.AddHours(-hoursAgo).ToString("yyyy-MM-ddTHH:00:00Z");
            return "<Hour time=\"" + time + "\" " + counters + "/>";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CTBDT_NETWORK", null);
            Directory.Delete(Folder, true);
        }
    }
}
