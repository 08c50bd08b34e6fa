using System;
using System.Linq;
using Benefits.Core.RemoteScanner;
using BenefitsInterop;
using BenefitsSummary.Utils;
using IxtaNex;
using Xunit;
using Zalvodor.ViewModels;

namespace Benefits.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// Expected figures come from the one hour served for alpha: eliminated = 20 cache hits + 5
        /// read reductions + 10 write reductions = 35 of 200 I/Os, which is 17.5% and shown
        /// truncated as "17%".
        /// </summary>
        [Fact]
        public void ScanDataFillsTheDashboardFiguresAndCharts()
        {
            using (TestNetwork network = new TestNetwork())
            {
                // iotime 90061000000 reads as microseconds: 90061 s = 86400 + 3661, which is 1
                // day, 1 h, 1 min and 1 s, shown as "001 01:01:01".
                network.AddHost("alpha", "<Product code=\"7\" version=\"17170694\"/><Summary rdiocnt=\"100\"/>" + TestNetwork.Hour(2,
                    "rdiocnt=\"100\" rdcachehits_iocnt=\"20\" rdextioreduce_iocnt=\"5\" wrtiocnt=\"100\" wrtextioreduce_iocnt=\"10\" totiocnt=\"200\" "
                    + "rdiosize_bytes=\"700\" totiosize_bytes=\"1000\" sysmemsize_total_mb=\"16384\" sysmemsize_avail_mb=\"2500\" cachesize_curmem_mb=\"1024\" iotime=\"90061000000\""));
                HomeSystemOverviewViewModel viewModel = new HomeSystemOverviewViewModel();
                NetworkScanner scanner = NetworkScanner.GetInstance();
                // Results are matched by name against the scanner's own list, so it must hold the
                // same hosts the wrapper scans, in the same order.
                scanner.GetScanList().LoadMachineList("https://alpha:13568;http://missing:13568");
                scanner.DaySelection = 0;
                // The scanner is shared through GetInstance, so the handler is removed after the
                // scan to keep this view model out of later tests.
                scanner.ScanDataObtained += viewModel.NWScanner_ScanDataObtained;
                CTBDTWrapper wrapper = new CTBDTWrapper();
                wrapper.Init();
                wrapper.AddMachines("https://alpha:13568;http://missing:13568");
                // The assertions follow straight away, so all scan data has reached the view model
                // by the time StartScan returns.
                wrapper.StartScan();
                wrapper.Cleanup();
                scanner.ScanDataObtained -= viewModel.NWScanner_ScanDataObtained;

                Assert.Equal("35", viewModel.NumofTotalIOEliminated);
                Assert.Equal("17%", viewModel.TotalIOEliminatedPercent);
                Assert.Equal("25%", viewModel.ReadIOEliminatedPercent);
                Assert.Equal("10%", viewModel.WriteIOEliminatedPercent);
                // Read share of bytes: 700 of 1000 gives "70/30".
                Assert.Equal("70/30", viewModel.PercentIOReads);
                Assert.Equal("16.0 GB", viewModel.TotalRam);
                // Used memory is the cache size, 1024 MB; available is 2500 MB / 1024 = 2.44 GB.
                Assert.Equal("1.00 GB", viewModel.UsedMemAvg);
                Assert.Equal("[2.44 GB]", viewModel.AvaiMemAvg);
                Assert.Equal("001 01:01:01", viewModel.IOSAVE_Time_DDHHMMSS);
                Assert.Equal(24, viewModel.GetDataSeries(Dashboard24HrDataType.TotIOElimCount).Count);
                Assert.Equal(35, viewModel.GetDataSeries(Dashboard24HrDataType.TotIOElimCount).Sum(point => point.Value));
                Assert.Equal(1, scanner.GetScanList().TotalSuccess);
                Assert.Equal(100u, scanner.GetScanList().Machines[0].Rdiocnt);
                Assert.Equal("Network location cannot be reached", scanner.GetScanList().Machines[1].ErrorString);

                DashboardDataMgr data = DashboardDataMgr.GetInstance();
                int notified = 0;
                DashboardDataMgr.UpdateEventHandler count = (sender, e) => notified++;
                DashboardDataMgr.OnUpdatedDashboardData += count;
                Assert.True(data.DashboardDataAvailable);
                // A document with only an opening tag is rejected with the same code by both
                // loaders, and neither raises OnUpdatedDashboardData.
                Assert.Equal(61441, data.LoadReportData("<CTBenefitsSummary>"));
                Assert.Equal(61441, data.UpdateScanStatus("<ScanStatus>"));
                DashboardDataMgr.OnUpdatedDashboardData -= count;
                Assert.Equal(0, notified);
            }
        }

        [Fact]
        public void MemoryStatusFollowsTheAvailableMemory()
        {
            HomeSystemOverviewViewModel viewModel = new HomeSystemOverviewViewModel();
            DashboardDataMgr data = DashboardDataMgr.GetInstance();
            // The view model reads these fields when GetMemoryStatus is called, so setting them
            // after construction still counts.
            data.usedMemAvg = 1024;

            data.avaiMemAvg = 4096;
            Assert.Equal(DSHBrdMemoryStatus.Normal, viewModel.GetMemoryStatus());
            data.avaiMemAvg = 3000;
            Assert.Equal(DSHBrdMemoryStatus.Warning, viewModel.GetMemoryStatus());
            data.avaiMemAvg = 2000;
            Assert.Equal(DSHBrdMemoryStatus.Error, viewModel.GetMemoryStatus());
            // With nothing used the status is Normal, even at the 2000 MB that gave Error above.
            data.usedMemAvg = 0;
            Assert.Equal(DSHBrdMemoryStatus.Normal, viewModel.GetMemoryStatus());
        }

        [Fact]
        public void ProductInformationFillsProductInfoHelper()
        {
            using (TestNetwork network = new TestNetwork())
            {
                network.AddHost("localhost", "<ProductInfo><Version><Major value=\"6\"/><Minor value=\"1\"/><Build value=\"262\"/><Revision value=\"0\"/></Version>"
                    + "<License><Edition value=\"Server\"/><Type value=\"trial\"/><DaysRemaining value=\"14\"/></License>"
                    + "<Install><InstallTime value=\"2026-12-01\"/><RebootRequired value=\"1\"/><BAPhase value=\"3\"/></Install></ProductInfo>");
                CTBDTWrapper wrapper = new CTBDTWrapper();
                uint retCode;
                string productInfo = wrapper.GetProductInfo("https://localhost:13568", out retCode);

                // Each parser fills the static ProductInfoHelper, so the values asserted below
                // persist into later tests.
                Assert.Equal(0, QueryHelpers.ParseVersionInfo(productInfo));
                Assert.Equal(0, QueryHelpers.ParseLicenseInfo(productInfo));
                Assert.Equal(0, QueryHelpers.ParseInstallInfo(productInfo));
                // The four Version parts are joined as Major.Minor.Build.Revision.
                Assert.Equal("6.1.262.0", ProductInfoHelper.FullVersionNumber);
                Assert.True(ProductInfoHelper.IsTrial);
                Assert.Equal(14, ProductInfoHelper.DaysRemaining);
                Assert.Equal("Server", ProductInfoHelper.Edition);
                Assert.True(ProductInfoHelper.RebootRequired);
                Assert.True(ProductInfoHelper.IsPausedByBA());
                Assert.Equal("Your trial expires in 14 days.", new HomeSystemOverviewViewModel().DaysUntilTrialwareExpiresMessageText);
                // An empty string is a parse failure, not an empty licence.
                Assert.Equal(61441, QueryHelpers.ParseLicenseInfo(""));
            }
        }
    }
}
