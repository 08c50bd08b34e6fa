/*
 * Provides Save, Print and Close buttons that work from an IPrintInfo view model, taken from
 * DataContext when the control loads. The Enabled dependency property turns the Save and Print
 * buttons on or off together. Save asks for a PDF path and hands the report to a
 * ReportViewerWindow that is never shown, which renders it to that file. Print loads the same
 * report into a visible viewer window instead.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using BenefitsSummary.Properties;
using Zalvodor.Contracts;
using Zalvodor.Reports;
using BenefitsSummary;
using System;

namespace Zalvodor.UserControls
{
    /// <summary>
    /// Interaction logic for SaveAndPrintControl.xaml
    /// </summary>
    public partial class SaveAndPrintControl : UserControl
    {
        /// <summary>
        /// Assigned in OnLoaded; the click handlers rely on it having been set.
        /// </summary>
        IPrintInfo _viewModel;
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.Register("Enabled", typeof(bool), typeof(SaveAndPrintControl),
            new PropertyMetadata(true, PropertyChangedCallback));

        /// <summary>
        /// Sends changes made through bindings or styles to the CLR setter, so the buttons update.
        /// The setter's SetValue repeats the same value, which raises no further change.
        /// </summary>
        static void PropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((SaveAndPrintControl) sender).Enabled = (bool)args.NewValue;
        }

        public bool Enabled
        {
            get { return (bool) GetValue(EnabledProperty);}
            set
            {
                SetEnabled(value);
                SetValue(EnabledProperty, value);
            }
        }

        void SetEnabled(bool enabled)
        {
            SaveButton.IsEnabled = enabled;
            PrintButton.IsEnabled = enabled;
        }

        public SaveAndPrintControl()
        {
            InitializeComponent();
            // The change callback never runs for the default value true, so OnLoaded applies the
            // current value to the buttons.
            Loaded += OnLoaded;
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // The cast throws if DataContext is set to something other than an IPrintInfo.
            _viewModel = (IPrintInfo) DataContext;
            SetEnabled(Enabled);
        }

        void SaveClick(object sender, RoutedEventArgs e)
        {
            var saveDialog = new SaveFileDialog()
                                 {
                                     FileName = _viewModel.ReportSaveName,
                                     DefaultExt = "pdf",
                                     Filter = BenefitsSummary.Properties.Resources.Common_FileFilter_TextDocuments + " (.pdf)|*.pdf"
                                 };

            var dialogResult = saveDialog.ShowDialog();

            // If the dialog is cancelled, the result is false and nothing is saved.
            if (!dialogResult.Value)
                return;

            string savePath = saveDialog.FileName;

            ReportViewerWindow reportViewerWindow = new ReportViewerWindow();
            try
            {
                // This catch only sees exceptions thrown while the report loads; rendering errors
                // are reported by the window's own background task.
                reportViewerWindow.SaveReport(_viewModel.ReportName,
                                      _viewModel.ReportDataSources,
                                      _viewModel.ReportParameters,
                                      savePath);

            }
            catch(Exception ex)
            {
                MessageBox.Show(string.Format(BenefitsSummary.Properties.Resources.Common_UnableToSaveReport, ex.Message));
            }
            finally
            {
                reportViewerWindow.Close();
            }
        }

        void PrintClick(object sender, RoutedEventArgs e)
        {
            ReportViewerWindow reportViewerWindow = new ReportViewerWindow();
            reportViewerWindow.LoadReport(_viewModel.ReportName,
                                      _viewModel.ReportDataSources,
                                      _viewModel.ReportParameters,
                                      _viewModel.ReportSaveName);
            // The window opens non-modally, and ReportSaveName becomes the report's display name.
            reportViewerWindow.Show();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not just this control's window.
            App.Current.Shutdown();
        }
    }
}
