using System;
using System.Globalization;
using System.Windows.Media;

namespace Benefits.Core.RemoteScanner
{
    public class Machine
    {
        public string Name { get; set; }
        public Int32 Port { get; set; }
        public bool SSL { get; set; }
        public bool Selected { get; set; }
        public MachineStatus Status { get; set; }
        public Int32 ErrorCode { get; set; }

        public UInt32 ProductCode { get; set; }
        public UInt32 ProductVer { get; set; }
        public UInt32 ProductStatus { get; set; }
        public UInt32 DriverStatus { get; set; }
        public UInt32 SystemStatus { get; set; }
        public UInt64 Cachesize_curmem_mb { get; set; }
        public UInt64 Cachesize_curmem_mb_min { get; set; }
        public UInt64 Cachesize_curmem_mb_max { get; set; }
        public UInt64 Sysmemsize_total_mb { get; set; }
        public UInt64 Sysmemsize_avail_mb { get; set; }
        public UInt64 Rdiocnt { get; set; }
        public UInt64 Rdiotime_usecs { get; set; }
        public UInt64 Rdiosize_bytes { get; set; }
        public UInt64 Rdcachehits_iocnt { get; set; }
        public UInt64 Rdcachehits_bytes { get; set; }
        public UInt64 Rdextioreduce_iocnt { get; set; }
        public UInt64 Wrtiocnt { get; set; }
        public UInt64 Wrtiotime_usecs { get; set; }
        public UInt64 Wrtiosize_bytes { get; set; }
        public UInt64 Wrtcachehits_iocnt { get; set; }
        public UInt64 Wrtextioreduce_iocnt { get; set; }

        /// <summary>
        /// Zero is treated as no data and gives "". The final argument 2 is passed on to
        /// format3DigitsBytes, whereas ThroughputTotal passes 0.
        /// </summary>
        public string TotalRam
        {
            get
            {
                string memString = "";
                if (Sysmemsize_total_mb > 0)
                {
                    memString = FormatNumbers.format3DigitsBytes(Sysmemsize_total_mb, 2);
                }
                return memString;
            }
        }

        public string AvgCacheSize
        {
            get
            {
                string avgSize = "";
                if (Cachesize_curmem_mb > 0)
                {
                    avgSize = FormatNumbers.format3DigitsBytes(Cachesize_curmem_mb, 2);
                }
                return avgSize;
            }
        }

        public string MinCacheSize
        {
            get
            {
                string val = "";
                if (Cachesize_curmem_mb_min > 0)
                {
                    val = FormatNumbers.format3DigitsBytes(Cachesize_curmem_mb_min, 2);
                }
                return val;
            }
        }

        /// <summary>
        /// Counts both read cache hits and extra read reductions as eliminated, and integer
        /// division truncates. For example, 30 hits plus 20 reductions over 200 reads gives "25".
        /// The result is empty when there were no reads, which avoids a division by zero.
        /// </summary>
        public string PctRdIOElim
        {
            get
            {
                string val = "";
                UInt64 Readelims = Rdcachehits_iocnt + Rdextioreduce_iocnt;
                if (Rdiocnt > 0)
                {
                    val = ((int)((Readelims * 100) / Rdiocnt)).ToString();
                }
                return val;
            }
        }

        /// <summary>
        /// Only Wrtextioreduce_iocnt counts here; Wrtcachehits_iocnt is not part of the write
        /// figure. For example, 15 over 60 writes gives "25".
        /// </summary>
        public string PctWrtIOElim
        {
            get
            {
                string val = "";
                UInt64 Writeelims = Wrtextioreduce_iocnt;
                if (Wrtiocnt > 0)
                {
                    val = ((int)((Writeelims * 100) / Wrtiocnt)).ToString();
                }
                return val;
            }
        }

        /// <summary>
        /// Sums read and write bytes before formatting, so the result is "" only when both are
        /// zero.
        /// </summary>
        public string ThroughputTotal
        {
            get
            {
                string val = "";
                UInt64 total = Wrtiosize_bytes + Rdiosize_bytes;
                if (total > 0)
                {
                    val = FormatNumbers.format3DigitsBytes(total, 0);
                }
                return val;
            }
        }

