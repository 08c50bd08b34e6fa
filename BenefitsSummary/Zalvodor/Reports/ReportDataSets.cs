/*
 * Typed DataSets for the report viewer: one holds the logo image in a table named ReportLogo, and
 * the other defines a Charts table with one byte[] image column per dashboard chart.
 */
using System.Data;

namespace Zalvodor.Reports
{
    /// <summary>
    /// The report's logo, the dataset "ReportLogo" of every report definition.
    /// </summary>
    public class ReportDataSet : DataSet
    {
        public ReportDataSet()
        {
            ReportLogo = new ReportLogoDataTable();
            // Only tables in Tables belong to the DataSet; the property keeps a typed reference to
            // the same table.
            Tables.Add(ReportLogo);
        }

        public ReportLogoDataTable ReportLogo { get; private set; }

        public class ReportLogoDataTable : DataTable
        {
            /// <summary>
            /// The table name matches the dataset name the report definitions use.
            /// </summary>
            public ReportLogoDataTable() : base("ReportLogo")
            {
                Columns.Add("Logo", typeof(byte[]));
            }

            public void AddReportLogoRow(byte[] logo)
            {
                // A byte[] is not an object[], so params wraps it as the one value of the Logo
                // column.
                Rows.Add(logo);
            }
        }
    }

    /// <summary>
    /// The dashboard report's chart images, the dataset "ChartsDataSet" of DashboardReport.rdlc.
    /// </summary>
    public class DashBoardReportDataSet : DataSet
    {
        public class ChartsDataTable : DataTable
        {
            /// <summary>
            /// Columns are created in this order and AddChartsRow fills them by position, so this
            /// list and its parameters must stay in the same order.
            /// </summary>
            private static readonly string[] _columns = { "TotIOElimCount", "ReadIOElimCount", "ReadIOElimPct", "WriteIOElimCount", "WriteIOElimPct",
                                                          "IOTimeSaved", "FragsPrevented", "IOPS", "ThroughputMBPS", "IORespTime",
                                                          "ReadWritePct", "ThroughputGB", "DataSatisfiedCache" };

            public ChartsDataTable() : base("Charts")
            {
                foreach (string column in _columns)
                {
                    Columns.Add(column, typeof(byte[]));
                }
            }

            /// <summary>
            /// The images in the order of the table's columns.
            /// </summary>
            public void AddChartsRow(byte[] totIOElimCount, byte[] readIOElimCount, byte[] readIOElimPct, byte[] writeIOElimCount, byte[] writeIOElimPct,
                                     byte[] ioTimeSaved, byte[] fragsPrevented, byte[] iops, byte[] throughputMBPS, byte[] ioRespTime,
                                     byte[] readWritePct, byte[] throughputGB, byte[] dataSatisfiedCache)
            {
                Rows.Add(totIOElimCount, readIOElimCount, readIOElimPct, writeIOElimCount, writeIOElimPct,
                         ioTimeSaved, fragsPrevented, iops, throughputMBPS, ioRespTime,
                         readWritePct, throughputGB, dataSatisfiedCache);
            }
        }
    }
}
