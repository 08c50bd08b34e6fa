using System;

namespace Zalvodor.ViewModels
{
    /// <summary>
    /// The dashboard's 24-hour chart series, numbered from 1.
    /// </summary>
    public enum Dashboard24HrDataType
    {
        TotIOElimCount = 1,
        ReadIOElimPct,
        ReadIOElimCount,
        WriteIOElimPct,
        WriteIOElimCount,
        AvgAvailMem,
        AvgMemUsedByIM,
        CacheHitIOSizeGB,
        ReadWritePct,
        IOResponseTime,
        Throughput,
        ThroughputMBps,
        FragsPreventedByIW,
        IOPS,
        IOTimeSaved
    }

    /// <summary>
    /// The day range sent to NetworkScanner.DaySelection; the numbers agree with
    /// IxtaNex.DashboardDayType.
    /// </summary>
    public enum DaySelection
    {
        Since_Installation = 0,
        Last_24_Hours = 1,
        Last_7_Days = 2,
        Last_30_Days = 3,
        Last_60_Days = 4,
        Last_3_Months = 5,
        Last_6_Months = 6,
        Custom = 7
    }

    public enum DSHBrdMemoryStatus
    {
        Normal,
        Warning,
        Error
    }

    /// <summary>
    /// Bits of the scan's features mask.
    /// </summary>
    [Flags]
    public enum EnabledFeatures : long
    {
        IntelliMemory = 0x1,
        IntelliWrite = 0x2,
        IntelliFill = 0x4,
        FrequentlyAccessedFiles = 0x8,
        BackgroundDefragmentation = 0x10
    }
}
