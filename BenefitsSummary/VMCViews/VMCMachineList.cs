using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Benefits.Core.RemoteScanner;
using BenefitsSummary.BusinessLogic;
using System.Collections.Generic;

namespace BenefitsSummary.VMCViews
{
    class VMCMachineList
    {
        /// <summary>
        /// Created lazily on the first GetInstance call and reused after that.
        /// </summary>
        private static VMCMachineList _vmcMacList = null;
        private const string MAC_LIST_FILE_NAME = "VMCScanMacList.txt";
       
        public List<Machine> Machines { get; set; }
        
        private VMCMachineList() {
            this.Machines = new List<Machine>();
        }
        public static VMCMachineList GetInstance() {
            if (_vmcMacList == null) {
                _vmcMacList = new VMCMachineList();
            }
            return _vmcMacList;
        }
        /// <summary>
        /// Clears Selected on every machine; returns false in every case, and the callers shown
        /// ignore the result.
        /// </summary>
        public bool ClearSelection() {
            bool bRetVal = false;

            var data = from mac in this.Machines
                       select mac; 
            foreach (var element in data) {
                element.Selected = false;
            }
            return bRetVal;
        }
        public bool SelectAll() {
            bool bRetVal = false;

            var data = from mac in this.Machines
                      select mac;
            foreach (var element in data) {
                element.Selected = true;
            }
            return bRetVal;
        }
        /// <summary>
        /// Marks each machine whose Name equals a name in sourceList. Machines not named there keep
        /// their current flag, so this adds to any existing selection rather than replacing it.
        /// </summary>
        public bool SelectList(MachineList sourceList) {
            bool bRetVal = false;

            var data = from mac in this.Machines
                       from sel in sourceList.Machines
                       where mac.Name == sel.Name
                       select mac;
            foreach (var element in data) {
                element.Selected = true;
            }
            return bRetVal;
        }
        /// <summary>
        /// True when at least one machine is selected; an empty list gives false.
        /// </summary>
        public bool IsAnySelected() {
            bool bRetVal = false;

            var data = from mac in this.Machines
                       where mac.Selected
                       select mac;
            if (data.Any()) bRetVal = true;
            return bRetVal;
        }
        /// <summary>
        /// Swaps the executable's file name in the entry assembly path for the list file name, so
        /// "...\App\BenefitsSummary.exe" becomes "...\App\VMCScanMacList.txt". On any exception the
        /// bare file name is returned instead, which resolves against the current directory.
        /// </summary>
        public static string GetVMCMachineListFile() {
            string listFile = MAC_LIST_FILE_NAME;
            string fullPath = "";
            string fileName = "BenefitsSummary.exe";
            try {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (entryAssembly.GetModules() != null) fileName = entryAssembly.GetModules()[0].Name;
                fullPath = entryAssembly.Location;
                listFile = fullPath.Replace(fileName, MAC_LIST_FILE_NAME);
            }
            catch
            { }
            return listFile;
        }
        /// <summary>
        /// Replaces the file's contents with the given text; returns true on success and false if
        /// any exception occurs.
        /// </summary>
        private bool WriteMacListToFile(string filename, string machineList) {
            bool bRetVal = false;
            try {
                using (StreamWriter outfile = new StreamWriter(filename))
                {
                    outfile.Write(machineList);
                }
                bRetVal = true;
            }
            catch (Exception) {}
            return bRetVal;
        }
        public int SaveVMCScanList() {
            int ret = 0;

            string saveString = "";
            foreach (Machine mac in _vmcMacList.Machines) {
                if (mac.Selected) {
                    saveString += mac.SSL ? "https://" : "http://";
                    saveString += mac.Name + ":" + mac.Port + ";";
                }
            }
            string fileName = GetVMCMachineListFile();
            if (!WriteMacListToFile(fileName, saveString)){
                ret = (int)BusinessEntityStatus.FILE_WRITE_FAILED;
            }
            return ret;
        }
        public static int LoadVMCScanList(ref string vmcScanMacList) {
            int ret = 0;
            if (!System.IO.File.Exists(GetVMCMachineListFile())) return (int)BusinessEntityStatus.FILE_READ_FAILED; 
            try {
                using (StreamReader infile = new System.IO.StreamReader(GetVMCMachineListFile()))
                {
                    vmcScanMacList = infile.ReadToEnd();
                    vmcScanMacList = vmcScanMacList.Replace("\r\n", "").Trim();
                    vmcScanMacList = vmcScanMacList.TrimEnd(';');
                }
            }
            catch (Exception) { ret = (int)BusinessEntityStatus.FILE_READ_FAILED; }
            return ret;
        }
    }
}
