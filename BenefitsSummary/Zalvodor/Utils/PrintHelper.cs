/*
 * Builds report inputs: it renders a chart control off-screen into PNG bytes at a fixed 700-pixel
 * width and the chart's own height, and it adds parameters and data sources to report lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Reporting.WinForms;
using Zalvodor.Charts;
using Zalvodor.Contracts;

namespace Zalvodor.Utils
{
    public static class PrintHelper
    {
        private const int REPORT_CHART_WIDTH = 700;

        /// <summary>
        /// Gives the chart the series, lays it out at the report's chart size and returns it as
        /// PNG bytes.
        /// </summary>
        public static byte[] GenerateBitmapForReport(IChartControl chart, DataSeries data, object dataContext)
        {
            // The chart must also be a FrameworkElement, or this cast throws.
            FrameworkElement element = (FrameworkElement)chart;
            element.DataContext = dataContext;
            chart.ProvideChartData(data);

            Size size = new Size(REPORT_CHART_WIDTH, chart.ChartHeight);
            // Measuring and arranging at a fixed size lays the chart out without a window, so its
            // ActualWidth and ActualHeight are set before rendering.
            element.Measure(size);
            element.Arrange(new Rect(size));
            element.UpdateLayout();

            // At 96 DPI one pixel is one layout unit; the height is truncated, so 250.7 gives 250
            // pixels.
            RenderTargetBitmap bitmap = new RenderTargetBitmap(REPORT_CHART_WIDTH, (int)chart.ChartHeight, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        public static void AddParameter(this List<ReportParameter> parameters, string name, string value)
        {
            parameters.Add(new ReportParameter(name, value));
        }

        public static void AddDataSource(this List<ReportDataSource> dataSources, string name, object value)
        {
            dataSources.Add(new ReportDataSource(name, value));
        }
    }
}
