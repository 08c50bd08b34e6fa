// Stand-in for the native scanning library (CTBDT) that CTBDTWrapper calls, and for its network
// of agents: host H is the file H.xml in the folder named by the CTBDT_NETWORK environment
// variable, else the "network" folder beside the program. See README.md for the file format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using Benefits.Core.RemoteScanner;

namespace BenefitsInterop
{
    public delegate void CTBDT_ProgressCallback(Int32 completed, Int32 total);

    public static unsafe class CTBDT
    {
        private static readonly int[] _daysBack = { 0, 1, 7, 30, 60, 90, 180 };
        private static readonly Int32 CT_ERROR_HOST_UNREACHABLE = unchecked((Int32)CTBDTErrors.CT_ERROR_HOST_UNREACHABLE);

        /// <summary>
        /// The handle is a GCHandle to the list of machines added so far.
        /// </summary>
        public static Int32 CTBDT_Init(void** phCTbdt)
        {
            *phCTbdt = GCHandle.ToIntPtr(GCHandle.Alloc(new List<Machine>())).ToPointer();
            return 0;
        }

        public static Int32 CTBDT_Cleanup(void* hCTbdt)
        {
            GCHandle.FromIntPtr(new IntPtr(hCTbdt)).Free();
            return 0;
        }

        public static Int32 CTBDT_AddMachines(void* hCTbdt, sbyte* machineList)
        {
            MachineList parsed = new MachineList();
            if (parsed.LoadMachineList(new string(machineList)) != Errors.ERROR_SUCCESS)
            {
                return unchecked((Int32)CTBDTErrors.CT_ERROR_BADPARAM);
            }
            Machines(hCTbdt).AddRange(parsed.Machines);
            return 0;
        }

        /// <summary>
        /// Scans the added machines in order, calling progress after each, and returns the
        /// benefits summary and scan status XML as ANSI strings the caller frees with FreeHGlobal.
        /// </summary>
        public static Int32 CTBDT_Scan(void* hCTbdt, Int32 daySelection, CTBDT_ProgressCallback progress, sbyte** resultXML, sbyte** statusXML)
        {
            List<Machine> machines = Machines(hCTbdt);
            DateTime from = DateTime.MinValue;
            if (daySelection > 0 && daySelection < _daysBack.Length)
            {
                from = DateTime.UtcNow.AddDays(-_daysBack[daySelection]);
            }

            XmlDocument status = new XmlDocument();
            XmlElement statusRoot = (XmlElement)status.AppendChild(status.CreateElement("ScanStatus"));
            // Each reachable host's value of each attribute, over the counted hours and per hour of day.
            Dictionary<string, List<long>> totals = new Dictionary<string, List<long>>();
            Dictionary<string, List<long>>[] hourly = NewHours();
            DateTime earliest = DateTime.MaxValue;
            long features = 0;

            for (int i = 0; i < machines.Count; i++)
            {
                XmlElement hostStatus = status.CreateElement("Host");
                hostStatus.SetAttribute("Name", machines[i].Name);
                XmlElement host = LoadHost(machines[i].Name);
                if (host == null)
                {
                    hostStatus.SetAttribute("Status", CT_ERROR_HOST_UNREACHABLE.ToString());
                }
                else
                {
                    hostStatus.SetAttribute("Status", "0");
                    foreach (string section in new string[] { "Product", "Summary" })
                    {
                        if (host[section] != null)
                        {
                            hostStatus.AppendChild(status.ImportNode(host[section], true));
                        }
                    }
                    features |= ParseHex(host.GetAttribute("features"));
                    Dictionary<string, List<long>> hostTotals = new Dictionary<string, List<long>>();
                    Dictionary<string, List<long>>[] hostHourly = NewHours();
                    foreach (XmlElement hour in host.GetElementsByTagName("Hour"))
                    {
                        DateTime time = DateTime.Parse(hour.GetAttribute("time"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                        if (time < earliest)
                        {
                            earliest = time;
                        }
                        if (time < from)
                        {
                            continue;
                        }
                        AddHour(hostTotals, hour);
                        AddHour(hostHourly[time.ToLocalTime().Hour], hour);
                    }
                    AddHost(totals, hostTotals);
                    for (int h = 0; h < 24; h++)
                    {
                        AddHost(hourly[h], hostHourly[h]);
                    }
                }
                statusRoot.AppendChild(hostStatus);
                if (progress != null)
                {
                    progress(i + 1, machines.Count);
                }
            }

            XmlDocument result = new XmlDocument();
            XmlElement root = (XmlElement)result.AppendChild(result.CreateElement("CTBenefitsSummary"));
            string localTime = (earliest == DateTime.MaxValue) ? "" : earliest.ToLocalTime().ToString("s");
            string gmtTime = (earliest == DateTime.MaxValue) ? "" : earliest.ToString("s");
            AppendValue(root, "TableInitTime", localTime);
            AppendValue(root, "GMTTableInitTime", gmtTime);
            AppendValue(root, "features", "0x" + features.ToString("X"));
            AppendHour(root.AppendChild(result.CreateElement("HourTotals")), totals);
            XmlNode hourlyData = root.AppendChild(result.CreateElement("HourlyData"));
            foreach (Dictionary<string, List<long>> hour in hourly)
            {
                AppendHour(hourlyData, hour);
            }

            *resultXML = ToAnsi(result.OuterXml);
            *statusXML = ToAnsi(status.OuterXml);
            return 0;
        }

        /// <summary>
        /// The hosts a management server lists; connectString is "http(s)://server:port".
        /// </summary>
        public static Int32 CTBDT_VMCGetManagedMachineList(void* hCTbdt, sbyte* connectString, sbyte** resultXML)
        {
            XmlElement server = LoadHost(new string(connectString));
            if (server == null)
            {
                return CT_ERROR_HOST_UNREACHABLE;
            }
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("HostSystems"));
            foreach (XmlElement managed in server.GetElementsByTagName("Managed"))
            {
                XmlElement host = doc.CreateElement("Host");
                host.SetAttribute("Name", managed.GetAttribute("Name"));
                host.SetAttribute("Port", managed.GetAttribute("Port"));
                host.SetAttribute("SSL", managed.GetAttribute("SSL"));
                root.AppendChild(host);
            }
            *resultXML = ToAnsi(doc.OuterXml);
            return 0;
        }

        /// <summary>
        /// The Version, License and Install sections of a machine given as "http(s)://name:port".
        /// </summary>
        public static Int32 CTBDT_GetProductInfo(void* hCTbdt, sbyte* machine, sbyte** resultXML)
        {
            XmlElement host = LoadHost(new string(machine));
            if (host == null)
            {
                return CT_ERROR_HOST_UNREACHABLE;
            }
            if (host["ProductInfo"] == null)
            {
                return unchecked((Int32)CTBDTErrors.CT_ERROR_NOTFOUND);
            }
            *resultXML = ToAnsi(host["ProductInfo"].OuterXml);
            return 0;
        }

        private static List<Machine> Machines(void* hCTbdt)
        {
            return (List<Machine>)GCHandle.FromIntPtr(new IntPtr(hCTbdt)).Target;
        }

        /// <summary>
        /// Takes a host name or a machine definition; null when the host has no file.
        /// </summary>
        private static XmlElement LoadHost(string hostName)
        {
            Machine mac = new Machine();
            if (mac.FromString(hostName, ref mac) == Errors.ERROR_SUCCESS)
            {
                hostName = mac.Name;
            }
            string folder = Environment.GetEnvironmentVariable("CTBDT_NETWORK");
            if (String.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "network");
            }
            string file = Path.Combine(folder, hostName + ".xml");
            if (!File.Exists(file))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement;
        }

