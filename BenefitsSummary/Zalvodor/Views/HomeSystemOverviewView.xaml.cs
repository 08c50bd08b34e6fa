/*
 * Code-behind for a dashboard page that shows hourly charts, memory figures and date-range pickers
 * from a HomeSystemOverviewViewModel. The constructor takes the view model from DataContext or
 * creates one, and routes the network scanner's scan data to it. It also listens for the view
 * model's HourlyDataUpdate, which redraws the charts, resizes the total text, moves the earliest
 * selectable date and recolours the memory labels. OnLoaded runs on each Loaded event. It sets the
 * panes and title for the product code, re-attaches handlers, resets the pickers and captures the
 * normal text colour. Help and buy buttons open fixed pages through the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxtaNex;
using BenefitsSummary.Properties;
using BenefitsSummary.Utils;
using Zalvodor.ViewModels;
using Benefits.Core.RemoteScanner;
using System.Windows.Input;

namespace Zalvodor.Views
{
    /// <summary>
    /// Interaction logic for HomeSystemOverviewView.xaml
    /// </summary>
    public partial class HomeSystemOverviewView : UserControl
    {
        /// <summary>
        /// White is only a fallback for normal memory status. OnLoaded replaces it with a copy of
        /// the markup's colour for _usedMemTitle, so normal status brings back that look.
        /// </summary>
        private SolidColorBrush _normalTextBrush = new SolidColorBrush(Colors.White);
        private SolidColorBrush _warningTextBrush = new SolidColorBrush(Color.FromRgb( 0xff, 0xcc, 0x00));
        private SolidColorBrush _errorTextBrush = new SolidColorBrush(Colors.Red);
        /// <summary>
        /// Set only outside design mode, and read by every handler below.
        /// </summary>
        private HomeSystemOverviewViewModel _viewModel;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public HomeSystemOverviewView()
        {
            InitializeComponent();
            // In the designer, no view model is created and the scanner singleton is not hooked.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                // A DataContext set in markup is kept, and the cast below then requires it to be a
                // HomeSystemOverviewViewModel.
                if (DataContext == null)
                {
                    DataContext = new HomeSystemOverviewViewModel();
                }
                _viewModel = (HomeSystemOverviewViewModel)DataContext;
                // The scanner singleton hands scan data straight to the view model. The view only
                // reacts later, through HourlyDataUpdate.
                NetworkScanner.GetInstance().ScanDataObtained += _viewModel.NWScanner_ScanDataObtained;
                _viewModel.HourlyDataUpdate += _viewModel_HourlyDataUpdate;
            }
            // Loaded can fire more than once, so all per-load setup lives in OnLoaded.
            Loaded += (sender, args) => OnLoaded();
        }

        #region Event Handler

        private void OnLoaded()
        {
            // The selection handler is only attached once the view has loaded. Loaded fires again
            // when the view is shown again, so each handler is removed before it is added.
            DayFrameComboBox.SelectionChanged -= DayFrameComboBox_SelectionChanged;
            DayFrameComboBox.SelectionChanged += DayFrameComboBox_SelectionChanged;
            // Both panes are shown for one product code and collapsed for every other code.
            if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE)
            {
                _dateRangeSelector.Visibility = Visibility.Visible;
                _featurePane.Visibility = Visibility.Visible;
            }
            else
            {
                _dateRangeSelector.Visibility = Visibility.Collapsed;
                _featurePane.Visibility = Visibility.Collapsed;
            }

            // For this product code, the title joins the page-title resource, the
            // since-installation label and the view model's earliest database time text in
            // parentheses.
            if (ProductInfoHelper.ProductCode == ProductInfoHelper.ZALVODOR_PROD_CODE)
            {
                _pageTitle.Text = BenefitsSummary.Properties.Resources.SystemOverview_PageTitle_Home + ": " + BenefitsSummary.Properties.Resources.SystemOverviewView_Since_Installation + " (" + _viewModel.EarliestDBInitTimeText + ")";
            }
            _expandAllControl.Expanded -= _expandAllControl_Expanded;
            _expandAllControl.Expanded += _expandAllControl_Expanded;
            _expandAllControl.Collapsed -= _expandAllControl_Collapsed;
            _expandAllControl.Collapsed += _expandAllControl_Collapsed;

            // Each load starts with the day selection panel hidden and the database start date
            // shown, then resets both pickers.
            _daySelectionPanel.Visibility = Visibility.Collapsed;
            _dbStartDate.Visibility = Visibility.Visible;
            SetupDefaultDays();

            _StartDatePicker.KeyUp -= _CustomDatePicker_KeyUp;
            _StartDatePicker.KeyUp += _CustomDatePicker_KeyUp;
            _EndDatePicker.KeyUp -= _CustomDatePicker_KeyUp;
            _EndDatePicker.KeyUp += _CustomDatePicker_KeyUp;

            // The markup's foreground colour becomes the normal brush, copied into a new brush
            // rather than sharing the instance. If the foreground is not a solid brush, the white
            // default stays.
            if (_usedMemTitle.Foreground is SolidColorBrush)
            {
                _normalTextBrush = new SolidColorBrush(((SolidColorBrush)_usedMemTitle.Foreground).Color);
            }
            // Colours are applied here because HourlyDataUpdate skips them until IsLoaded is true.
            UpdateMemoryColors();
        }

        /// <summary>
        /// Any change of the day-frame selection re-sends the whole range to the view model.
        /// Marking it handled keeps the routed SelectionChanged event from bubbling to parent
        /// elements.
        /// </summary>
        private void DayFrameComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DayHourSelectionChanged();
            e.Handled = true;
        }

        /// <summary>
        /// F4 opens a date picker's calendar from the keyboard. Key-ups from any sender that is not
        /// a DatePicker are ignored.
        /// </summary>
        private void _CustomDatePicker_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            DatePicker dp = sender as DatePicker;
            if (dp == null)
            {
                return;
            }
            if (e.Key == Key.F4)
            {
                dp.IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Both pickers may only show days from the date part of DBInitTime up to today. The start
        /// picker selects the first of these days and the end picker selects today. For example, if
        /// DBInitTime is three days ago at 15:40, the start picker selects midnight of that day and
        /// neither picker offers an earlier date.
        /// </summary>
        private void SetupDefaultDays()
        {
            // Reset start/end date pickers to defaults.
            _StartDatePicker.SelectedDate = _viewModel.DBInitTime.Date;
            _EndDatePicker.SelectedDate = DateTime.Today;

            _StartDatePicker.DisplayDateStart = _viewModel.DBInitTime.Date;
            _EndDatePicker.DisplayDateStart = _viewModel.DBInitTime.Date;

            _StartDatePicker.DisplayDateEnd = DateTime.Today;
            _EndDatePicker.DisplayDateEnd = DateTime.Today;
        }
        private void _expandAllControl_Collapsed(object sender, RoutedEventArgs e)
        {
            // A chart's own expander raises the same bubbling event; only the group's is handled.
            if (e.OriginalSource != _expandAllControl)
            {
                return;
            }
            // The header now offers the opposite action, expanding, and the view model then
            // collapses every chart.
            _expandAllControl.Header = BenefitsSummary.Properties.Resources.SystemOverviewView_Graphs_ExpandAll;
            _viewModel.CollapseAll();
        }

        private void _expandAllControl_Expanded(object sender, RoutedEventArgs e)
        {
            // This is the same filter as in the Collapsed handler: only the group expander's own
            // event switches the header and expands the charts.
            if (e.OriginalSource != _expandAllControl)
            {
                return;
            }
            _expandAllControl.Header = BenefitsSummary.Properties.Resources.SystemOverviewView_Graphs_CollapseAll;
            _viewModel.ExpandAll();
        }

        /// <summary>
        /// Runs on each HourlyDataUpdate from the view model. Charts are redrawn first, then the
        /// total text size and the earliest selectable date follow the new data.
        /// </summary>
        private void _viewModel_HourlyDataUpdate()
        {
            RefreshHourlyGraphs();
            AdjustControlFontsToFitinView();
            UpdateDateBounds();
            // Before the view is loaded, the normal brush is not taken yet; OnLoaded colours then.
            if (IsLoaded)
            {
                UpdateMemoryColors();
            }
        }

        /// <summary>
        /// Maps GetMemoryStatus to one of three brushes: Error to red, Warning to the warning
        /// brush, and any other status to the normal brush.
        /// </summary>
        private void UpdateMemoryColors()
        {
            DSHBrdMemoryStatus memoryStatus = _viewModel.GetMemoryStatus();
            if (memoryStatus == DSHBrdMemoryStatus.Error)
            {
                SetForegroundForMemoryControls(_errorTextBrush);
            }
            else if (memoryStatus == DSHBrdMemoryStatus.Warning)
            {
                SetForegroundForMemoryControls(_warningTextBrush);
            }
            else
            {
                SetForegroundForMemoryControls(_normalTextBrush);
            }
        }

        /// <summary>
        /// The total text drops to font size 20 when it has more than 18 characters. A 19-character
        /// value is shrunk, while an 18-character one keeps the size set in markup.
        /// </summary>
        private void AdjustControlFontsToFitinView()
        {
            if (_viewModel.NumofTotalIOEliminated.Length > 18)
            {
                _totalIODisplayText.FontSize = 20;
            }
        }

        /// <summary>
        /// Only the lower bound follows DBInitTime, which can change with new data. Selected dates
        /// and the upper bound of today set by SetupDefaultDays are left as they are.
        /// </summary>
        private void UpdateDateBounds()
        {
            _StartDatePicker.DisplayDateStart = _viewModel.DBInitTime.Date;
            _EndDatePicker.DisplayDateStart = _viewModel.DBInitTime.Date;
        }

        /// <summary>
        /// Every memory title and value takes the same brush, so the whole memory section shows one
        /// status colour.
        /// </summary>
        private void SetForegroundForMemoryControls(SolidColorBrush brush)
        {
            _usedMemTitle.Foreground = brush;

            _memOverviewTotal.Foreground = brush;
            _memOverviewTotVal.Foreground = brush;
            _memOverViewCached.Foreground = brush;
            _memOverviewCachedVal.Foreground = brush;
            _memAVGText.Foreground = brush;
            _memMINText.Foreground = brush;
            _memMAXText.Foreground = brush;

            _memAvailTitle.Foreground = brush;
            _memAvailAvg.Foreground = brush;
            _memAvailMin.Foreground = brush;
            _memAvailMax.Foreground = brush;

            _memUsedTitle.Foreground = brush;
            _memUsedAvg.Foreground = brush;
            _memUsedMin.Foreground = brush;
            _memUsedMax.Foreground = brush;
        }

        #endregion
        #region Refresh graphs

        /// <summary>
        /// For each data type that has a chart, this sets the chart's Y format from the view model,
        /// then hands the chart the series from GetDataSeries. The two memory averages, and any
        /// other type, draw nothing here.
        /// </summary>
        private void RefreshSingleGraph(Dashboard24HrDataType dataType)
        {
            switch (dataType)
            {
                case Dashboard24HrDataType.TotIOElimCount:
                    ChartTotalIOEliminated.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartTotalIOEliminated.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.ReadIOElimPct:
                    ChartPctReadIOEliminated.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartPctReadIOEliminated.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.ReadIOElimCount:
                    ChartReadIOEliminated.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartReadIOEliminated.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.WriteIOElimPct:
                    ChartPctWriteIOEliminated.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartPctWriteIOEliminated.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.WriteIOElimCount:
                    ChartWriteIOEliminated.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartWriteIOEliminated.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.CacheHitIOSizeGB:
                    ChartDataSatisfiedFromCache.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartDataSatisfiedFromCache.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.ReadWritePct:
                    ChartReadWritePct.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartReadWritePct.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.IOResponseTime:
                    ChartIORespTime.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartIORespTime.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.Throughput:
                    ChartThroughPutGBTotal.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartThroughPutGBTotal.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.ThroughputMBps:
                    ChartThroughputMBPerSec.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartThroughputMBPerSec.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                    case Dashboard24HrDataType.FragsPreventedByIW:
                    ChartFragsPreventedIW.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartFragsPreventedIW.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.IOPS:
                    ChartIOPS.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartIOPS.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.IOTimeSaved:
                    ChartIOTimeSaved.chartControl.DisplayFormatY = _viewModel.GetYFormatter(dataType);
                    ChartIOTimeSaved.ProvideChartData(_viewModel.GetDataSeries(dataType));
                    break;
                case Dashboard24HrDataType.AvgAvailMem:
                case Dashboard24HrDataType.AvgMemUsedByIM:
                default: break;
            }
        }

        private void RefreshHourlyGraphs()
        {
            // Steps through the enum from TotIOElimCount while its integer value is below 16, with
            // one RefreshSingleGraph call each. Types without a chart case fall to the default
            // branch and do nothing.
            for (Dashboard24HrDataType t = Dashboard24HrDataType.TotIOElimCount; (int)t < 16; t++)
            {
                RefreshSingleGraph(t);
            }
        }
        #endregion
        #region Day Hour interval changed
        /// <summary>
        /// An empty picker stands for the default range of SetupDefaultDays: the start of the
        /// recorded history, or today.
        /// </summary>
        private void DayHourSelectionChanged()
        {
            // This is the only place in this class that sends the dates to the view model. A date
            // edited without a change of the combo box selection reaches the view model only on
            // the next selection change.
            int index = DayFrameComboBox.SelectedIndex;

            _viewModel.DayHourSelectionChanged(index, 0, _StartDatePicker.SelectedDate ?? _viewModel.DBInitTime.Date, _EndDatePicker.SelectedDate ?? DateTime.Today);
        }
        #endregion
        #region Page links

        /// <summary>
        /// Handles the Window.Click event of the BuyNow command,
        /// opens default browser to the contact page
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event arguments</param>
        private void BuyNow_Click(object sender, RoutedEventArgs e)
        {
            // The address is fixed, and it is also shown in the error message if opening fails.
            string url = "http://learn.vendor.example/V-locity-Contact.html?utm_source=eval-sw&utm_medium=eval-link&utm_campaign=V-locity-contact";
            try
            {
                // Process.Start with a bare address asks the shell to open it with its default
                // handler. Any failure shows an error dialog titled with the buy-now accessibility
                // text.
                Process.Start(url);
            }
            catch (Exception)
            {
                MessageDialog.ShowDialog(BenefitsSummary.Properties.Resources.Command_BuyNow_AccessibilityText,
                    string.Format(
                        BenefitsSummary.Properties.Resources.OnlineStoreConnectionErrorMessage,
                        url),
                        null,
                        MessageDialogImage.Error,
                        MessageDialogButtons.Ok);
            }
        }

        /// <summary>
        /// Probes the address by downloading it as a string and discards the body. It returns true
        /// only if the download completes, and false on any exception, such as a malformed address
        /// or a network or server error.
        /// </summary>
        private static bool IsURLAvailable(string url)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadString(url);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the probe succeeds and Process.Start does not throw. An
        /// unreachable page returns false without any message, while a failed launch shows the
        /// exception's message. Every caller below ignores the result.
        /// </summary>
        private static bool ShowOnlineHelp(string strURL)
        {
            var error = false;
            if (!IsURLAvailable(strURL))
            {
                return error;
            }
            try
            {
                Process.Start(strURL);
                error = false;
            }
            catch (Exception ex)
            {
                error = true;
                MessageBox.Show(ex.Message);
            }
            return !error;
        }
        #region help OnlineHelp
        /// <summary>
        /// Each help button opens a fixed page through ShowOnlineHelp. The first three buttons
        /// share one page and the last three share another.
        /// </summary>
        private void _helpIOEliminated_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/Benefits.htm";
            ShowOnlineHelp(strURL);
        }

        private void _helpStorageTimeSaved_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/Benefits.htm";
            ShowOnlineHelp(strURL);
        }

        private void _helpFileSysOpt_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/Benefits.htm";
            ShowOnlineHelp(strURL);
        }

        private void _helpIOPS_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/IO_Performance.htm";
            ShowOnlineHelp(strURL);
        }

        private void _helpTotalWorkload_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/IO_Performance.htm";
            ShowOnlineHelp(strURL);
        }

        private void _helpMemoryUsage_Click(object sender, RoutedEventArgs e)
        {
            string strURL = "http://downloads.vendor.example/helpfiles/Product16_English/Content/IO_Performance.htm";
            ShowOnlineHelp(strURL);
        }
        #endregion

        #endregion
    }
}
