/*
 * Hosts a ReportViewer that shows or saves a report defined in an embedded RDLC resource.
 * LoadReport loads the definition, adds the caller's data sources and a product logo source,
 * applies parameters and refreshes in print layout. SaveReport loads the same way and then renders
 * to PDF on a background task, writing the bytes to the chosen path. A second task waits on the
 * render task and shows any error messages. The logo source is kept in a static field, so the logo
 * image is read once per process and shared by every window.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using Microsoft.Reporting.WinForms;
using BenefitsSummary.Utils;

namespace Zalvodor.Reports
{
    /// <summary>
    /// Interaction logic for ReportViewerWindow.xaml
    /// </summary>
    public partial class ReportViewerWindow : Window
    {
        /// <summary>
        /// Relative resource paths; GetLogoDataSource picks one of them based on the current
        /// product code.
        /// </summary>
        private const string LOGO_URL_ZALVODOR = "Images/Icons/Logo.png";
        private const string VLOCITY_LOGO_URL = "Images/VlocityIcon.png";
        
        // there should only ever be ONE report so storing it staticly should be safe
        // (and means it only needs to be loaded once)
        static ReportDataSource _reportDataSource;

        public ReportViewerWindow()
        {
            InitializeComponent();
            // The window icon follows the current product's icon path from ProductInfoHelper.
            this.Icon = GetMainIcon();
        }

        BitmapFrame GetMainIcon()
        {
            string iconURL = "pack://application:,,," + GetProductIcon;
            var iconUri = new Uri(iconURL,UriKind.RelativeOrAbsolute);
            return BitmapFrame.Create(iconUri);
        }

        public void LoadReport(string reportName, List<ReportDataSource> dataSources, List<ReportParameter> reportParameters, string savePath)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // For example, a reportName of "Summary" gives "BenefitsSummary.Reports.Summary.rdlc",
            // so the name must match an embedded resource exactly.
            string embeddedReportResource = String.Format("{0}.Reports.{1}.rdlc", "BenefitsSummary", reportName);
            
            Stream reportStream = assembly.GetManifestResourceStream(embeddedReportResource);
            // The savePath argument is also used as the report's display name.
            reportViewer1.LocalReport.DisplayName = savePath;
            reportViewer1.LocalReport.LoadReportDefinition(reportStream);
            reportStream.Dispose();
            foreach (var source in dataSources)
            {
                reportViewer1.LocalReport.DataSources.Add(source);
            }
            // The logo table is added after the caller's sources, under the name ReportLogo.
            reportViewer1.LocalReport.DataSources.Add(GetLogoDataSource());

            // A null or empty list skips SetParameters, leaving the report's own parameter
            // defaults in place.
            if (reportParameters != null && reportParameters.Count > 0)
            {
                reportViewer1.LocalReport.SetParameters(reportParameters);
            }

            reportViewer1.LocalReport.EnableExternalImages = true;
            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            reportViewer1.RefreshReport();
        }

        private ReportDataSource GetLogoDataSource()
        {
            // After the first call the cached source is returned as is, so a later change of
            // product code does not change the logo.
            if (_reportDataSource != null) return _reportDataSource;
            
            _reportDataSource = new ReportDataSource() {Name = "ReportLogo"};
            
            ReportDataSet.ReportLogoDataTable logoTable = 
                new ReportDataSet().ReportLogo;

            string strURL = LOGO_URL_ZALVODOR;
            // V-locity and VMC share the V-locity logo. Unknown codes fall through to the Zalvodor
            // logo.
            if (ProductInfoHelper.ProductCode == ProductInfoHelper.VLOCITY_PROD_CODE ||
                ProductInfoHelper.ProductCode == ProductInfoHelper.VMC_PROD_CODE)
                strURL = VLOCITY_LOGO_URL;

            var info = Application.GetResourceStream(new Uri(strURL, UriKind.Relative));
            Stream fileStream = info.Stream;
            // The buffer is sized to the whole stream, and one Read call fills it.
            byte[] logoBytes = new byte[fileStream.Length];
            fileStream.Read(logoBytes, 0, logoBytes.Length);
            fileStream.Dispose();

            // The table holds a single row with the raw image bytes.
            logoTable.AddReportLogoRow(logoBytes);

            _reportDataSource.Value = logoTable;
            return _reportDataSource;
        }

        public void SaveReport(string reportName, List<ReportDataSource> dataSources, List<ReportParameter> reportParameters, string savePath)
        {
            LoadReport(reportName, dataSources, reportParameters, savePath);
            var task = Task.Factory.StartNew(() =>
            {
                var bytes = reportViewer1.LocalReport.Render("PDF");
                // WriteAllBytes replaces any existing file at savePath.
                File.WriteAllBytes(savePath,bytes);
                
            });
            
            // This task waits on the render task so its exceptions are observed. Their messages are
            // shown on the UI thread through the Dispatcher.
            Task.Factory.StartNew(() =>
                                      {
                                          try
                                          {
                                              task.Wait();
                                          }
                                          catch (AggregateException aggregateException)
                                          {
                                              // Returning true marks each inner exception handled,
                                              // so nothing is rethrown; each one gets its own
                                              // message box, shown on the UI thread.
                                              aggregateException.Handle(
                                                      ex =>
                                                          {
                                                              Dispatcher.Invoke(new Action(() => MessageBox.Show(ex.Message)));
                                                              return true;
                                                          });
                                          }
                                          catch(Exception ex)
                                          {
                                              // Exceptions other than AggregateException show
                                              // their stack trace rather than their message.
                                              MessageBox.Show(ex.StackTrace);
                                          }
                                          
                                      });
        }

        //Updated so that product-specific icons can be used throughout the app. 
        string GetProductIcon
        {
            get
            {
                return ProductInfoHelper.IconSource;
            }
        }
 


    }
}
