// Stand-in for the report viewer (Microsoft.ReportViewer.WinForms), which no package source
// serves here: it reads the names a report definition declares, checks the parameters against
// them and renders a one-page PDF that lists the parameters. It draws no report layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }

        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class LocalReport
    {
        private List<string> _parameterNames = new List<string>();
        private List<ReportParameter> _parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
            DataSetNames = new List<string>();
        }

        public string DisplayName { get; set; }
        public bool EnableExternalImages { get; set; }
        public List<ReportDataSource> DataSources { get; private set; }
        public List<string> DataSetNames { get; private set; }

        /// <summary>
        /// Reads the names of the parameters and datasets the RDL definition declares.
        /// </summary>
        public void LoadReportDefinition(Stream definition)
        {
            XmlDocument rdl = new XmlDocument();
            rdl.Load(definition);
            _parameterNames.Clear();
            DataSetNames.Clear();
            foreach (XmlElement element in rdl.GetElementsByTagName("ReportParameter"))
            {
                _parameterNames.Add(element.GetAttribute("Name"));
            }
            foreach (XmlElement element in rdl.GetElementsByTagName("DataSet"))
            {
                DataSetNames.Add(element.GetAttribute("Name"));
            }
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                if (!_parameterNames.Contains(parameter.Name))
                {
                    throw new ArgumentException("The report does not declare the parameter '" + parameter.Name + "'.");
                }
                _parameters.RemoveAll(p => p.Name == parameter.Name);
                _parameters.Add(parameter);
            }
        }

        /// <summary>
        /// The display name, then each parameter as "name: value".
        /// </summary>
        public List<string> GetLines()
        {
            List<string> lines = new List<string>() { DisplayName };
            foreach (ReportParameter parameter in _parameters)
            {
                lines.Add(parameter.Name + ": " + parameter.Value);
            }
            return lines;
        }

        /// <summary>
        /// Only "PDF": a one-page PDF with the lines of GetLines.
        /// </summary>
        public byte[] Render(string format)
        {
            if (format != "PDF")
            {
                throw new NotSupportedException(format);
            }
            StringBuilder text = new StringBuilder("BT /F1 9 Tf 40 810 Td 11 TL\n");
            foreach (string line in GetLines())
            {
                text.Append("(" + (line ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
            }
            text.Append("ET");

            string[] objects = {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }

    /// <summary>
    /// Shows the report's lines as text.
    /// </summary>
    public class ReportViewer : UserControl
    {
        private TextBox _text = new TextBox() { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(_text);
        }

        public LocalReport LocalReport { get; private set; }

        /// <summary>
        /// This stub ignores the mode. ReportViewer itself switches to its print-layout view on
        /// PrintLayout and back on Normal.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode)
        {
        }

        public void RefreshReport()
        {
            _text.Lines = LocalReport.GetLines().ToArray();
        }
    }
}
