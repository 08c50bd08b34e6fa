/*
 * Runs the program's startup: it initialises the scanner, reads product info from the local
 * machine, and picks the machines to scan by product code, from localhost, the management-console
 * dialog or the command line. The list goes into NetworkScanner's shared scan list and to the
 * scanner, and the scan runs on a pool thread. When NetworkScanner raises ScanDataObtained, the
 * handler moves to the UI thread, hides the scan status view and shows the dashboard. AutoRefresh
 * reruns the scan on the machines already added.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Benefits.Core.RemoteScanner;
using BenefitsInterop;
using BenefitsSummary.Utils;
using BenefitsSummary.Views;
using BenefitsSummary.VMCViews;
using Zalvodor.Framework;
using Zalvodor.Views;

namespace BenefitsSummary
{
    /// <summary>
    /// Finds the machines to scan, scans them off the UI thread and shows the scan status, then
    /// the dashboard once the scan data has come.
    /// </summary>
    public partial class MainWindow : Window
    {
        private const string HELP_URL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/";

        /// <summary>
        /// Set when the user leaves the management-console machine list.
        /// </summary>
        public static bool shutdownRequested = false;

        private CTBDTWrapper _scanner = new CTBDTWrapper();

        /// <summary>
        /// Created before the scan so that its view model takes the scan data first; it joins the
        /// window when the data has come, so that its Loaded reads the scan's dates.
        /// </summary>
        private HomeSystemOverviewView _homeView = new HomeSystemOverviewView();

        public MainWindow()
        {
            InitializeComponent();
            Title = ProductInfoHelper.MainTitle;
            Icon = ProductInfoHelper.GetProductIcon();
            // Can fire off the UI thread, since the scan runs on a pool thread, so ShowDashboard
            // is sent to the UI thread; a refresh scan comes back through here too.
            NetworkScanner.GetInstance().ScanDataObtained += (sender, args) => Execute.OnUIThread(ShowDashboard);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_scanner.Init() != 0)
            {
                ExitWithError(Properties.Resources.INIT_ERROR_NW_ScannerInit);
                return;
            }

            uint retCode;
            string productInfo = _scanner.GetProductInfo(LocalMachine(), out retCode);
            QueryHelpers.ParseVersionInfo(productInfo);
            QueryHelpers.ParseLicenseInfo(productInfo);
            QueryHelpers.ParseInstallInfo(productInfo);

            string machineList = "";
            int ret = 0;
            switch (ProductInfoHelper.ProductCode)
            {
                case ProductInfoHelper.VLOCITY_PROD_CODE:
                    WinServiceHelper.TryStartProductService();
                    machineList = LocalMachine();
                    break;
                case ProductInfoHelper.VMC_PROD_CODE:
                    VMCConnectWindow connectWindow = new VMCConnectWindow();
                    // Hands the dialog this window's initialised scanner; because it is passed by
                    // ref, the dialog could also replace the field.
                    connectWindow.SetScannerInstance(ref _scanner);
                    // Cancelling the dialog, or a shutdown requested from it, leaves the window
                    // without a scan or an error.
                    if (connectWindow.ShowDialog() != true || shutdownRequested)
                    {
                        return;
                    }
                    ret = VMCMachineList.LoadVMCScanList(ref machineList);
                    break;
                default:
                    CmdLineParser parser = new CmdLineParser();
                    ret = parser.LoadCommandLine();
                    machineList = parser.ArgMachineList;
                    break;
            }

            // LoadMachineList runs only when the product-specific loader returned 0; if either one
            // fails, the program ends with the command-line error.
            if (ret != 0 || NetworkScanner.GetInstance().GetScanList().LoadMachineList(machineList) != 0)
            {
                ExitWithError(Properties.Resources.INIT_ERROR_InvalidCommandLine);
                return;
            }
            Scan(machineList);
        }

        /// <summary>
        /// Scans the same machines again for NetworkScanner's DaySelection.
        /// </summary>
        public void AutoRefresh()
        {
            Scan(null);
        }

        /// <summary>
        /// Adds the machines, when given, and scans off the UI thread.
        /// </summary>
        private void Scan(string machineList)
        {
            Task.Factory.StartNew(() =>
            {
                // A null list, from AutoRefresh, skips AddMachines; StartScan runs only when
                // adding succeeded.
                if (machineList != null && _scanner.AddMachines(machineList) != 0)
                {
                    // Execute.OnUIThread waits on the dispatcher, so this pool thread blocks until
                    // the message box closes.
                    Execute.OnUIThread(() => ExitWithError(Properties.Resources.INIT_ERROR_Scanner_Add_Machines));
                }
                else if (_scanner.StartScan() != 0)
                {
                    Execute.OnUIThread(() => ExitWithError(Properties.Resources.INIT_ERROR_Scanner_Start_Scan));
                }
            });
        }

        private void ShowDashboard()
        {
            _scanStatusView.Visibility = Visibility.Collapsed;
            // ShowDashboard runs after each scan; the home view joins the grid only the first
            // time.
            if (_homeView.Parent == null)
            {
                _viewGrid.Children.Add(_homeView);
            }
            DkScreen dashboard = (DkScreen)_homeView.DataContext;
            dashboard.IsActive = true;
            dashboard.Activate();
        }

        private static string LocalMachine()
        {
            // Uses https when the VL_SSL setting is on, else http, to localhost on the VL_Port
            // setting.
            return (Properties.Settings.Default.VL_SSL ? "https://" : "http://") + "localhost:" + Properties.Settings.Default.VL_Port;
        }

        private void ExitWithError(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
            Application.Current.Shutdown();
        }

        private void ScanStatus_Click(object sender, RoutedEventArgs e)
        {
            new ScanStatusWindow() { Owner = this }.ShowDialog();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            // The help page is the dashboard screen's current HelpTopic appended to the help base
            // address.
            string helpTopic = ((DkScreen)_homeView.DataContext).HelpTopic;
            new WebBrowserWindow() { Owner = this, NavigateURL = HELP_URL + helpTopic }.Show();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            new HelpAboutDialog() { Owner = this }.ShowDialog();
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            // Pairs with the Init call in MainWindow_Loaded.
            _scanner.Cleanup();
        }
    }
}
