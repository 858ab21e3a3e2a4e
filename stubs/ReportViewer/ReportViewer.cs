// Stand-in for Microsoft's ReportViewer for Windows Forms (Microsoft.Reporting.WinForms), which
// does not exist here. It has only the members WelnoNix calls. RefreshReport reads the report
// definition (.rdlc) at ReportPath and shows, as plain text, the parameters and the rows of each
// data set the definition names, with the fields it names. It draws no report layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class Warning
    {
    }

    public class RenderingCompleteEventArgs : EventArgs
    {
    }

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public Collection<ReportDataSource> DataSources { get { return dataSources; } }
        public bool EnableExternalImages { get; set; }
        public string ReportEmbeddedResource { get; set; }
        public string ReportPath { get; set; }
        public IList<ReportParameter> Parameters { get { return parameters; } }

        internal XElement LoadDefinition()
        {
            // Reads only ReportPath and ignores ReportEmbeddedResource, whereas the real
            // LocalReport can also load its definition from an embedded resource.
            return XElement.Load(ReportPath);
        }

        /// <summary>
        /// Every parameter must be declared in the report definition.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> values)
        {
            List<string> declared = LoadDefinition().Descendants().Where(e => e.Name.LocalName == "ReportParameter")
                .Select(e => (string)e.Attribute("Name")).ToList();
            foreach (ReportParameter p in values)
            {
                if (!declared.Contains(p.Name))
                {
                    throw new ArgumentException("The report has no parameter " + p.Name);
                }
                parameters.RemoveAll(q => q.Name == p.Name);
                parameters.Add(p);
            }
        }

        public int GetTotalPages()
        {
            // Always throws here, whereas the real GetTotalPages returns the rendered report's
            // page count.
            throw new NotSupportedException("The report stand-in does not paginate.");
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            // Always throws here, whereas the real Render returns the report as bytes in the
            // requested format.
            throw new NotSupportedException("The report stand-in does not render images.");
        }
    }

    /// <summary>
    /// A read-only text box that lists the report's data.
    /// </summary>
    public class ReportViewer : TextBox
    {
        private LocalReport localReport = new LocalReport();

        public ReportViewer()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
        }

        public event RenderingCompleteEventHandler RenderingComplete;

        public LocalReport LocalReport { get { return localReport; } }
        /// <summary>
        /// Stored but never read: RefreshReport uses LocalReport whatever the mode, whereas the
        /// real viewer shows a server report in Remote mode.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }

        public void Reset()
        {
            localReport = new LocalReport();
            Text = "";
        }

        public void RefreshReport()
        {
            XElement report = localReport.LoadDefinition();
            StringBuilder text = new StringBuilder();
            text.AppendLine("Report " + System.IO.Path.GetFileName(localReport.ReportPath.Replace('\\', '/')));
            foreach (ReportParameter p in localReport.Parameters)
            {
                text.AppendLine("Parameter " + p.Name + " = " + p.Value);
            }
            foreach (XElement dataSet in report.Descendants().Where(e => e.Name.LocalName == "DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                List<string> fields = dataSet.Descendants().Where(e => e.Name.LocalName == "DataField").Select(e => e.Value).ToList();
                text.AppendLine();
                text.AppendLine("DataSet " + name);
                ReportDataSource source = localReport.DataSources.FirstOrDefault(s => s.Name == name);
                if (source == null)
                {
                    text.AppendLine("(no data source)");
                    continue;
                }
                text.AppendLine(string.Join("\t", fields));
                foreach (object row in (IEnumerable)source.Value)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(row);
                    text.AppendLine(string.Join("\t", fields.Select(f => Convert.ToString(properties[f] == null ? null : properties[f].GetValue(row)))));
                }
            }
            Text = text.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
            if (RenderingComplete != null)
            {
                RenderingComplete(this, new RenderingCompleteEventArgs());
            }
        }
    }
}
