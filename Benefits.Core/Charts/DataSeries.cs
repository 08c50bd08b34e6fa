using System.Collections.Generic;
using System.Windows.Media;

namespace Zalvodor.Charts
{
    /// <summary>
    /// One bar of a chart: its label under the bar and its value.
    /// </summary>
    public class DataPoint
    {
        public string Label { get; set; }
        public double Value { get; set; }

        public DataPoint(string label, double value)
        {
            Label = label;
            Value = value;
        }
    }

    /// <summary>
    /// The points of one chart series, in the order they are drawn.
    /// </summary>
    public class DataSeries : List<DataPoint>
    {
        public DataSeries()
        {
        }

        /// <summary>
        /// Holds that many zero points, labelled by their position.
        /// </summary>
        public DataSeries(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Add(new DataPoint(i.ToString(), 0));
            }
        }
    }

    /// <summary>
    /// How a series is drawn: the bar front in FillColor, outlined in Color, with its top and side
    /// faces in their own brushes.
    /// </summary>
    public class BarChartSeries3D
    {
        public double StrokeThickness { get; set; }
        public Brush Color { get; set; }
        public Brush FillColor { get; set; }
        public Brush BarSideBrush { get; set; }
        public Brush BarTopBrush { get; set; }
    }
}
