/*
 * Holds per-hour storage and memory statistics read from XML attributes, plus static helpers that
 * turn them into report figures. LoadHourData copies one attribute of an XML node into each
 * HourData field, and the CTBDTHelper getters then read only from that filled object: some pass a
 * field through, some add counts together, some compute integer percentages that return 0 when the
 * denominator is zero, and some divide by 1000.0. LoadHourData should return 0 before the getters'
 * results are used, since a failed load can leave fields partly filled. HourlyData is a separate
 * holder whose properties convert raw values into GB, MB per second or seconds; no code here
 * writes to it. Two further helpers parse a "value" attribute into a DateTime, giving
 * DateTime.MinValue when the text does not parse.
 */
using System;
using System.Xml;
using Benefits.Core.RemoteScanner;
using IxtaNex;

namespace IxtaNex
{
    /// <summary>
    /// Public fields keep raw values, while the read-only properties compute a converted value on
    /// every read, so they always reflect the current field contents.
    /// </summary>
    public class HourlyData
    {
        /// <summary>
        /// The divisor 1024.0 is a double, so the fraction is kept: 8192 gives 8.0 and 1536 gives
        /// 1.5.
        /// </summary>
        public double AvailMemGB
        {
            get
            {
                return availMemAvg / 1024.0;
            }
        }
        /// <summary>
        /// Same conversion as AvailMemGB, applied to usedMemAvg: 2048 gives 2.0.
        /// </summary>
        public double UsedMemGB
        {
            get
            {
                return usedMemAvg / 1024.0;
            }
        }
        public long IOEliminatedTotal;

        public int readIOEliminatedPercent;

        public long ioEliminatedRead;

        public int writeIOEliminatedPercent;

        public long ioEliminatedWrite;

        public long availMemAvg;

        public long usedMemAvg;

        public int percentIOReads;        
        
        public long fragPreventedbyIntelliWrite;

        public double ioResponseTime;

        public long throughputTotal;

        /// <summary>
        /// The divisor is built entirely from doubles, so it cannot overflow as a long product;
        /// 1073741824 gives 1.0 and 536870912 gives 0.5.
        /// </summary>
        public double ThroughputTotalGB
        {
            get 
            {
                return throughputTotal / (1024.0 *1024.0 *1024.0);
            }
        }

        public long throughputPerSec;

        /// <summary>
        /// Divides by 1048576.0, so 5242880 gives 5.0 and 524288 gives 0.5.
        /// </summary>
        public double ThroughputMBPerSec
        {
            get 
            {
                return throughputPerSec / (1024.0 * 1024.0);
            }
        }

        public long cacheHitIOCount;

        public long cacheHitIOSize;

        /// <summary>
        /// Same scale as ThroughputTotalGB: a cacheHitIOSize of 2147483648 gives 2.0.
        /// </summary>
        public double CacheHitIOSizeGB
        {
            get
            {
                return cacheHitIOSize / (1024.0 * 1024.0 * 1024.0);
            }
        }

        public double iops;

        public long iosSavedUSec;

        /// <summary>
        /// 1000 * 1000.0 is a double, so the division keeps the fraction: 2500000 gives 2.5.
        /// </summary>
        public double IOSavedSec
        {
            get
            {
                return (iosSavedUSec / (1000 * 1000.0));
            }
        }


    }
}

namespace BenefitsSummary.IxtaNex
{
    /// <summary>
    /// data structure for hour/day data
    /// DO NOT CHANGE VARIABLE NAMES, THEY MUST MATCH XML TAGNAMES /ATTRIBUTE NAMES
    /// </summary>
    public class HourData  
    {
        /// <summary>
        /// Every field except EnabledFeatures is assigned by LoadHourData from the XML attribute
        /// spelled exactly like the field, so renaming a field without changing its string in
        /// LoadHourData breaks that pairing.
        /// </summary>
        public long fragspreventcnt;
        public long fragspreventbytes;

        /// <summary>
        /// The count fields are returned unchanged by GetCriticalFragEliminated and
        /// GetFreeSpaceConsolidated; no getter here reads the byte fields or the _jit fields.
        /// </summary>
        public long fragselimcnt;
        public long fragselimbytes;
        public long fragselimcnt_jit;
        public long fragselimbytes_jit;
        public long freespaceselimcnt;
        public long freespaceselimbytes;
        public long freereclaimbytes;

