/*
 * Turns two kinds of XML into dashboard data. LoadReportData loads the first HourTotals/Hour node
 * of a CTBenefitsSummary report into an HourData and computes each placard field from it through
 * CTBDTHelper. It then reads the init times and feature flags, rebuilds HourlyDataList from the
 * HourlyData/Hour nodes and notifies listeners. UpdateScanStatus builds one Machine per ScanStatus
 * Host node and hands each to NetworkScanner's scan list rather than keeping it here. The one
 * instance from GetInstance holds all report state, and the static OnUpdatedDashboardData event
 * tells subscribers to read it again.
 */
using System;
using System.Collections.Generic;
using Benefits.Core.RemoteScanner;
using System.Xml;
using BenefitsInterop;
using BenefitsSummary.IxtaNex;
using Benefits.Core;

namespace IxtaNex
{
    /// <summary>
    /// Fields are public and LoadReportData overwrites them in place, one after another. If a step
    /// throws midway, the fields already assigned keep their new values while the rest keep the
    /// previous report's values.
    /// </summary>
    public class DashboardDataMgr
    {
        #region Public Members
       
        // This is Singleton class. Need to get instance  using GetInstance call.
        public delegate void UpdateEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Static, so handlers attach without holding the instance. DashboardDataChanged raises it
        /// with a null sender and empty EventArgs, so handlers must read the new values from
        /// GetInstance rather than from the arguments.
        /// </summary>
        public static event UpdateEventHandler OnUpdatedDashboardData;

        /// <summary>
        /// Placard values, all taken from the first HourTotals/Hour node on each load; before the
        /// first load they hold 0.
        /// </summary>
        public int totalIOEliminatedPercent;
        public int readIOEliminatedPercent;
        public int writeIOEliminatedPercent;
        public int percentIOReads;
        public long ioEliminatedTotal;
        public long ioEliminatedRead;
        public long ioEliminatedWrite;
        public long totalMemorySize;
        public double ioResponseTime;

        public double ioResponseTimeMin;
        public double ioResponseTimeMax;

        public double Iops;
        public double IopsMin;
        public double IopsMax;

        public long throughputTotal;
        public long throughputPerSec;
        public long throughputPerSecMin;
        public long throughputPerSecMax;

        public long fragPreventedbyIntelliWrite;
        public long criticalFragEliminated;
        public long freeSpaceConsolidated;

        public long cacheHitIOCount;
        public long cacheHitIOSize;
        public int cacheHitPercent;

        public long avaiMemAvg;
        public long avaiMemMin;
        public long avaiMemMax;

        public long usedMemAvg;
        public long usedMemMin;
        public long usedMemMax;

        public long EnabledFeatures;

        /// <summary>
        /// These stay at DateTime.MinValue until a report load reaches the date step, then hold
        /// what CTBDTHelper returns for the TableInitTime and GMTTableInitTime nodes.
        /// </summary>
        public DateTime DBInitTimeGMT = DateTime.MinValue;
        public DateTime DBInitTimeLocal = DateTime.MinValue;

        /// <summary>
        /// One entry per HourlyData/Hour node, in document order. The same list object is cleared
        /// and refilled on each load, so a caller holding a reference sees the new contents. If an
        /// hour fails to load, the list keeps only the hours added before it.
        /// </summary>
        public List<HourlyData> HourlyDataList = new List<HourlyData>();

        /// <summary>
        /// Filled from the get_IOSave helpers on the summary hour; each HourlyData entry carries
        /// only the saved time, not the count or the percentages.
        /// </summary>
        public long IOSavedCount;
        public int IOSavedPct;
        public long IOSavedTimeUSec;
        public int IOSavedTimePct;

        public bool DashboardDataAvailable
        {
            get { return dashboardDataAvailable; }
        }
        
        #endregion
        #region Private Members
        /// <summary>
        /// Set to true only after a whole report has been read. Nothing in this class sets it back,
        /// so it stays true when a later load fails.
        /// </summary>
        private bool dashboardDataAvailable = false;
        #endregion
        /// <summary>
        /// Private, so GetInstance is the only way to obtain an object.
        /// </summary>
        private DashboardDataMgr()
        {

        }
        
        
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DashboardDataMgr GetInstance()
        {
            if (_dashboardDataMgr == null)
            {
                _dashboardDataMgr = new DashboardDataMgr();
            }
            return _dashboardDataMgr;
        }
        
