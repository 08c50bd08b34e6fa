/*
 * Derives a health state and readable text from two status words. DrvStatus splits a driver status
 * word into five 4-bit fields, one per driver. IMAlert takes the driver and product status through
 * write-only properties. ImHealthState, Message and Description are all computed on each read from
 * those two values, so they must be set first. Message adds a product sentence and then a driver
 * sentence, each chosen by a fixed priority order of bits or fields.
 */
using System;

namespace Benefits.Core.RemoteScanner
{
    using Benefits.Core.Properties;

    /// <summary>
    /// Holds five 4-bit fields unpacked from the low 20 bits of a driver status word, with the
    /// remaining 44 bits kept as reserved.
    /// </summary>
    struct DrvStatus
    {
        public ulong dkdfm;
        public ulong dktlfsmf;
        public ulong tcesd;
        public ulong tcefs;
        public ulong dkrtwrt;
        public ulong reserved;

        /// <summary>
        /// Example: 0x00021 gives dkdfm 1 and dktlfsmf 2, with every other field 0.
        /// </summary>
        public static DrvStatus FromUint64(ulong uint64Val)
        {
            DrvStatus stat = new DrvStatus();
            stat.dkdfm = (uint64Val & 0xFuL);
            stat.dktlfsmf = (uint64Val & 0xF0uL) >> 4;
            stat.tcesd = (uint64Val & 0xF00uL) >> 8;
            stat.tcefs = (uint64Val & 0xF000uL) >> 12;
            stat.dkrtwrt = (uint64Val & 0xF0000uL) >> 16;
            stat.reserved = (uint64Val & 0xFFFFFFFFFFF00000uL) >> 20;
            return stat;
        }

        /// <summary>
        /// Shifts each field back into place, so the round trip is exact for values built by
        /// FromUint64. A field set directly above 15 would spill into its neighbour's bits.
        /// </summary>
        public ulong ToUint64()
        {
            return dkdfm | (dktlfsmf << 4) | (tcesd << 8) | (tcefs << 12) | (dkrtwrt << 16) | (reserved << 20);
        }
    }

    public class IMAlert
    {
        public enum IMState
        {
            Healthy = 0,
            Warning,
            Error
        };

        /// <summary>
        /// These are the values a 4-bit driver field can hold that have sentence text; values 4 to
        /// 15 produce no sentence after the dash.
        /// </summary>
        const Int32 DRVSTATUS_NOINST = 0x1;
        const Int32 DRVSTATUS_NORUN = 0x2;
        const Int32 DRVSTATUS_NOATT = 0x3;

        //Product Status TLFSMF_PID_STS_xxxx
        public const Int32 PRD_STATUS_TCE_LOAD = 0x1;
        public const Int32 PRD_STATUS_TCE_INIT = 0x2;
        public const Int32 PRD_STATUS_TCE_START = 0x4;
        public const Int32 PRD_STATUS_TCE_DUPID = 0x8;
        public const Int32 PRD_STATUS_TCE_CSV = 0x10;
        public const Int32 PRD_STATUS_MEM_LOW = 0x20;
        public const Int32 PRD_STATUS_MEM_CRITICAL = 0x40;
        public const Int32 PRD_STATUS_MEM_SQL = 0x80;
        public const Int32 PRD_STATUS_GEN_REBOOT = 0x100;