        /// <summary>
        /// cachesize_curmem_mb and its _min and _max fields are what the get_mem_used_* getters
        /// return.
        /// </summary>
        public long cachesize_total_mb;
        public long cachesize_maxmem_mb;
        public long cachesize_curmem_mb;
        public long cachesize_curmem_mb_min;
        public long cachesize_curmem_mb_max;

        public long cachesize_disks_mb;

        /// <summary>
        /// sysmemsize_total_mb feeds GetTotalMemorySize and the three avail fields feed
        /// get_mem_avail_*; all are passed through without unit conversion.
        /// </summary>
        public long sysmemsize_total_mb;
        public long sysmemsize_avail_mb;
        public long sysmemsize_avail_mb_min;
        public long sysmemsize_avail_mb_max;

        /// <summary>
        /// rdiocnt is the denominator of GetReadIOEliminatedPercent, and rdiosize_bytes is the
        /// denominator of GetCacheHitPercent and the numerator of GetPercentIOReads.
        /// </summary>
        public long rdiocnt;
        public long rdiotime_usecs;
        public long rdiosize_bytes;

        /// <summary>
        /// Read cache-hit counts are counted as eliminated reads by GetReadIOEliminated and
        /// GetTotalIOEliminated.
        /// </summary>
        public long rdcachehits_iocnt;
        public long rdcachehits_bytes;

        public long rdextioreduce_iocnt;
        public long rdextioreduce_bytes;

        public long rdqueuedepth;
        public long rdsplitios;

        /// <summary>
        /// wrtiocnt is the denominator of GetWriteIOEliminatedPercent.
        /// </summary>
        public long wrtiocnt;
        public long wrtiotime_usecs;
        public long wrtiosize_bytes;

        /// <summary>
        /// No getter here reads the write cache-hit fields.
        /// </summary>
        public long wrtcachehits_iocnt;
        public long wrtcachehits_bytes;

        public long wrtextioreduce_iocnt;
        public long wrtextioreduce_bytes;

        public long wrtqueuedepth;
        public long wrtsplitios;

        /// <summary>
        /// totiocnt is the denominator of GetTotalIOEliminatedPercent, and totiosize_bytes is both
        /// GetTotalThroughput and the denominator of GetPercentIOReads.
        /// </summary>
        public long totiocnt;
        public long totiotime_usecs;
        public long totiosize_bytes;

        public long totcachehits_iocnt;
        public long totcachehits_bytes;

        public long totextioreduce_iocnt;
        public long totextioreduce_bytes;

        public long totqueuedepth;
        public long totsplitios;

        /// <summary>
        /// The iops and iort averages, minimums and maximums are divided by 1000.0 in their
        /// getters, while the bpsec values are returned unscaled.
        /// </summary>
        public long totavgiops;
        public long totavgbpsec;
        public long totavgiort;
        public long totavgphyiort;
        public long totavgqueuedepth;
        public long totavgsplitios;
        public long totavgrdiopct;

        public long totminiops;
        public long totminbpsec;
        public long totminiort;
        public long totminphyiort;
        public long totminqueuedepth;
        public long totminsplitios;
        public long totminrdiopct;

        public long totmaxiops;
        public long totmaxbpsec;
        public long totmaxiort;
        public long totmaxphyiort;
        public long totmaxqueuedepth;
        public long totmaxsplitios;
        public long totmaxrdiopct;

        /// <summary>
        /// iocnt, iotime, iocntpct and iotimepct feed the get_IOSave_* getters; iosize and
        /// iosizepct are not read by any getter here.
        /// </summary>
        public long iocnt;
        public long iotime;
        public long iosize;
        public long iocntpct;
        public long iotimepct;
        public long iosizepct;
		/// <summary>
		/// This field is the one exception to the naming rule: LoadHourData fills it from the
		/// attribute named features, and does so through GetXmlInt64AttributeHex rather than
		/// GetXmlInt64Attribute.
		/// </summary>
		public long EnabledFeatures;
    }

    /// <summary>
    /// utility methods to handle XMl version of CTBDT data
    /// </summary>
    public class CTBDTHelper 
    {