        /// <summary>
        /// Public, so other code can also prompt listeners to refresh; with no subscribers it does
        /// nothing.
        /// </summary>
        public static void DashboardDataChanged()
        {
            if (OnUpdatedDashboardData != null)
            {
                OnUpdatedDashboardData(null, new EventArgs());
            }
        }


        /// <summary>
        /// Parses a benefits-summary XML into the fields and the hourly list. Returns
        /// ERROR_INVALID_FORMAT when there is no HourTotals/Hour node or a step throws, and then
        /// listeners are not told.
        /// </summary>
        public int LoadReportData(String resultXML)
        {
            int result = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the document are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(resultXML);

                // The // steps match at any depth, so HourTotals and Hour need not be direct
                // children. Returning here leaves every field and the hourly list as they were.
                XmlNodeList  hourTotalsNL = xmlDoc.SelectNodes("//CTBenefitsSummary//HourTotals//Hour");
                if (hourTotalsNL.Count == 0)
                {
                    return Errors.ERROR_INVALID_FORMAT;
                }
                // Only the first matching Hour is used as the summary; any further Hour nodes
                // under HourTotals are ignored.
                XmlNode hourTotalsNode = hourTotalsNL[0]; // summary-data

                HourData hourTotalsHD = new HourData();
                CTBDTHelper.LoadHourData(hourTotalsNode, ref hourTotalsHD);
                
                

                
                // Populate Placards Data
                totalIOEliminatedPercent = CTBDTHelper.GetTotalIOEliminatedPercent(hourTotalsHD);
                readIOEliminatedPercent = CTBDTHelper.GetReadIOEliminatedPercent(hourTotalsHD);
                writeIOEliminatedPercent = CTBDTHelper.GetWriteIOEliminatedPercent(hourTotalsHD);
                ioEliminatedTotal = CTBDTHelper.GetTotalIOEliminated(hourTotalsHD);
                ioEliminatedRead = CTBDTHelper.GetReadIOEliminated(hourTotalsHD);
                ioEliminatedWrite = CTBDTHelper.GetWriteIOEliminated(hourTotalsHD);
                totalMemorySize = CTBDTHelper.GetTotalMemorySize(hourTotalsHD);
                percentIOReads = CTBDTHelper.GetPercentIOReads(hourTotalsHD);

                ioResponseTime = CTBDTHelper.GetIOResponseTime(hourTotalsHD);
                ioResponseTimeMin = CTBDTHelper.GetIOResponseTimeMin(hourTotalsHD);
                ioResponseTimeMax = CTBDTHelper.GetIOResponseTimeMax(hourTotalsHD);


                Iops = CTBDTHelper.GetIOPS(hourTotalsHD);
                IopsMin = CTBDTHelper.GetIOPSMin(hourTotalsHD);
                IopsMax = CTBDTHelper.GetIOPSMax(hourTotalsHD);


                throughputTotal = CTBDTHelper.GetTotalThroughput(hourTotalsHD);
                throughputPerSec = CTBDTHelper.GetThroughputPerSec(hourTotalsHD);
                throughputPerSecMin = CTBDTHelper.GetThroughputPerSecMin(hourTotalsHD);
                throughputPerSecMax = CTBDTHelper.GetThroughputPerSecMax(hourTotalsHD);

                fragPreventedbyIntelliWrite = CTBDTHelper.GetFragPreventedbyIntelliWrite(hourTotalsHD);
                criticalFragEliminated = CTBDTHelper.GetCriticalFragEliminated(hourTotalsHD);
                freeSpaceConsolidated = CTBDTHelper.GetFreeSpaceConsolidated(hourTotalsHD);

                cacheHitIOCount = CTBDTHelper.GetCacheHitIOCount(hourTotalsHD);
                cacheHitIOSize = CTBDTHelper.GetCacheHitIOSize(hourTotalsHD);
                cacheHitPercent = CTBDTHelper.GetCacheHitPercent(hourTotalsHD);

                avaiMemAvg = CTBDTHelper.get_mem_avail_AVG(hourTotalsHD);
                avaiMemMin = CTBDTHelper.get_mem_avail_MIN(hourTotalsHD);
                avaiMemMax = CTBDTHelper.get_mem_avail_MAX(hourTotalsHD);

                usedMemAvg = CTBDTHelper.get_mem_used_AVG(hourTotalsHD);
                usedMemMin = CTBDTHelper.get_mem_used_MIN(hourTotalsHD);
                usedMemMax = CTBDTHelper.get_mem_used_MAX(hourTotalsHD);

                IOSavedCount = CTBDTHelper.get_IOSave_Count(hourTotalsHD);
                IOSavedPct = CTBDTHelper.get_IOSave_Pct(hourTotalsHD);
                IOSavedTimeUSec = CTBDTHelper.get_IOSave_Time_usec(hourTotalsHD);
                IOSavedTimePct = CTBDTHelper.get_IOSave_Time_Pct(hourTotalsHD);

                XmlNode datesNode = xmlDoc.SelectSingleNode("//CTBenefitsSummary//TableInitTime");
                DBInitTimeLocal = CTBDTHelper.GetDBInitTime(datesNode);
                datesNode = xmlDoc.SelectSingleNode("//CTBenefitsSummary//GMTTableInitTime");
                DBInitTimeGMT = CTBDTHelper.GetDBInitTimeGMT(datesNode);

                
                // The features value is looked up on the CTBenefitsSummary node itself, under the
                // name "features".
                datesNode = xmlDoc.SelectSingleNode("//CTBenefitsSummary");
                EnabledFeatures = CTBDTHelper.GetFeatures(datesNode, "features");

                // Cleared just before refilling, so a document with no HourlyData/Hour nodes still
                // loads successfully and leaves the list empty.
                HourlyDataList.Clear();
                XmlNodeList hourlyNodeList = xmlDoc.SelectNodes("//CTBenefitsSummary//HourlyData//Hour");
                PopulateHourlyData(hourlyNodeList);
                dashboardDataAvailable = true;
            }
            catch
            {
                // Any exception ends up here, from malformed XML in LoadXml to a failing
                // CTBDTHelper call. The fields assigned before it keep their new values.
                result = Errors.ERROR_INVALID_FORMAT;
            }
            // Listeners are notified only when the whole report was read.
            if (result == 0)
            {
                DashboardDataChanged();
            }
            return result;
        }


