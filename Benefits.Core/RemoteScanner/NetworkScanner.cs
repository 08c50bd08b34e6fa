using System;

namespace Benefits.Core.RemoteScanner
{
    public class ProgressEventArgs : EventArgs
    {
        public int Completed { get; set; }
        public int Total { get; set; }
    }

    public class ScanDataEventArgs : EventArgs
    {
        public string xmlResult { get; set; }
        public string xmlStatus { get; set; }
    }

    /// <summary>
    /// One shared instance holds the machines to scan and the day range, and tells the views of
    /// the scan's progress and data. BenefitsInterop's scan raises the events.
    /// </summary>
    public class NetworkScanner
    {
        public delegate void UpdateDelegate(object source, ProgressEventArgs evt);
        public event UpdateDelegate ProgressChanged;
        public event EventHandler<ScanDataEventArgs> ScanDataObtained;

        /// <summary>
        /// A DashboardDayType or DaySelection value; a field, so it can be passed by ref.
        /// </summary>
        public int DaySelection;

        private MachineList _scanList = new MachineList();
        private static NetworkScanner _networkScanner = null;

        private NetworkScanner()
        {
        }

        public static NetworkScanner GetInstance()
        {
            if (_networkScanner == null)
            {
                _networkScanner = new NetworkScanner();
            }
            return _networkScanner;
        }

        public MachineList GetScanList()
        {
            return _scanList;
        }

        public void RaiseProgressChanged(int completed, int total)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, new ProgressEventArgs() { Completed = completed, Total = total });
            }
        }

        public void RaiseScanDataObtained(string xmlResult, string xmlStatus)
        {
            if (ScanDataObtained != null)
            {
                ScanDataObtained(this, new ScanDataEventArgs() { xmlResult = xmlResult, xmlStatus = xmlStatus });
            }
        }
    }
}
