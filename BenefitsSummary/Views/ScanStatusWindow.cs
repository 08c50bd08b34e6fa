/*
 * Shows the shared network scanner's machine list in a window centered over the main window, and
 * lets the user save that list as a CSV file. Loading binds the list and positions the window.
 * Export asks the scanner for CSV text, writes it to the chosen path and reports any failure in a
 * message box.
 */
using System;
using System.Windows;
using System.Resources;
using BenefitsSummary.Utils;
using System.Windows.Controls;
using Microsoft.Win32;

namespace BenefitsSummary.Views
{
    /// <summary>
    /// Interaction logic for ScanStatusWindow.xaml
    /// </summary>
    public partial class ScanStatusWindow : Window
    {
        public ScanStatusWindow()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ScanStatusWindow_Loaded);
        }

        private void ScanStatusWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Icon = BenefitsSummary.Utils.ProductInfoHelper.GetProductIcon();
            _TitleImage.Source = BenefitsSummary.Utils.ProductInfoHelper.GetProductIcon();

            // Bound to the single shared scanner's machine collection rather than to a copy taken
            // here.
            _statusList.ItemsSource = Benefits.Core.RemoteScanner.NetworkScanner.GetInstance().GetScanList().Machines;

            try
            {
                Application main = Application.Current;
                Window mainWindow = main.MainWindow;

                // Centers using sizes known once the window has loaded: a main window at Left 100
                // and Width 800, with this window 400 wide, gives Left 100 + (800 - 400) / 2 =
                // 300.
                this.Left = mainWindow.Left + (mainWindow.Width - this.ActualWidth) / 2;
                this.Top = mainWindow.Top + (mainWindow.Height - this.ActualHeight) / 2;
            }
            catch
            {
                //no main window?
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    
        private void ExportCSV_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "Summary of Benefits - " + DateTime.Now.ToString("dd-MMM-yyyy");
            dialog.DefaultExt = "csv";
            dialog.Filter = Properties.Resources.Common_FileFilter_TextDocuments + " (.csv)|*.csv";

            bool? result = dialog.ShowDialog();
            if (result.Value)
            {
                string fileName = dialog.FileName;
                string csvContent;

                try
                {
                    csvContent = "";
                    // ExportToCSV fills the string by reference; any non-zero return counts as
                    // failure and is thrown so that the catch below reports it.
                    if (0 != Benefits.Core.RemoteScanner.NetworkScanner.GetInstance().GetScanList().ExportToCSV(ref csvContent))
                    {
                        throw new Exception("Failed to export machine list.");
                    }

                    System.IO.File.WriteAllText(fileName, csvContent);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format(Properties.Resources.Common_UnableToSaveReport, ex.Message));
                }
            }
        }
    }
}
