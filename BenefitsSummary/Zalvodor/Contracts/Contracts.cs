using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using Zalvodor.Charts;

namespace Zalvodor.Contracts
{
    /// <summary>
    /// What a screen gives the report: its names, data sources and parameters.
    /// </summary>
    public interface IPrintInfo
    {
        string ReportName { get; }
        string ReportSaveName { get; }
        List<ReportDataSource> ReportDataSources { get; }
        List<ReportParameter> ReportParameters { get; }
    }

    /// <summary>
    /// The About screen's export contract.
    /// </summary>
    public interface IAboutVlocity
    {
    }

    /// <summary>
    /// The dashboard screen's export contract.
    /// </summary>
    public interface IZalvodorHome
    {
    }

    /// <summary>
    /// A chart that takes its data series.
    /// </summary>
    public interface IChartControl
    {
        double ChartHeight { get; }
        void ProvideChartData(DataSeries data);
        void ProvideChartData(List<DataSeries> data);
    }
}