        /// <summary>
        /// Uses the same three counters as the numerator of PctExtraIOCapacity, formatted as a
        /// count.
        /// </summary>
        public string TotalIOElim
        {
            get
            {
                string val = "";
                UInt64 totalElims = Wrtextioreduce_iocnt + Rdcachehits_iocnt + Rdextioreduce_iocnt;
                if (totalElims > 0)
                {
                    val = FormatNumbers.format3DigitsNumber(totalElims);
                }
                return val;
            }
        }

        #region Cache view-------------
        public Double AvailMemGB
        {
            get
            {
                // Megabytes divided by 1024.0 gives gigabytes as a double, so 6144 MB gives 6.0.
                return (Sysmemsize_avail_mb / 1024.0);
            }
        }

        public Double TotalMemGB
        {
            get
            {
                return (Sysmemsize_total_mb / 1024.0);
            }
        }

        public Double UsedMemGB
        {
            get
            {
                return (Cachesize_curmem_mb / 1024.0);
            }
        }

        public double TotalWorkloadGB
        {
            get
            {
                UInt64 totalBytes = Rdiosize_bytes + Wrtiosize_bytes;
                // The 1024.0 makes the division floating-point so fractions survive; 1610612736
                // bytes gives 1.5.
                return (totalBytes / (1024 * 1024 * 1024.0)); // in GB
            }
        }

        public double ReadGB
        {
            get
            {
                return (Rdiosize_bytes / (1024 * 1024 * 1024.0)); // in GB
            }
        }

        public double TotalCacheReadGB
        {
            get
            {
                return (Rdcachehits_bytes / (1024 * 1024 * 1024.0)); // in GB
            }
        }

        public double WriteGB
        {
            get
            {
                return (Wrtiosize_bytes / (1024 * 1024 * 1024.0)); // in GB
            }
        }

        /// <summary>
        /// Gives the share of transferred bytes that were reads, truncated: 3 GB read and 1 GB
        /// written gives 75. The result is 0 when nothing was transferred.
        /// </summary>
        public int PctReadIO
        {
            get
            {
                int elims = 0;
                UInt64 rdWrtSize = Rdiosize_bytes + Wrtiosize_bytes;
                if (rdWrtSize > 0)
                {
                    elims = (int)((Rdiosize_bytes * 100) / rdWrtSize);
                }
                return elims;
            }
        }

        public bool IsSQLInstalled
        {
            get
            {
                bool isSQLInstalled = false;
                // Tests only the SQL bit defined on IMAlert; other SystemStatus bits are ignored.
                if ((SystemStatus & IMAlert.SYS_STATUS_PRD_SQL) > 0)
                {
                    isSQLInstalled = true;
                }
                return isSQLInstalled;
            }
        }

        /// <summary>
        /// Plain stored value, not derived from the counters; within this class only ToCSV reads
        /// it.
        /// </summary>
        ulong _ioTime;
        public ulong IOTime
        {
            get
            {
                return _ioTime;
            }

            set
            {
                _ioTime = value;
            }
        }

        /// <summary>
        /// Gives eliminated operations as a percentage of all read and write operations, truncated,
        /// so 50 eliminated out of 400 gives 12. It returns 0, not "", when there was no I/O.
        /// </summary>
        public int PctExtraIOCapacity
        {
            get
            {
                int elims = 0;
                UInt64 allElims = Wrtextioreduce_iocnt + Rdcachehits_iocnt + Rdextioreduce_iocnt;
                UInt64 allIO = Wrtiocnt + Rdiocnt;
                if (allIO > 0)
                {
                    elims = (int)((allElims * 100) / allIO);
                }
                return elims;
            }
        }

        public string ProductStatusDescription
        {
            get
            {
                // Any nonzero ErrorCode short-circuits to "Unknown" without reading the status
                // fields.
                if (ErrorCode != 0)
                {
                    return "Unknown";
                }
                // The UInt32 statuses widen to UInt64, so in IMAlert's driver split the reserved
                // part can only hold bits 20 to 31.
                IMAlert ima = new IMAlert();
                ima.ProductStatus = ProductStatus;
                ima.DriverStatus = DriverStatus;
                return ima.Message;
            }
        }

