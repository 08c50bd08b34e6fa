/*
 * A WPF dialog takes a server name and an SSL choice and builds an http or https address on port
 * 80 or 443. It asks the scanner wrapper for the managed machine list at that address and parses
 * the XML reply into the shared VMCMachineList singleton. The scanner must be passed in through
 * SetScannerInstance before the connect button is clicked, or the application shuts down. On
 * success the dialog hides, opens VMCMachineListWindow modally, then closes; each failure shows a
 * message and shuts the application down. A close started by the user asks for confirmation first.
 */
namespace BenefitsSummary.VMCViews
{
    using global::IxtaNex;
    using System;
    using System.ComponentModel;
    using System.Xml;
    using BenefitsSummary.Properties;
    using BenefitsInterop;
    using Benefits.Core.RemoteScanner;
    using System.Windows;

    /// <summary>
    /// VMCConnectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VMCConnectWindow : Window
    {
        /// <summary>
        /// Set only by the connect handler, so that closes it causes skip the confirmation in
        /// OnClosing.
        /// </summary>
        bool _closeRequested = false;
        CTBDTWrapper _refScanner;

        public VMCConnectWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the reference value is stored, so if the caller later reassigns its variable, this
        /// window does not see the change.
        /// </summary>
        public void SetScannerInstance(ref CTBDTWrapper scanner)
        {
            _refScanner = scanner;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // On a user close, Cancel keeps the window open, while OK shuts the application down
            // and returns without running the base handler.
            if (_closeRequested == false)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, Properties.Resources.Scanner_exit_dialog_message,
                    Properties.Resources.HOME_WINDOW_Title, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

                if (MessageBoxResult.Cancel == result)
                {
                    e.Cancel = true;
                }
                else
                {
                    Application.Current.Shutdown();
                    return;
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Returns 0 on success. Returns ERROR_INVALID_FORMAT both when the reply has no hosts and
        /// on any exception. The shared list is cleared first, so it is empty on the first two
        /// outcomes.
        /// </summary>
        public int LoadVMCMachineList(string resultXML)
        {
            int Error = 0;
            try
            {
                // step 1: load from XML
                VMCMachineList.GetInstance().Machines.Clear();
                XmlDocument docxml = new XmlDocument();
                // With no resolver, the document resolves no external resources, such as DTDs,
                // while loading the reply.
                docxml.XmlResolver = null;
                docxml.LoadXml(resultXML);
                // The pattern matches Host elements at any depth below any HostSystems element,
                // not only its direct children.
                XmlNodeList nodelist = docxml.SelectNodes("//HostSystems//Host");

                // return no machine
                if (nodelist.Count == 0)
                {
                    return Errors.ERROR_INVALID_FORMAT;
                }

                // Hosts are appended to the shared list in document order.
                foreach (XmlNode node in nodelist)
                {
                    AddSingleMachine(node);
                }
            }
            catch
            {
                Error = Errors.ERROR_INVALID_FORMAT;
            }
            return Error;
        }

        void AddSingleMachine(XmlNode machineNode)
        {
            // Each new machine starts unselected, and XmlHelper does the attribute conversions.
            Machine aMachine = new Machine();
            aMachine.Name = XmlHelper.GetXmlAttribute(machineNode, "Name");
            aMachine.Port = XmlHelper.GetXmlInt32Attribute(machineNode, "Port");
            aMachine.SSL = XmlHelper.GetXmlBoolAttribute(machineNode, "SSL");
            aMachine.Selected = false;
            VMCMachineList.GetInstance().Machines.Add(aMachine);
        }

        #region Commands binding
        private void ConnectVMC_Click(object sender, RoutedEventArgs e)
        {
            // Set before any check, so that every close started from this handler, including those
            // caused by the DialogResult assignments, skips the confirmation prompt.
            _closeRequested = true;

            uint retCode = 0;   
            string resultString;

            // The wait cursor is disposed at the end of this block, before the machine list window
            // opens.
            using (WaitCursor wt = new WaitCursor())
            {
                // scanner instance is not avaiable
                if (_refScanner == null)
                {
                    System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, Properties.Resources.INIT_ERROR_Local_ScannerInit, Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    ExitUI();
                    return;
                }

                // step 1: read machine list
                resultString = _refScanner.VMCGetManagedMachineList(GetVMCConnectString(), out retCode);

                // Any nonzero code from the wrapper is reported as a failed scanner
                // initialisation.
                if (retCode != 0)
                {
                    System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, Properties.Resources.INIT_ERROR_Local_ScannerInit, Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    ExitUI();
                    return;
                }

                // step 2: Load XML to Object
                retCode = (uint)LoadVMCMachineList(resultString);
                // LoadVMCMachineList returns either 0 or ERROR_INVALID_FORMAT, so any nonzero
                // value here means there are no usable machines.
                if (retCode != 0)
                {
                    System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, Properties.Resources.VMC_Connect_ERROR_No_machines, Title, MessageBoxButton.OK, MessageBoxImage.Hand);
                    ExitUI();
                    return;
                }
            }

            DialogResult = true;
            // This window stays hidden while the machine list window runs modally, and it closes
            // once that window returns.
            this.Visibility = Visibility.Collapsed;

            VMCMachineListWindow machineListWindow = new VMCMachineListWindow();
            machineListWindow.ShowDialog();
            Close();
        }
        #endregion

        void ExitUI()
        {
            DialogResult = false;
            // The application exits whatever the caller does with the false result.
            Application.Current.Shutdown();
        }

        string GetVMCConnectString()
        {
            string connectString = "https://";

            // This expects the check box never to be indeterminate, because reading Value on a
            // null IsChecked throws.
            if (_VMCSSLCheckBox.IsChecked.Value == false)
            {
                connectString = "http://";
            }

            connectString += _VMCServerNameText.Text.TrimEnd().TrimStart();
            connectString += _VMCSSLCheckBox.IsChecked.Value ? ":443" : ":80";

            return connectString;
        }
    }
}