        // Populate Status Grid. 
        public int UpdateScanStatus(String statusXML)
        {
            int result = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(statusXML);
                // When there are no Host nodes, or the status fails to load, this returns
                // ERROR_INVALID_FORMAT. Each host is handled on its own, and UpdateMachineStatus
                // catches its own errors, so one bad host does not stop the rest.
                XmlNodeList SNL = xmlDoc.SelectNodes("//ScanStatus//Host");
                if (SNL.Count == 0)
                {
                    return Errors.ERROR_INVALID_FORMAT;
                }
                // Hosts are handed on in document order, one call per Host node.
                foreach (XmlNode node in SNL)
                {
                    UpdateMachineStatus(node);
                }
            }
            catch
            {
                result = Errors.ERROR_INVALID_FORMAT;
            }
            return result;
        }

        // Update Product's fields of MainDashboardData
        void UpdateProductData(XmlNode productNode, ref Machine myMac)
        {
            // Both attributes are read from the product node; a missing or non-numeric value
            // becomes 0.
            myMac.ProductCode = XmlHelper.GetXmlUInt32Attribute(productNode, "code");
            myMac.ProductVer = XmlHelper.GetXmlUInt32Attribute(productNode, "version");
        }

        // Update Summary's fields of MainDashBoard
        void UpdateSummaryData(XmlNode SummaryNode, ref Machine myMac)
        {
            // Every value is an attribute of the summary node. A missing, negative or non-numeric
            // attribute becomes 0, so it cannot be told apart from a real zero.
            myMac.ProductStatus = XmlHelper.GetXmlUInt32Attribute(SummaryNode, "productstatus");
            myMac.DriverStatus = XmlHelper.GetXmlUInt32Attribute(SummaryNode, "driverstatus");
            myMac.SystemStatus = XmlHelper.GetXmlUInt32Attribute(SummaryNode, "systemstatus");

            myMac.Cachesize_curmem_mb = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "cachesize_curmem_mb");
            myMac.Cachesize_curmem_mb_min = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "cachesize_curmem_mb_min");
            myMac.Cachesize_curmem_mb_max = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "cachesize_curmem_mb_max");

            myMac.Sysmemsize_total_mb = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "sysmemsize_total_mb");
            myMac.Sysmemsize_avail_mb = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "sysmemsize_avail_mb");
            myMac.Rdiocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdiocnt");
            myMac.Rdiotime_usecs = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdiotime_usecs");
            myMac.Rdiosize_bytes = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdiosize_bytes");
            myMac.Rdcachehits_iocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdcachehits_iocnt");
            myMac.Rdcachehits_bytes = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdcachehits_bytes");
            myMac.Rdextioreduce_iocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "rdextioreduce_iocnt");

            myMac.Wrtiocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "wrtiocnt");
            myMac.Wrtiotime_usecs = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "wrtiotime_usecs");
            myMac.Wrtiosize_bytes = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "wrtiosize_bytes");
            myMac.Wrtcachehits_iocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "wrtcachehits_iocnt");
            myMac.Wrtextioreduce_iocnt = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "wrtextioreduce_iocnt");
            myMac.IOTime = XmlHelper.GetXmlUInt64Attribute(SummaryNode, "iotime");

        }

        // Update Machine Status
        void UpdateMachineStatus(XmlNode statusNode)
        {
            try
            {
                // A new Machine is built on each call, so any field this status does not set stays
                // at the Machine default.
                Machine newMachine = new Machine();
                String name = XmlHelper.GetXmlAttribute(statusNode, "Name");
                newMachine.Name = name;

                // A missing or unparsable Status attribute reads as 0. That counts as success
                // below and lets the product and summary children be parsed.
                newMachine.ErrorCode = XmlHelper.GetXmlInt32Attribute(statusNode, "Status");

                newMachine.ErrorString = CTBDTWrapper.GetErrorMessage(newMachine.ErrorCode);

                // remove control characters and extra space
                newMachine.ErrorString = newMachine.ErrorString.Replace("\r\n", "").Trim();

                // populate other data
                if (newMachine.ErrorCode == 0)
                {
                    foreach (XmlNode dataNode in statusNode.ChildNodes)
                    {
                        // Names are compared in lower case, so Product and PRODUCT both match.
                        // Repeated product or summary children are each applied in order, so the
                        // last one wins.
                        if (dataNode.Name.ToLower() == "product")
                        {
                            UpdateProductData(dataNode, ref newMachine);
                        }
                        if (dataNode.Name.ToLower() == "summary")
                        {
                            UpdateSummaryData(dataNode, ref newMachine);
                        }
                    }
                }
                // An exception anywhere above, including in the message lookup, is swallowed by
                // the catch, and this host then never reaches the scan list.
                NetworkScanner.GetInstance().GetScanList().UpdateMachineStatus(name, newMachine);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Appends hours in document order. An exception from one hour is not caught here and
        /// reaches LoadReportData's catch, leaving the hours added so far in the list.
        /// </summary>
        void PopulateHourlyData(XmlNodeList hourlyNodeList)
        {
            foreach (XmlNode hourNode in hourlyNodeList)
            {
                AddSingleHour(hourNode);
            }
        }

        /// <summary>
        /// Builds one list entry from a subset of the summary metrics; minimum and maximum values
        /// are not kept per hour. A fresh HourData per call keeps one hour's values from carrying
        /// into the next.
        /// </summary>
        void AddSingleHour(XmlNode hourNode)
        {
            HourlyData hData = new HourlyData();
            HourData h = new HourData();
            CTBDTHelper.LoadHourData(hourNode, ref h);
            
            hData.readIOEliminatedPercent = CTBDTHelper.GetReadIOEliminatedPercent(h);
            hData.writeIOEliminatedPercent = CTBDTHelper.GetWriteIOEliminatedPercent(h);
            hData.IOEliminatedTotal = CTBDTHelper.GetTotalIOEliminated(h);
            hData.ioEliminatedRead = CTBDTHelper.GetReadIOEliminated(h);
            hData.ioEliminatedWrite = CTBDTHelper.GetWriteIOEliminated(h);
            hData.ioResponseTime = CTBDTHelper.GetIOResponseTime(h);

            hData.availMemAvg = CTBDTHelper.get_mem_avail_AVG(h);
            hData.usedMemAvg = CTBDTHelper.get_mem_used_AVG(h);
            hData.fragPreventedbyIntelliWrite = CTBDTHelper.GetFragPreventedbyIntelliWrite(h);
            hData.percentIOReads = CTBDTHelper.GetPercentIOReads(h);
            hData.throughputTotal = CTBDTHelper.GetTotalThroughput(h);

            hData.throughputPerSec = CTBDTHelper.GetThroughputPerSec(h);

           
            hData.cacheHitIOCount = CTBDTHelper.GetCacheHitIOCount(h); 
            hData.cacheHitIOSize = CTBDTHelper.GetCacheHitIOSize(h);            


            hData.iops = CTBDTHelper.GetIOPS(h);

            hData.iosSavedUSec = CTBDTHelper.get_IOSave_Time_usec(h);
            HourlyDataList.Add(hData);


        }
        
        
        /// <summary>
        /// Backing field for the one instance; null until GetInstance is first called.
        /// </summary>
        private static DashboardDataMgr _dashboardDataMgr = null;

    }
}
