/*
 * Renders 3D bars in OnRender, sized by the ActualWidth and ActualHeight that layout gives.
 * ProvideChartData swaps in a copy of the series list and invalidates the visual; each render then
 * rescans all series for the longest one and the largest value, which set the slot width and the
 * shared scale. Series s is styled by ChartSeriesConfig entry s, else the last entry, and null
 * brushes fall back to the control's.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Zalvodor.Charts
{
    /// <summary>
    /// Draws one 3D bar per point of each series: the front in the series fill, the top and side
    /// in BarTopBrush and BarSideBrush, each point's label under its bar and its value above it in
    /// DisplayFormatY.
    /// </summary>
    public class BarChart3DControl : FrameworkElement
    {
        /// <summary>
        /// Reserved once below the baseline for point labels and once above the top face for value
        /// labels.
        /// </summary>
        private const double LABEL_HEIGHT = 16;
        private const double FONT_SIZE = 10;

        private List<BarChartSeries3D> _chartSeriesConfig = new List<BarChartSeries3D>();
        private List<DataSeries> _chartSeriesData = new List<DataSeries>();

        public BarChart3DControl()
        {
            BarBrush = new SolidColorBrush(Color.FromRgb(0x3a, 0x7d, 0xc9));
            BarSideBrush = new SolidColorBrush(Color.FromRgb(0x27, 0x57, 0x8e));
            BarTopBrush = new SolidColorBrush(Color.FromRgb(0x7a, 0xaa, 0xe0));
            DisplayFormatY = "{0:n0}";
        }

        public Brush BarBrush { get; set; }
        public Brush BarSideBrush { get; set; }
        public Brush BarTopBrush { get; set; }
        public string DisplayFormatY { get; set; }

        public List<BarChartSeries3D> ChartSeriesConfig
        {
            get { return _chartSeriesConfig; }
        }

        public List<DataSeries> ChartSeriesData
        {
            get { return _chartSeriesData; }
        }

        public void ProvideChartData(DataSeries data)
        {
            ProvideChartData(new List<DataSeries>() { data });
        }

        public void ProvideChartData(List<DataSeries> data)
        {
            // Copies the list, so later changes to the caller's list do not reach the chart,
            // though the series objects are shared; a list read earlier from ChartSeriesData stops
            // being the drawn one.
            _chartSeriesData = new List<DataSeries>(data);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Starting at 0 means that when all values are 0 or below, every bar gets height 0.
            double max = 0;
            int points = 0;
            foreach (DataSeries series in _chartSeriesData)
            {
                points = Math.Max(points, series.Count);
                foreach (DataPoint point in series)
                {
                    max = Math.Max(max, point.Value);
                }
            }
            // Nothing to draw; this also keeps slot from dividing by zero.
            if (points == 0 || _chartSeriesData.Count == 0)
            {
                return;
            }

            // Each point gets an equal slot, and its bars fill the middle 60% with 20% margin on
            // each side. E.g. width 700, 5 points, 2 series: slot 140, barWidth 42, depth 12.6,
            // and series 1 at point 2 starts at 280 + 28 + 42 = 350.
            double slot = ActualWidth / points;
            double barWidth = slot * 0.6 / _chartSeriesData.Count;
            double depth = barWidth * 0.3;
            double baseLine = ActualHeight - LABEL_HEIGHT;
            // The tallest bar's top face and value label must fit above it: with height 200 and
            // depth 12.6, baseLine is 184 and plotHeight 155.4, so the max bar's value label
            // starts at y 0.
            double plotHeight = Math.Max(0, baseLine - LABEL_HEIGHT - depth);

            for (int s = 0; s < _chartSeriesData.Count; s++)
            {
                // A missing config gives null brushes and StrokeThickness 0, so the control's
                // brushes and an outline of width 0 are used.
                BarChartSeries3D config = (_chartSeriesConfig.Count > 0) ? _chartSeriesConfig[Math.Min(s, _chartSeriesConfig.Count - 1)] : new BarChartSeries3D();
                Pen pen = new Pen(config.Color ?? BarBrush, config.StrokeThickness);
                for (int p = 0; p < _chartSeriesData[s].Count; p++)
                {
                    DataPoint point = _chartSeriesData[s][p];
                    double height = (max > 0) ? plotHeight * point.Value / max : 0;
                    double left = p * slot + slot * 0.2 + s * barWidth;
                    double top = baseLine - height;

                    drawingContext.DrawRectangle(config.FillColor ?? BarBrush, pen, new Rect(left, top, barWidth, height));
                    drawingContext.DrawGeometry(config.BarTopBrush ?? BarTopBrush, pen, Face(new Point(left, top), new Point(left + barWidth, top), depth));
                    drawingContext.DrawGeometry(config.BarSideBrush ?? BarSideBrush, pen, Face(new Point(left + barWidth, baseLine), new Point(left + barWidth, top), depth));

                    DrawText(drawingContext, point.Label, left + barWidth / 2, baseLine + 2);
                    DrawText(drawingContext, String.Format(DisplayFormatY, point.Value), left + barWidth / 2, top - depth - LABEL_HEIGHT);
                }
            }
        }

        /// <summary>
        /// The face that the edge from start to end casts back to the upper right.
        /// </summary>
        private static Geometry Face(Point start, Point end, double depth)
        {
            Vector back = new Vector(depth, -depth);
            return new PathGeometry(new[] { new PathFigure(start, new PathSegment[] { new PolyLineSegment(new[] { end, end + back, start + back }, true) }, true) });
        }

        private void DrawText(DrawingContext drawingContext, string text, double centre, double top)
        {
            FormattedText formatted = new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), FONT_SIZE, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            drawingContext.DrawText(formatted, new Point(centre - formatted.Width / 2, top));
        }
    }
}