        /// <summary>
        /// load hourly data of XMl version of CTBDT data
        /// </summary>
        /// <param name="hourNode"></param>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int LoadHourData(XmlNode hourNode, ref HourData hour)
        {
            // Returns 0 on success and ERROR_INVALID_FORMAT if any read throws, including when hour
            // is null. Fields are filled in order, so after a failure those assigned before the
            // failing attribute hold new values and the rest keep whatever they held before.
            int err = 0;
            // One try block covers every read, so the first read that throws skips all attributes
            // after it, including features, which is read last.
            try
            {
                hour.fragspreventcnt = XmlHelper.GetXmlInt64Attribute(hourNode, "fragspreventcnt");
                hour.fragspreventbytes = XmlHelper.GetXmlInt64Attribute(hourNode, "fragspreventbytes");

                hour.fragselimcnt = XmlHelper.GetXmlInt64Attribute(hourNode, "fragselimcnt");
                hour.fragselimbytes = XmlHelper.GetXmlInt64Attribute(hourNode, "fragselimbytes");
                hour.fragselimcnt_jit = XmlHelper.GetXmlInt64Attribute(hourNode, "fragselimcnt_jit");
                hour.fragselimbytes_jit = XmlHelper.GetXmlInt64Attribute(hourNode, "fragselimbytes_jit");
                hour.freespaceselimcnt = XmlHelper.GetXmlInt64Attribute(hourNode, "freespaceselimcnt");
                hour.freespaceselimbytes = XmlHelper.GetXmlInt64Attribute(hourNode, "freespaceselimbytes");

                hour.freereclaimbytes = XmlHelper.GetXmlInt64Attribute(hourNode, "freereclaimbytes");

                hour.cachesize_total_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_total_mb");
                hour.cachesize_maxmem_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_maxmem_mb");
                hour.cachesize_curmem_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_curmem_mb");
                hour.cachesize_curmem_mb_min = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_curmem_mb_min");
                hour.cachesize_curmem_mb_max = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_curmem_mb_max");

                hour.cachesize_disks_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "cachesize_disks_mb");

                hour.sysmemsize_total_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "sysmemsize_total_mb");
                hour.sysmemsize_avail_mb = XmlHelper.GetXmlInt64Attribute(hourNode, "sysmemsize_avail_mb");
                hour.sysmemsize_avail_mb_min = XmlHelper.GetXmlInt64Attribute(hourNode, "sysmemsize_avail_mb_min");
                hour.sysmemsize_avail_mb_max = XmlHelper.GetXmlInt64Attribute(hourNode, "sysmemsize_avail_mb_max");

