using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace BELTETRA.Organizer.Slideshow.Reports
{
    /// <summary>
    /// Shows an embedded report over a list of data.
    /// </summary>
    public class ReportView : Form
    {
        private readonly ReportViewer reportViewer = new ReportViewer { Dock = DockStyle.Fill };

        public ReportView()
        {
            Text = "Report";
            Size = new System.Drawing.Size(640, 480);
            Controls.Add(reportViewer);
        }

        public ReportViewer ReportViewer
        {
            get { return reportViewer; }
        }

        public void SetReportData(string reportResource, string dataSourceName, IList<INotesData> data, params Tuple<string, string>[] parameters)
        {
            reportViewer.LocalReport.ReportEmbeddedResource = reportResource;
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(dataSourceName, data));
            reportViewer.LocalReport.SetParameters(parameters.Select(p => new ReportParameter(p.Item1, p.Item2)));
            reportViewer.RefreshReport();
        }
    }
}