        //System Status S86PPSYSSTS_FLAG_MASK_xxxx
        public const Int32 SYS_STATUS_PRD_SQL = 0x1;
        /// <summary>
        /// Covers every product bit except the three memory bits. ImHealthState combines it with
        /// MEM_LOW and MEM_CRITICAL, which leaves MEM_SQL out of the Warning test.
        /// </summary>
        const Int32 PRD_STATUS_MASK_NON_MEM = PRD_STATUS_TCE_LOAD | PRD_STATUS_TCE_INIT | PRD_STATUS_TCE_START | PRD_STATUS_TCE_DUPID | PRD_STATUS_TCE_CSV | PRD_STATUS_GEN_REBOOT;
        const Int32 PRD_STATUS_MASK_MEM = PRD_STATUS_MEM_LOW | PRD_STATUS_MEM_CRITICAL | PRD_STATUS_MEM_SQL;
        private UInt64 _driverStatus;
        /// <summary>
        /// Write-only; an unset status stays 0 and counts as no problem.
        /// </summary>
        public UInt64 DriverStatus { set { _driverStatus = value; } }
        private UInt64 _productStatus;
        public UInt64 ProductStatus { set { _productStatus = value; } }

        /// <summary>
        /// Any driver bit means Error. Otherwise a set low-memory bit means Warning, unless a
        /// non-memory or critical-memory bit is also set. Any other nonzero product status means
        /// Error.
        /// </summary>
        public IMAlert.IMState ImHealthState
        {
            get
            {
                if (_driverStatus > 0)
                {
                    return IMAlert.IMState.Error;
                }
                else if (_productStatus > 0)
                {
                    // Worked cases: 0xA0 (MEM_SQL plus MEM_LOW) masks to 0x20 and gives Warning.
                    // 0x60 masks to 0x60 and gives Error. 0x80 masks to 0 and gives Error.
                    if (PRD_STATUS_MEM_LOW == (_productStatus & (PRD_STATUS_MASK_NON_MEM | PRD_STATUS_MEM_LOW | PRD_STATUS_MEM_CRITICAL)))
                    {
                        return IMAlert.IMState.Warning;
                    }
                    else
                    {
                        return IMAlert.IMState.Error;
                    }
                }
                else
                {
                    return IMAlert.IMState.Healthy;
                }
            }
        }
        public string Message
        {
            get
            {
                // Enum ToString gives the member name, so the text starts with "Healthy",
                // "Warning" or "Error". AppendProductStatusMessage depends on that exact word
                // "Warning".
                string theMessage = ImHealthState.ToString();
                if (ImHealthState == IMState.Healthy)
                {
                    return theMessage;
                }

                // Product text comes before driver text, and each part is introduced by ". ".
                if (_productStatus > 0)
                {
                    theMessage = AppendProductStatusMessage(theMessage);
                }

                if (_driverStatus > 0)
                {
                    theMessage = AppendDriverStatusMessage(theMessage);
                }

                // Only the newline after the last sentence is removed. With both parts present,
                // the first part's newline stays inside, as in "Error. <product text>\r\n. <name>
                // Driver Problem - ...".
                theMessage = theMessage.TrimEnd(new char[] { '\r', '\n' });
                return theMessage;
            }
        }