                hour.rdiocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "rdiocnt");
                hour.rdiotime_usecs = XmlHelper.GetXmlInt64Attribute(hourNode, "rdiotime_usecs");
                hour.rdiosize_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "rdiosize_bytes");

                hour.rdcachehits_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "rdcachehits_iocnt");
                hour.rdcachehits_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "rdcachehits_bytes");

                hour.rdextioreduce_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "rdextioreduce_iocnt");
                hour.rdextioreduce_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "rdextioreduce_bytes");

                hour.rdqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "rdqueuedepth");
                hour.rdsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "rdsplitios");

                hour.wrtiocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtiocnt");
                hour.wrtiotime_usecs = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtiotime_usecs");
                hour.wrtiosize_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtiosize_bytes");

                hour.wrtcachehits_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtcachehits_iocnt");
                hour.wrtcachehits_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtcachehits_bytes");

                hour.wrtextioreduce_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtextioreduce_iocnt");
                hour.wrtextioreduce_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtextioreduce_bytes");

                hour.wrtqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtqueuedepth");
                hour.wrtsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "wrtsplitios");

                hour.totiocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "totiocnt");
                hour.totiotime_usecs = XmlHelper.GetXmlInt64Attribute(hourNode, "totiotime_usecs");
                hour.totiosize_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "totiosize_bytes");

                hour.totcachehits_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "totcachehits_iocnt");
                hour.totcachehits_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "totcachehits_bytes");
                hour.totextioreduce_iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "totextioreduce_iocnt");
                hour.totextioreduce_bytes = XmlHelper.GetXmlInt64Attribute(hourNode, "totextioreduce_bytes");

                hour.totqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "totqueuedepth");
                hour.totsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "totsplitios");

                hour.totavgiops = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgiops");
                hour.totavgbpsec = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgbpsec");
                hour.totavgiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgiort");
                hour.totavgphyiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgphyiort");
                hour.totavgqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgqueuedepth");
                hour.totavgsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgsplitios");
                hour.totavgrdiopct = XmlHelper.GetXmlInt64Attribute(hourNode, "totavgrdiopct");

                hour.totminiops = XmlHelper.GetXmlInt64Attribute(hourNode, "totminiops");
                hour.totminbpsec = XmlHelper.GetXmlInt64Attribute(hourNode, "totminbpsec");
                hour.totminiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totminiort");
                hour.totminphyiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totminphyiort");
                hour.totminqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "totminqueuedepth");
                hour.totminsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "totminsplitios");
                hour.totminrdiopct = XmlHelper.GetXmlInt64Attribute(hourNode, "totminrdiopct");

                hour.totmaxiops = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxiops");
                hour.totmaxbpsec = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxbpsec");
                hour.totmaxiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxiort");
                hour.totmaxphyiort = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxphyiort");
                hour.totmaxqueuedepth = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxqueuedepth");
                hour.totmaxsplitios = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxsplitios");
                hour.totmaxrdiopct = XmlHelper.GetXmlInt64Attribute(hourNode, "totmaxrdiopct");

                hour.iocnt = XmlHelper.GetXmlInt64Attribute(hourNode, "iocnt");
                hour.iotime = XmlHelper.GetXmlInt64Attribute(hourNode, "iotime");
                hour.iosize = XmlHelper.GetXmlInt64Attribute(hourNode, "iosize");
                hour.iocntpct = XmlHelper.GetXmlInt64Attribute(hourNode, "iocntpct");
                hour.iotimepct = XmlHelper.GetXmlInt64Attribute(hourNode, "iotimepct");
                hour.iosizepct = XmlHelper.GetXmlInt64Attribute(hourNode, "iosizepct");
				// Read with the Hex variant of the attribute reader, unlike every other field.
				hour.EnabledFeatures = XmlHelper.GetXmlInt64AttributeHex(hourNode, "features");
            }
            catch
            {
                // The exception itself is discarded; callers learn only that the load failed, not
                // which attribute caused it.
                err = Errors.ERROR_INVALID_FORMAT;
            }
            return err;
        }

        /// <summary>
        /// get total IO eliminated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetTotalIOEliminated(HourData hour)
        {
            // The sum uses read cache hits, read extent reductions and write extent reductions;
            // wrtcachehits_iocnt and totcachehits_iocnt are not part of it. Example: 100 + 50 + 30
            // gives 180.
            return hour.rdcachehits_iocnt + hour.rdextioreduce_iocnt + hour.wrtextioreduce_iocnt;            
        }

        /// <summary>
        /// Get Total IO eliminated %
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetTotalIOEliminatedPercent(HourData hour)
        {
            long ioEliminated = 0;
            // Guards the division below, so an hour with no recorded I/O reports 0 percent instead
            // of throwing DivideByZeroException.
            if (0 == hour.totiocnt)
            {
                return 0;
            }
            else
            {
                ioEliminated = GetTotalIOEliminated(hour);
                // Multiplying by 100 before dividing keeps precision in long arithmetic, and the
                // division truncates: 180 of 400 gives 18000 / 400 = 45, and 1 of 3 gives 33.
                return (int)(ioEliminated * 100 / hour.totiocnt);
            }

        }

        /// <summary>
        /// Read IO Eliminated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetReadIOEliminated(HourData hour)
        {
            // Shares its two terms with GetTotalIOEliminated, which adds the write extent
            // reductions on top.
            return hour.rdcachehits_iocnt + hour.rdextioreduce_iocnt;
        }

        /// <summary>
        /// Read IO Eliminated Percent
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetReadIOEliminatedPercent(HourData hour)
        {
            long ioEliminated = 0;
            // A zero read count returns 0 rather than dividing by zero.
            if (0 == hour.rdiocnt)
            {
                return 0;
            }
            else
            {
                ioEliminated = GetReadIOEliminated(hour);
                // Example: 30 cache hits plus 20 extent reductions over an rdiocnt of 200 gives
                // 5000 / 200 = 25.
                return (int)(ioEliminated * 100 / hour.rdiocnt);
            }

        }

        /// <summary>
        /// Write IO Eliminated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetWriteIOEliminated(HourData hour)
        {
            // Only write extent reductions count here; write cache hits are not added.
            return hour.wrtextioreduce_iocnt;
        }

        /// <summary>
        /// Write IO Eliminated percent
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetWriteIOEliminatedPercent(HourData hour)
        {
            long ioEliminated = 0;
            // A zero write count returns 0 rather than dividing by zero.
            if (0 == hour.wrtiocnt)
            {
                return 0;
            }
            else
            {
                ioEliminated = GetWriteIOEliminated(hour);
                // Example: 15 eliminated writes over a wrtiocnt of 60 gives 1500 / 60 = 25; 1 of 6
                // truncates to 16.
                return (int)(ioEliminated * 100 / hour.wrtiocnt);
            }

        }

        /// <summary>
        /// Total Memory Size
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetTotalMemorySize(HourData hour)
        {
            // Returns the stored value with no unit conversion.
            return hour.sysmemsize_total_mb;
        }

        /// <summary>
        /// Percent IO Reads
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetPercentIOReads(HourData hour)
        {
            // The ratio is computed on bytes, not on I/O counts, and a zero byte total returns 0.
            if (0 == hour.totiosize_bytes)
            {
                return 0;
            }
            // Example: 3000 read bytes of 12000 total gives 300000 / 12000 = 25. Multiplying by
            // 100 first means the rdiosize_bytes value must stay below long.MaxValue / 100.
            return (int)(hour.rdiosize_bytes * 100 / hour.totiosize_bytes);
        }

        /// <summary>
        /// IO response time
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static double GetIOResponseTime(HourData hour)
        {
            // Divides the stored average by 1000.0 keeping the fraction: 2500 gives 2.5.
            return (hour.totavgiort) / 1000.0;
        }

        /// <summary>
        /// Same scaling as GetIOResponseTime, applied to the minimum.
        /// </summary>
        public static double GetIOResponseTimeMin(HourData hour)
        {
            return (hour.totminiort) / 1000.0;
        }

        /// <summary>
        /// Same scaling as GetIOResponseTime, applied to the maximum.
        /// </summary>
        public static double GetIOResponseTimeMax(HourData hour)
        {
            return (hour.totmaxiort) / 1000.0;
        }


        /// <summary>
        /// IOPS in thosands
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static double GetIOPS(HourData hour)
        {
            // Example: a totavgiops of 12345 gives 12.345.
            return (hour.totavgiops) / 1000.0;
        }

        /// <summary>
        /// Same scaling as GetIOPS, applied to the minimum.
        /// </summary>
        public static double GetIOPSMin(HourData hour)
        {
            return (hour.totminiops) / 1000.0;
        }

        /// <summary>
        /// Same scaling as GetIOPS, applied to the maximum.
        /// </summary>
        public static double GetIOPSMax(HourData hour)
        {
            return (hour.totmaxiops) / 1000.0;
        }

        /// <summary>
        /// Throughput in bytes
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetTotalThroughput(HourData hour)
        {
            // The same field GetPercentIOReads divides by.
            return (hour.totiosize_bytes);
        }



        /// <summary>
        /// Throughput/sec in bytes/sec
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetThroughputPerSec(HourData hour)
        {
            // Returned unscaled, unlike the IOPS and response-time getters.
            return hour.totavgbpsec;
        }

        /// <summary>
        /// Minimum counterpart of GetThroughputPerSec, also unscaled.
        /// </summary>
        public static long GetThroughputPerSecMin(HourData hour)
        {
            return hour.totminbpsec;
        }

        /// <summary>
        /// Maximum counterpart of GetThroughputPerSec, also unscaled.
        /// </summary>
        public static long GetThroughputPerSecMax(HourData hour)
        {
            return hour.totmaxbpsec;
        }

        /// <summary>
        /// Fragmentation Prevented by Intelliwrite
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetFragPreventedbyIntelliWrite(HourData hour)
        {
            // Returns the count field; fragspreventbytes is not used here.
            return hour.fragspreventcnt;
        }

        /// <summary>
        /// Critical fragmentation eliminated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetCriticalFragEliminated(HourData hour)
        {
            // Returns the count field; the byte and _jit variants are not used here.
            return hour.fragselimcnt;
        }

        /// <summary>
        /// FreeSpace Consolidated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetFreeSpaceConsolidated(HourData hour)
        {
            // Returns the count field; freespaceselimbytes is not used here.
            return hour.freespaceselimcnt;
        }

        /// <summary>
        /// CacheHit IO eliminated
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetCacheHitIOCount(HourData hour)
        {
            // Only read cache hits are returned; write cache hits are not added in.
            return hour.rdcachehits_iocnt;
        }

        /// <summary>
        /// CacheHit size
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long GetCacheHitIOSize(HourData hour)
        {
            // This byte count is also the numerator of GetCacheHitPercent.
            return hour.rdcachehits_bytes;
        }

        /// <summary>
        /// CacheHit %
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int GetCacheHitPercent(HourData hour)
        {
            // Like GetPercentIOReads this ratio is by bytes, and a zero read byte total returns 0.
            if (0 == hour.rdiosize_bytes)
            {
                return 0;
            }
            else
            {
                // Example: 750 cache-hit bytes of 1000 read bytes gives 75000 / 1000 = 75.
                return (int)(hour.rdcachehits_bytes * 100 / hour.rdiosize_bytes);
            }
        }

        /// <summary>
        /// memory available AVG
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_avail_AVG(HourData hour)
        {
            // Returns the stored value unchanged.
            return hour.sysmemsize_avail_mb;
        }
        /// <summary>
        /// memory available MIN
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_avail_MIN(HourData hour)
        {
            // Returns the stored minimum unchanged.
            return hour.sysmemsize_avail_mb_min;
        }
        /// <summary>
        /// memory available MAX
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_avail_MAX(HourData hour)
        {
            // Returns the stored maximum unchanged.
            return hour.sysmemsize_avail_mb_max;
        }

        /// <summary>
        /// memory used AVG
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_used_AVG(HourData hour)
        {
            // Used memory is taken from the current cache size, not computed as total system
            // memory minus available memory.
            return hour.cachesize_curmem_mb;
        }
        /// <summary>
        /// memory used MIN
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_used_MIN(HourData hour)
        {
            // Minimum counterpart, also taken from the cache size fields.
            return hour.cachesize_curmem_mb_min;
        }
        /// <summary>
        /// memory used MAX
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_mem_used_MAX(HourData hour)
        {
            // Maximum counterpart, also taken from the cache size fields.
            return hour.cachesize_curmem_mb_max;
        }
        /// <summary>
        /// # of IOS Saved
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_IOSave_Count(HourData hour)
        {
            // Returns the stored count unchanged.
            return hour.iocnt;
        }
        /// <summary>
        /// IOSave %
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int get_IOSave_Pct(HourData hour)
        {
            // The long to int cast is unchecked by default, so a value above int.MaxValue would
            // wrap rather than throw.
            return (int)hour.iocntpct;
        }
        /// <summary>
        /// IOSave /time (microseconds)
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long get_IOSave_Time_usec(HourData hour)
        {
            // Returned as stored, with no conversion to seconds.
            return hour.iotime;
        }
        /// <summary>
        /// IOSave time %
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static int get_IOSave_Time_Pct(HourData hour)
        {
            // Narrowed to int the same way as get_IOSave_Pct.
            return (int)hour.iotimepct;
        }


        /// <summary>
        /// retrieve Enabled Features
        /// </summary>
        /// <param name="hourTotal"></param>
        /// <returns></returns>
        internal static long GetFeatures(HourData hourTotal)
        {
            // Returns the mask stored by LoadHourData; the overload taking an XmlNode reads it
            // straight from XML instead.
            return hourTotal.EnabledFeatures;
        }
        /// <summary>
        /// Get DBInitTime from the value attribute.
        /// </summary>
        /// <param name="xmlElement"></param>
        internal static DateTime GetDBInitTime(XmlNode xmlElement)
        {
            // The global:: prefix makes IxtaNex mean the top-level namespace; written bare inside
            // BenefitsSummary.IxtaNex it would resolve to the enclosing namespace.
            string sTime = global::IxtaNex.XmlHelper.GetXmlAttribute(xmlElement, "value");
            DateTime DBInitTime = DateTime.MinValue;
            // The bool result is ignored; on a parse failure TryParse sets the out value to
            // DateTime.MinValue, and parsing uses the current culture.
            DateTime.TryParse(sTime, out DBInitTime);
            return DBInitTime;
        }
        /// <summary>
        /// Get DBInitTime from the value attribute.
        /// </summary>
        /// <param name="xmlElement"></param>
        internal static DateTime GetDBInitTimeGMT(XmlNode xmlElement)
        {
            // Reads the same attribute as GetDBInitTime.
            string sTime = global::IxtaNex.XmlHelper.GetXmlAttribute(xmlElement, "value");
            DateTime DBInitTime = DateTime.MinValue;
            // Parsing follows GetDBInitTime, except that a time carrying a zone offset is adjusted
            // to universal time rather than to local time.
            DateTime.TryParse(sTime, null, System.Globalization.DateTimeStyles.AdjustToUniversal, out DBInitTime);
            // DateTime.MinValue comes back when the text does not parse, exactly as in
            // GetDBInitTime.
            return DBInitTime;
        }
        /// <summary>
        /// Reads the named attribute directly from the given node with the hex reader, without
        /// loading an HourData first.
        /// </summary>
        internal static long GetFeatures(XmlNode rootNode, string tagname)
        {
            return XmlHelper.GetXmlInt64AttributeHex(rootNode, tagname);
        }
    }  // class end 
}
