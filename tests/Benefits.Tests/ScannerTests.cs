/*
 * Runs scans and queries through CTBDTWrapper against host files that TestNetwork writes, then
 * checks the results with XPath. Scan records progress and data events from the shared
 * NetworkScanner. Those events must arrive before StartScan returns, in "done/total" then "data"
 * order. Handlers are attached before the scan starts and removed in a finally block, so nothing
 * stays subscribed to the singleton for later tests. Each test disposes its own TestNetwork, which
 * removes its host files.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Benefits.Core.RemoteScanner;
using BenefitsInterop;
using Xunit;

namespace Benefits.Tests
{
    public class ScannerTests
    {
        /// <summary>
        /// Host body with a Summary of rdiocnt 200; the status XML echoes this 200, while hour
        /// totals add up only the Hour elements.
        /// </summary>
        const string ALPHA = "<Product code=\"7\" version=\"17170694\"/><Summary rdiocnt=\"200\" rdcachehits_iocnt=\"30\"/>";

        /// <summary>
        /// Scans the list through the wrapper and returns the ScanDataObtained arguments.
        /// </summary>
        static ScanDataEventArgs Scan(string machineList, int daySelection, List<string> progress)
        {
            // Stays null unless ScanDataObtained fires before Scan returns; callers then
            // dereference it without a check.
            ScanDataEventArgs scanData = null;
            // GetInstance hands back one shared scanner, which is why the handlers below are
            // detached after every scan.
            NetworkScanner scanner = NetworkScanner.GetInstance();
            // With two hosts this adds "1/2" and then "2/2".
            NetworkScanner.UpdateDelegate onProgress = (s, e) => progress.Add(e.Completed + "/" + e.Total);
            EventHandler<ScanDataEventArgs> onData = (s, e) => { progress.Add("data"); scanData = e; };
            scanner.ProgressChanged += onProgress;
            scanner.ScanDataObtained += onData;
            // Must be set before StartScan; the tests use 0 for all hours, 1 for hours about a day
            // back and 2 to also reach 72 hours back.
            scanner.DaySelection = daySelection;
            CTBDTWrapper wrapper = new CTBDTWrapper();
            try
            {
                // A nonzero code fails the test here, and the finally block still cleans up.
                Assert.Equal(0u, wrapper.Init());
                Assert.Equal(0u, wrapper.AddMachines(machineList));
                Assert.Equal(0u, wrapper.StartScan());
            }
            finally
            {
                wrapper.Cleanup();
                scanner.ProgressChanged -= onProgress;
                scanner.ScanDataObtained -= onData;
            }
            return scanData;
        }

        /// <summary>
        /// Returns the value of the first node that matches, or null if nothing matches; with an
        /// attribute path that value is the attribute's text.
        /// </summary>
        static string Value(string xml, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode node = doc.SelectSingleNode(xpath);
            return node == null ? null : node.Value;
        }

        [Fact]
        public void ScanOfReachableAndUnreachableHostGivesProgressThenResultAndStatus()
        {
            using (TestNetwork network = new TestNetwork())
            {
                network.AddHost("alpha", ALPHA + TestNetwork.Hour(2, "rdiocnt=\"100\"") + TestNetwork.Hour(3, "rdiocnt=\"50\""));
                List<string> progress = new List<string>();

                // No file exists for "missing", so that host counts as unreachable while alpha
                // still scans.
                ScanDataEventArgs data = Scan("https://alpha:13568;http://missing:13568", 0, progress);

                Assert.Equal(new[] { "1/2", "2/2", "data" }, progress);
                // 100 from hour 2 plus 50 from hour 3 gives 150.
                Assert.Equal("150", Value(data.xmlResult, "//CTBenefitsSummary/HourTotals/Hour/rdiocnt/@value"));
                // Comes from the features attribute that AddHost puts on every host.
                Assert.Equal("0x3", Value(data.xmlResult, "//CTBenefitsSummary/features/@value"));
                Assert.Equal("0", Value(data.xmlStatus, "//ScanStatus/Host[@Name='alpha']/@Status"));
                Assert.Equal("200", Value(data.xmlStatus, "//ScanStatus/Host[@Name='alpha']/Summary/@rdiocnt"));
                // The error code is a uint, and the status XML writes it as a signed int, so it is
                // cast the same way.
                Assert.Equal(unchecked((int)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE).ToString(), Value(data.xmlStatus, "//ScanStatus/Host[@Name='missing']/@Status"));
            }
        }

        [Fact]
        public void DaySelectionCountsOnlyTheHoursInRange()
        {
            using (TestNetwork network = new TestNetwork())
            {
                network.AddHost("alpha", ALPHA + TestNetwork.Hour(2, "rdiocnt=\"100\"") + TestNetwork.Hour(72, "rdiocnt=\"50\""));

                ScanDataEventArgs lastDay = Scan("https://alpha:13568", 1, new List<string>());
                ScanDataEventArgs lastWeek = Scan("https://alpha:13568", 2, new List<string>());

                // With selection 1 only the hour 2 hours back counts, so the total is 100;
                // selection 2 adds the 50 from 72 hours back, giving 150.
                Assert.Equal("100", Value(lastDay.xmlResult, "//HourTotals/Hour/rdiocnt/@value"));
                Assert.Equal("150", Value(lastWeek.xmlResult, "//HourTotals/Hour/rdiocnt/@value"));
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(lastWeek.xmlResult);
                Assert.Equal(24, doc.SelectNodes("//HourlyData/Hour").Count);
                // The table starts 72 hours back, truncated to the hour and written without a
                // trailing Z.
                Assert.Equal(DateTime.UtcNow.AddHours(-72).ToString("yyyy-MM-ddTHH:00:00"), Value(lastWeek.xmlResult, "//GMTTableInitTime/@value"));
            }
        }

        [Fact]
        public void ManagementServerListsItsHosts()
        {
            using (TestNetwork network = new TestNetwork())
            {
                network.AddHost("vmc", "<Managed Name=\"alpha\" Port=\"13568\" SSL=\"1\"/><Managed Name=\"beta\" Port=\"80\" SSL=\"0\"/>");
                CTBDTWrapper wrapper = new CTBDTWrapper();
                uint retCode;

                string hosts = wrapper.VMCGetManagedMachineList("https://vmc:443", out retCode);
                wrapper.VMCGetManagedMachineList("https://nowhere:443", out uint unreachable);

                Assert.Equal(0u, retCode);
                // Each Managed entry comes back as a Host element with the same attributes, in the
                // same order.
                Assert.Equal("<HostSystems><Host Name=\"alpha\" Port=\"13568\" SSL=\"1\" /><Host Name=\"beta\" Port=\"80\" SSL=\"0\" /></HostSystems>", hosts);
                Assert.Equal((uint)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE, unreachable);
            }
        }

        [Fact]
        public void ProductInformationComesFromTheHostOrAnErrorCode()
        {
            using (TestNetwork network = new TestNetwork())
            {
                network.AddHost("alpha", "<ProductInfo><Version><Major value=\"6\"/></Version></ProductInfo>");
                network.AddHost("beta", ALPHA);
                CTBDTWrapper wrapper = new CTBDTWrapper();
                uint retCode, noInfo;

                string info = wrapper.GetProductInfo("https://alpha:13568", out retCode);
                wrapper.GetProductInfo("https://beta:13568", out noInfo);

                Assert.Equal(0u, retCode);
                Assert.Equal("6", Value(info, "//Version//Major/@value"));
                // Beta's file has no ProductInfo element, so the call reports CT_ERROR_NOTFOUND.
                Assert.Equal((uint)CTBDTErrors.CT_ERROR_NOTFOUND, noInfo);
            }
        }
    }
}