        private static Dictionary<string, List<long>>[] NewHours()
        {
            Dictionary<string, List<long>>[] hours = new Dictionary<string, List<long>>[24];
            for (int h = 0; h < 24; h++)
            {
                hours[h] = new Dictionary<string, List<long>>();
            }
            return hours;
        }

        private static void AddValue(Dictionary<string, List<long>> values, string name, long value)
        {
            if (!values.ContainsKey(name))
            {
                values[name] = new List<long>();
            }
            values[name].Add(value);
        }

        private static void AddHour(Dictionary<string, List<long>> values, XmlElement hour)
        {
            foreach (XmlAttribute attribute in hour.Attributes)
            {
                if (attribute.Name != "time")
                {
                    AddValue(values, attribute.Name, Int64.Parse(attribute.Value, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Combines a host's hours: counters add up; of the levels, min takes the smallest, max
        /// the largest, and avg, pct and the _mb sizes the mean.
        /// </summary>
        private static void AddHost(Dictionary<string, List<long>> network, Dictionary<string, List<long>> hours)
        {
            foreach (KeyValuePair<string, List<long>> values in hours)
            {
                long value = values.Value.Sum();
                if (values.Key.Contains("min"))
                {
                    value = values.Value.Min();
                }
                else if (values.Key.Contains("max"))
                {
                    value = values.Value.Max();
                }
                else if (values.Key.Contains("avg") || values.Key.Contains("pct") || values.Key.EndsWith("_mb"))
                {
                    value = value / values.Value.Count;
                }
                AddValue(network, values.Key, value);
            }
        }

        /// <summary>
        /// One child element per attribute, its value in the "value" attribute: the hosts' values
        /// added together, but the pct attributes take the hosts' mean.
        /// </summary>
        private static void AppendHour(XmlNode parent, Dictionary<string, List<long>> network)
        {
            XmlElement hour = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement("Hour"));
            foreach (KeyValuePair<string, List<long>> values in network)
            {
                long value = values.Key.Contains("pct") ? values.Value.Sum() / values.Value.Count : values.Value.Sum();
                AppendValue(hour, values.Key, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private static void AppendValue(XmlElement parent, string name, string value)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.SetAttribute("value", value);
            parent.AppendChild(element);
        }

        private static long ParseHex(string value)
        {
            if (value.StartsWith("0x"))
            {
                value = value.Substring(2);
            }
            return (value.Length == 0) ? 0 : Int64.Parse(value, NumberStyles.AllowHexSpecifier);
        }

        private static sbyte* ToAnsi(string text)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(text).ToPointer();
        }
    }
}
