using System.Windows.Controls;

namespace Zalvodor.UserControls
{
    /// <summary>
    /// Interaction logic for PrintChartControl.xaml
    /// </summary>
    public partial class PrintChartControl : UserControl
    {
        /// <summary>
        /// Holds no logic; content goes into contentGrid from XAML.
        /// </summary>
        public PrintChartControl()
        {
            InitializeComponent();
        }
    }
}
