// Stand-in for Microsoft's WinForms ReportViewer (Microsoft.Reporting.WinForms), which can't be
// had here. It renders no report layout: it shows the report's parameters as a heading and the
// rows of its data sources in a table, with one column per field that the report definition uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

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

        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class LocalReport
    {
        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
            Parameters = new List<ReportParameter>();
        }

        public string ReportEmbeddedResource { get; set; }

        public IList<ReportDataSource> DataSources { get; private set; }

        internal List<ReportParameter> Parameters { get; private set; }

        /// <summary>
        /// Appends without checking names, so calling it twice keeps both sets and the heading
        /// shows every value; the real method sets values by name and rejects parameters the report
        /// does not define.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            Parameters.AddRange(parameters);
        }

        /// <summary>
        /// The fields the report definition reads (=Fields!Name.Value), in order of appearance.
        /// </summary>
        internal IList<string> ReadFieldNames()
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(ReportEmbeddedResource));
            if (assembly == null)
                throw new InvalidOperationException("The report definition '" + ReportEmbeddedResource + "' was not found.");
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(ReportEmbeddedResource)))
            {
                return Regex.Matches(reader.ReadToEnd(), @"=Fields!(\w+)\.Value").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            }
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly Label heading = new Label { Dock = DockStyle.Top, Height = 30 };
        private readonly ListView table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(table);
            Controls.Add(heading);
        }

        public LocalReport LocalReport { get; private set; }

        public string HeadingText
        {
            get { return heading.Text; }
        }

        public ListView.ListViewItemCollection Rows
        {
            get { return table.Items; }
        }

        /// <summary>
        /// Runs synchronously on the calling thread, whereas the real control processes the report
        /// in the background and shows errors in the viewer rather than throwing them.
        /// </summary>
        public void RefreshReport()
        {
            heading.Text = string.Join(" - ", LocalReport.Parameters.Select(p => p.Value));
            IList<string> fields = LocalReport.ReadFieldNames();
            table.Clear();
            foreach (string field in fields)
                table.Columns.Add(field, 150);
            foreach (ReportDataSource dataSource in LocalReport.DataSources)
                foreach (object row in (IEnumerable)dataSource.Value)
                    table.Items.Add(new ListViewItem(fields.Select(f => Convert.ToString(row.GetType().GetProperty(f)?.GetValue(row, null))).ToArray()));
        }
    }
}
