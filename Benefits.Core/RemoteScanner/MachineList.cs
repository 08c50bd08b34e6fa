using System;
using System.Collections.Generic;

namespace Benefits.Core.RemoteScanner
{
    /// <summary>
    /// The machines of one scan, in the order they were listed.
    /// </summary>
    public class MachineList
    {
        public List<Machine> Machines { get; set; }

        public MachineList()
        {
            Machines = new List<Machine>();
        }

        /// <summary>
        /// Replaces the list with the ';'-separated machines, such as
        /// "https://host1:13568;http://host2:13568". Returns ERROR_NO_ENTRIES for an empty list and
        /// ERROR_INVALID_FORMAT for a bad entry.
        /// </summary>
        public int LoadMachineList(string machineList)
        {
            Machines.Clear();
            if (String.IsNullOrEmpty(machineList))
            {
                return Errors.ERROR_NO_ENTRIES;
            }

            foreach (string entry in machineList.Split(new char[] { ';' }))
            {
                Machine newMac = new Machine();
                int ret = newMac.FromString(entry, ref newMac);
                if (ret != Errors.ERROR_SUCCESS)
                {
                    return ret;
                }
                Machines.Add(newMac);
            }
            return Errors.ERROR_SUCCESS;
        }

        /// <summary>
        /// Puts the scanned data onto the listed machine of that name. The listed port, SSL and
        /// tick stay.
        /// </summary>
        public void UpdateMachineStatus(string name, Machine machine)
        {
            int index = Machines.FindIndex(mac => mac.Name == name);
            if (index < 0)
            {
                return;
            }
            machine.Port = Machines[index].Port;
            machine.SSL = Machines[index].SSL;
            machine.Selected = Machines[index].Selected;
            machine.Status = (machine.ErrorCode == 0) ? MachineStatus.Success : MachineStatus.Failed;
            Machines[index] = machine;
        }

        public int Total
        {
            get { return Machines.Count; }
        }

        public int TotalSuccess
        {
            get { return Machines.FindAll(mac => mac.Status == MachineStatus.Success).Count; }
        }

        /// <summary>
        /// A header line in Machine.ToCSV's column order, then one line per machine. Returns 0.
        /// </summary>
        public int ExportToCSV(ref string csv)
        {
            csv = "Machine,Total I/O Eliminated,Total I/O,Total Workload (GB),% I/O Eliminated,"
                + "Read I/O Eliminated,% Reads Eliminated,Total Reads,Read (GB),"
                + "Write I/O Eliminated,% Writes Eliminated,Total Writes,Written (GB),"
                + "System Memory (GB),Available Memory (GB),Cache Memory (GB),Read From Cache (GB),"
                + "SQL Installed,I/O Time (s)" + Environment.NewLine;
            foreach (Machine mac in Machines)
            {
                csv += mac.ToCSV() + Environment.NewLine;
            }
            return Errors.ERROR_SUCCESS;
        }
    }
}