        /// <summary>
        /// Only the first set bit in this order adds a sentence: reboot pending comes first and low
        /// memory last. MEM_SQL has no branch, so 0x80 alone leaves "Error. ".
        /// </summary>
        private string AppendProductStatusMessage(string strMessage)
        {
            string theMessage = strMessage + ". ";
            if (PRD_STATUS_GEN_REBOOT == (_productStatus & PRD_STATUS_GEN_REBOOT))
            {
                theMessage = theMessage + Resource1.Alert_PDT_Reboot_Pending + Environment.NewLine;
            }
            else if (PRD_STATUS_TCE_LOAD == (_productStatus & PRD_STATUS_TCE_LOAD))
            {
                theMessage = theMessage + Resource1.Alert_IM_Failed_Load_Msg + Environment.NewLine;
            }
            else if (PRD_STATUS_TCE_INIT == (_productStatus & PRD_STATUS_TCE_INIT))
            {
                theMessage = theMessage + Resource1.Alert_IM_Failed_Init_Msg + Environment.NewLine;
            }
            else if (PRD_STATUS_TCE_START == (_productStatus & PRD_STATUS_TCE_START))
            {
                theMessage = theMessage + Resource1.Alert_IM_Failed_Start_Msg + Environment.NewLine;
            }
            else if (PRD_STATUS_TCE_DUPID == (_productStatus & PRD_STATUS_TCE_DUPID))
            {
                theMessage = theMessage + Resource1.Alert_IM_Inactive_DUP_DRIVE_ID_Msg + Environment.NewLine;
            }
            else if (PRD_STATUS_TCE_CSV == (_productStatus & PRD_STATUS_TCE_CSV))
            {
                theMessage = theMessage + Resource1.Alert_IM_Inactive_ACTIVE_CLUST_MSG + Environment.NewLine;
            }
            else if (PRD_STATUS_MEM_CRITICAL == (_productStatus & PRD_STATUS_MEM_CRITICAL))
            {
                theMessage = theMessage + Resource1.Alert_DRAM_Cache_Info_Error_Tooltip + Environment.NewLine;
            }
            else if (PRD_STATUS_MEM_LOW == (_productStatus & PRD_STATUS_MEM_LOW))
            {
                // The text begins "Warning. " only when the state is Warning, and the replacement
                // turns it into "Please Note: ". When a driver problem makes the state Error,
                // nothing matches and the text is unchanged.
                theMessage = theMessage.Replace("Warning.", "Please Note:");
                theMessage = theMessage + Resource1.Alert_DRAM_Cache_Info_Warning_Tooltip + Environment.NewLine;
            }
            return theMessage;
        }

        private string AppendDriverStatusMessage(string strMessage)
        {
            string theMessage = strMessage + ". ";
            UInt64 status = 0;
            string driverName = "";
            // Splits the status word into fields; GetDriverName then picks only the first nonzero
            // field to report.
            DrvStatus drvStatus = DrvStatus.FromUint64(_driverStatus);

            GetDriverName(ref status, ref driverName, ref drvStatus);
            theMessage = theMessage + driverName + " Driver Problem - ";

            // status holds one field's 4-bit value and is compared against the codes 1 to 3.
            switch (status)
            {
                case DRVSTATUS_NOINST:
                    theMessage = theMessage + "Driver instances are missing." + Environment.NewLine;
                    break;
                case DRVSTATUS_NORUN:
                    theMessage = theMessage + "Driver is not running." + Environment.NewLine;
                    break;
                case DRVSTATUS_NOATT:
                    theMessage = theMessage + "Driver is not attached to any devices." + Environment.NewLine;
                    break;
                default:
                    break;
            }

            return theMessage;
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first nonzero one. If only reserved
        /// bits are set, nothing matches, so drvName stays "" and status stays 0. driverStatus is
        /// passed by ref but only read.
        /// </summary>
        private static void GetDriverName(ref UInt64 status, ref string drvName, ref DrvStatus driverStatus)
        {
            if (driverStatus.dkdfm > 0)
            {
                drvName = "Telemetry Storage Filter";
                status = driverStatus.dkdfm;
            }
            else if (driverStatus.dktlfsmf > 0)
            {
                drvName = "Telemetry Mini-Filter";
                status = driverStatus.dktlfsmf;
            }
            else if (driverStatus.tcesd > 0)
            {
                drvName = "IntelliMemory Storage Filter";
                status = driverStatus.tcesd;
            }
            else if (driverStatus.tcefs > 0)
            {
                drvName = "IntelliMemory Mini-Filter";
                status = driverStatus.tcefs;
            }
            else if (driverStatus.dkrtwrt > 0)
            {
                drvName = "IntelliWrite Mini-Filter";
                status = driverStatus.dkrtwrt;
            }
        }

        /// <summary>
        /// Only Error produces text; Warning and Healthy both give "".
        /// </summary>
        public string Description
        {
            get
            {
                if (ImHealthState == IMAlert.IMState.Error)
                {
                    return "Product is not running optimally. Click for more infomation.";
                }
                return "";
            }
        }
    }
}
