/*
 * Wraps a chart control as an IChartControl that draws a 3D bar chart. The constructor installs
 * exactly one bar series configuration, coloured from the chart's own brushes. It also seeds one
 * DataSeries so the chart has data before any real data arrives. Both ProvideChartData overloads
 * pass data straight to the inner chart.
 */
using System.Windows.Controls;
using Zalvodor.Contracts;
using System.Collections.Generic;
using Zalvodor.Charts;

namespace Zalvodor.UserControls
{
    /// <summary>
    /// Interaction logic for DashBoard24HourChartControl.xaml
    /// </summary>
    public partial class DashBoard24HourChartControl : UserControl, IChartControl
    {
        public DashBoard24HourChartControl()
        {
            InitializeComponent();

            InitSeries();
        }

        public double ChartHeight
        {
            // Reports the outer border's set Height; if none is set in markup, WPF returns NaN.
            get { return this.chartOuterBorder.Height; }
        }

        //Set up the DataSeries properties
        private void InitSeries()
        {
            BarChartSeries3D series = new BarChartSeries3D();
            series.StrokeThickness = 1;
            series.Color = chartControl.BarBrush;
            series.FillColor = chartControl.BarBrush;
            series.BarSideBrush = chartControl.BarSideBrush;
            series.BarTopBrush = chartControl.BarTopBrush;
            // Clearing first leaves exactly one series configuration, whatever the chart held
            // before.
            chartControl.ChartSeriesConfig.Clear();
            chartControl.ChartSeriesConfig.Add(series);
            // A single DataSeries built with 7 is added as initial data, ahead of any
            // ProvideChartData call.
            chartControl.ChartSeriesData.Add(new DataSeries(7));
        }

        //Populate the chart with data.
        public void ProvideChartData(DataSeries data)
        {
            this.chartControl.ProvideChartData(data);
        }

        public void ProvideChartData(List<DataSeries> data)
        {
            this.chartControl.ProvideChartData(data);
        }
    }
}