        public string VersionString
        {
            get
            {
                string verStr = "Unknown";
                if (ProductVer > 0)
                {
                    uint majorB1 = ProductVer & 0xFF;
                    verStr = majorB1.ToString();
                    verStr += ".";
                    uint minorB2 = (ProductVer & 0xFF00) >> 8;
                    verStr += minorB2.ToString();
                    verStr += ".";
                    uint b3 = (ProductVer & 0xFFF0000) >> 16;
                    verStr += b3.ToString();
                    verStr += ".";
                    uint internalB4 = (ProductVer & 0xF0000000) >> 28;
                    verStr += internalB4.ToString();
                }
                return verStr;
            }
        }

        /// <summary>
        /// Colour depends only on IMAlert's health state: Red for Error, Yellow for Warning, White
        /// otherwise.
        /// </summary>
        public Brush StatusColor
        {
            get
            {
                IMAlert ima = new IMAlert();
                ima.ProductStatus = ProductStatus;
                ima.DriverStatus = DriverStatus;
                switch (ima.ImHealthState)
                {
                    case IMAlert.IMState.Error:
                        return Brushes.Red;
                    case IMAlert.IMState.Warning:
                        return Brushes.Yellow;
                    case IMAlert.IMState.Healthy:
                    default:
                        return Brushes.White;
                }
            }
        }

        public string StatusString
        {
            get
            {
                return Status.ToString();
            }
        }

        public string ErrorString { get; set; }

        #endregion cache view

        public int FromString(string machineDefinition, ref Machine newMac)
        {
            int ret = Errors.ERROR_SUCCESS;
            try
            {
                string[] tmp = machineDefinition.Split(new char[] { ':' });
                if (tmp.Length != 3)
                {
                    ret = Errors.ERROR_INVALID_FORMAT;
                    return ret;
                }
                // This is an exact, case-sensitive match, so "HTTPS" or any other scheme leaves
                // SSL false.
                newMac.SSL = tmp[0].Equals("https");
                newMac.Name = tmp[1].TrimStart(new char[] { '/' });
                // Every parsed machine starts as Failed until its status is set elsewhere.
                newMac.Status = MachineStatus.Failed;
                // A non-numeric or out-of-range port throws here and becomes ERROR_INVALID_FORMAT.
                // By then SSL, Name and Status have already been written to newMac.
                newMac.Port = Int32.Parse(tmp[2]);
            }
            catch
            {
                ret = Errors.ERROR_INVALID_FORMAT;
            }

            return ret;
        }

        /// <summary>
        /// Builds one row of 19 columns in a fixed order. It starts with name, eliminated I/O,
        /// total I/O, workload GB and extra capacity percent. Read figures, write figures and
        /// memory figures follow, then the SQL flag and I/O time.
        /// </summary>
        internal string ToCSV()
        {
            string delimiter = "," ;
            string csv = "";
            // The "0.000" format uses the invariant culture, so the decimal separator is always a
            // point and never a comma that would break the columns.
            string format = "0.000";

            csv += Name + delimiter;            
            // Uses the same sum as TotalIOElim, but written as a raw number without formatting.
            csv += (Wrtextioreduce_iocnt + Rdcachehits_iocnt + Rdextioreduce_iocnt).ToString() + delimiter;
            csv += (Wrtiocnt + Rdiocnt).ToString() + delimiter;
            csv += this.TotalWorkloadGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += this.PctExtraIOCapacity.ToString() + delimiter;
            csv += (Rdcachehits_iocnt + Rdextioreduce_iocnt).ToString() + delimiter;
            // PctRdIOElim is "" when there were no reads, which leaves an empty column rather than
            // 0.
            csv += this.PctRdIOElim + delimiter;
            csv += Rdiocnt.ToString() + delimiter;
            csv += this.ReadGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += Wrtextioreduce_iocnt.ToString() + delimiter;
            csv += this.PctWrtIOElim + delimiter;
            csv += Wrtiocnt.ToString() + delimiter;
            csv += this.WriteGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += this.TotalMemGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += this.AvailMemGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += this.UsedMemGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += this.TotalCacheReadGB.ToString(format, CultureInfo.InvariantCulture) + delimiter;
            csv += (this.IsSQLInstalled ? "Yes" : "No") + delimiter;
            // Integer division by 1,000,000 drops the remainder, so 2,500,000 gives "2". The last
            // column has no trailing delimiter.
            csv += (this.IOTime/(1000*1000)).ToString();
            return csv;
        }
    }
}
