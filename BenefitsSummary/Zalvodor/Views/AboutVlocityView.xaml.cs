/*
 * Code-behind for an about panel. It takes its view model from DataContext or creates one, opens
 * hyperlinks in the system's default handler, and closes its hosting window when the home-page
 * button is clicked.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using BenefitsSummary.Properties;
using Zalvodor.ViewModels;

namespace Zalvodor.Views
{
    /// <summary>
    /// Interaction logic for AboutVlocityView.xaml
    /// </summary>
    public partial class AboutVlocityView : UserControl
    {
        private AboutVlocityViewModel _viewModel;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AboutVlocityView()
        {
            InitializeComponent();
            // A view model set in markup is kept, and the cast below throws if markup sets any
            // other type.
            if (DataContext == null)
            {
                DataContext = new AboutVlocityViewModel();
            }
            _viewModel = (AboutVlocityViewModel)DataContext;
        }

        private void AboutZalvodorRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops the hyperlink from navigating inside the control
            // itself.
            e.Handled = true;
        }

        private void ShowHomePage_Click(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            window.Close();
        }
    }
}
