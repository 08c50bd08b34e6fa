/*
 * Dialog where the user picks machines and a time range before a network scan. On load it fills
 * the range combo box, re-marks machines named in the saved list file, then binds the shared
 * machine list to the list control. Starting a scan needs at least one selection; it then saves
 * the selection, passes the chosen range to the NetworkScanner singleton as an int and closes the
 * window. Closing any other way asks whether to exit, and on OK shuts the whole application down.
 */
using System.Windows;
using BenefitsSummary.Properties;
using BenefitsSummary.BusinessLogic;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using Benefits.Core.RemoteScanner;
using System.Collections.Generic;
using System.IO;

namespace BenefitsSummary.VMCViews {
    public partial class VMCMachineListWindow : Window {
        /// <summary>
        /// The order of these seven labels must match the index cases in GetDayFilter, because the
        /// selected index alone decides the range.
        /// </summary>
        private static readonly List<string> _dayFilterValues = new List<string>() { 
            Properties.Resources.SystemOverviewView_Since_Installation, 
            Properties.Resources.SystemOverviewView_Last_24_Hours, 
            Properties.Resources.SystemOverviewView_Last_7_Days, 
            Properties.Resources.SystemOverviewView_Last_30_Days, 
            Properties.Resources.SystemOverviewView_Last_60_Days, 
            Properties.Resources.SystemOverviewView_Last_3_Months, 
            Properties.Resources.SystemOverviewView_Last_6_Months
        };

        public List<string> DayFilterValues
        {
            get
            {
                return _dayFilterValues;
            }

        }
        /// <summary>
        /// Set only when a scan is started, so OnClosing lets that close through without the exit
        /// prompt.
        /// </summary>
        private bool _closeRequested = false;

        public VMCMachineListWindow() {
            this.InitializeComponent();
            this.Loaded += this.VMCMachineListWindow_Loaded;
        }

        protected override void OnClosing(CancelEventArgs e) {
            if (!_closeRequested)
            {
                MessageBoxResult Result = System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow,
                        Properties.Resources.Scanner_exit_dialog_message,
                        Properties.Resources.HOME_WINDOW_Title,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Exclamation);

                if (MessageBoxResult.Cancel == Result)
                {
                    e.Cancel = true;
                }
                else
                {
                    // On OK the flag is set and the application shuts down; base.OnClosing is not
                    // called on this path.
                    MainWindow.shutdownRequested = true;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }
            base.OnClosing(e);
        }

        private void VMCMachineListWindow_Loaded(object sender, RoutedEventArgs e) {
            VMCDayFrameComboBox.ItemsSource = DayFilterValues;
            // The saved selection is restored before ItemsSource is set, so the list shows it when
            // first displayed.
            this.UpdateMachineSelection();
            this._VMCMachineListCtrl.ItemsSource = VMCMachineList.GetInstance().Machines;

        }
        /// <summary>
        /// A missing or unreadable file, or a non-NO_ERROR result from either load, returns
        /// silently and leaves the current selection as it is. Earlier selections are not cleared
        /// before the saved names are applied.
        /// </summary>
        private void UpdateMachineSelection() {
            string fileName = VMCMachineList.GetVMCMachineListFile();
            if (!System.IO.File.Exists(fileName)) return;
            MachineList vmcMacList = new MachineList();
            string vmcScanMacList = "";

            if (VMCMachineList.LoadVMCScanList(ref vmcScanMacList) != (int)BusinessEntityStatus.NO_ERROR) return;
            if (vmcMacList.LoadMachineList(vmcScanMacList) != (int)BusinessEntityStatus.NO_ERROR) return;
            VMCMachineList.GetInstance().SelectList(vmcMacList);
        }


        private void StartNewtworkScan_Click(object sender, RoutedEventArgs e)
        {
            // check for at least one machine selected
            if (!VMCMachineList.GetInstance().IsAnySelected())
            {
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow,
                        Properties.Resources.Select_machines_for_scan_warning,
                        Properties.Resources.HOME_WINDOW_Title,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                return;
            }
            // The flag must be set before Close, or OnClosing would show the exit prompt. The save
            // result is not checked, so the window still closes if the write fails.
            _closeRequested = true;
            VMCMachineList.GetInstance().SaveVMCScanList();
            NetworkScanner.GetInstance().DaySelection = GetDayFilter();
            this.Close();
            return;

        }

        /// <summary>
        /// Maps the combo box index to a DashboardDayType; for example, index 2 gives Days7. No
        /// selection (-1), or any index outside 0 to 6, falls back to All.
        /// </summary>
        private int GetDayFilter()
        {
            IxtaNex.DashboardDayType days = IxtaNex.DashboardDayType.All;
            int selectedIndex = VMCDayFrameComboBox.SelectedIndex;
            switch (selectedIndex)
            {
                case 0:
                    days = IxtaNex.DashboardDayType.All;
                    break;
                case 1:
                    days = IxtaNex.DashboardDayType.CurDay;
                    break;
                case 2:
                    days = IxtaNex.DashboardDayType.Days7;
                    break;
                case 3:
                    days = IxtaNex.DashboardDayType.Days30;
                    break;
                case 4:
                    days = IxtaNex.DashboardDayType.Days60;
                    break;
                case 5:
                    days = IxtaNex.DashboardDayType.Days90;
                    break;
                case 6:
                    days = IxtaNex.DashboardDayType.Days180;
                    break;
                default:
                    days = IxtaNex.DashboardDayType.All;
                    break;
            }

            return (int)days;
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            VMCMachineList.GetInstance().SelectAll();
            // Refresh re-reads every row so the control shows the changed Selected flags.
            _VMCMachineListCtrl.Items.Refresh();
        }

        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            VMCMachineList.GetInstance().ClearSelection();
            // Same refresh as in SelectAll_Click, here showing every flag cleared.
            _VMCMachineListCtrl.Items.Refresh();
        }
    }
}
