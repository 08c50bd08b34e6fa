/*
 * Hosts the scan status panel. On load it makes sure a ScanStatusViewModel is the data context and
 * connects it to the shared network scanner's progress events. Its cancel button asks for
 * confirmation and then shuts down the whole application.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zalvodor.Views
{
    /// <summary>
    /// Interaction logic for ScanStatusView.xaml
    /// </summary>
    public partial class ScanStatusView : UserControl
    {
        ViewModels.ScanStatusViewModel _viewModel;

        public ScanStatusView()
        {
            InitializeComponent();
            this.Loaded += (sender, args) =>
            {
                OnLoaded();
            };
        }

        private void OnLoaded()
        {
            // A data context supplied by a parent is kept; one is created only when none is set.
            if (this.DataContext == null)
            {
                this.DataContext = new ViewModels.ScanStatusViewModel();
            }

            // The cast throws if a parent set a data context of another type.
            _viewModel = (ViewModels.ScanStatusViewModel)this.DataContext;
            // This runs on every Loaded event, so the handler is removed before it is added and
            // the shared scanner holds it once.
            Benefits.Core.RemoteScanner.NetworkScanner.GetInstance().ProgressChanged -= new Benefits.Core.RemoteScanner.NetworkScanner.UpdateDelegate(_viewModel.NWScanner_ProgressChanged);
            Benefits.Core.RemoteScanner.NetworkScanner.GetInstance().ProgressChanged += new Benefits.Core.RemoteScanner.NetworkScanner.UpdateDelegate(_viewModel.NWScanner_ProgressChanged);
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, BenefitsSummary.Properties.Resources.Scanner_exit_dialog_message, BenefitsSummary.Properties.Resources.HOME_WINDOW_Title, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            // Only OK ends the application; Cancel or closing the box leaves everything as it was.
            if (result == MessageBoxResult.OK)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
