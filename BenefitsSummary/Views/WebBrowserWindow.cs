/*
 * Opens a window that navigates its embedded browser to NavigateURL once loaded, and closes with
 * an error message if no address was given.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BenefitsSummary.Utils;
using System.Resources;


namespace BenefitsSummary.Views
{
    public partial class WebBrowserWindow : Window
    {
        /// <summary>
        /// Must be set before the window loads, since it is read only in the Loaded handler.
        /// </summary>
        public String NavigateURL { get; set; }

        public WebBrowserWindow()
        {
            InitializeComponent();
            SetupProductLook();

            this.Loaded += new RoutedEventHandler(WebBrowserWindow_Loaded);
        }

        private void SetupProductLook()
        {
            Icon = BenefitsSummary.Utils.ProductInfoHelper.GetProductIcon();
            this.Title = BenefitsSummary.Utils.ProductInfoHelper.MainTitle;
        }
        private void WebBrowserWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(NavigateURL))
            {
                MessageBox.Show(this, Properties.Resources.WebBrowser_No_URL_Set, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Close();
                return;
            }

            try
            {
                // RelativeOrAbsolute also accepts relative strings; a malformed string or a
                // navigation error is shown in a message box and the window stays open.
                Uri myUri = new Uri(NavigateURL, UriKind.RelativeOrAbsolute);
                _myBrowserControl.Navigate(myUri);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void _Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
