/*
 * Shows one row per location with its index, old path, new path and whether it was found. Clicks
 * become three request events: search a folder, locate the selected row, or apply the changes. OK
 * only raises its event and leaves the form open, while Cancel closes the form through its
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELTETRA.Organizer.Presentation;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Lists the missing pictures in the presenter's order, so a row index is an index into its
    /// locations. Locate asks for a file for the selected row only.
    /// </summary>
    public class LocatePicturesForm : Form, IView
    {
        /// <summary>
        /// Single selection limits SelectedIndex to one row. With HideSelection off, the row stays
        /// highlighted while a button has focus.
        /// </summary>
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        /// <summary>
        /// The button stays disabled until a row is selected.
        /// </summary>
        private readonly Button locateButton = new Button { Text = "Locate...", Width = 120, Enabled = false };

        public LocatePicturesForm()
        {
            this.listView.Columns.Add("#", 40);
            this.listView.Columns.Add("Old path", 290);
            this.listView.Columns.Add("New path", 290);
            this.listView.Columns.Add("Found", 60);
            // Enabled exactly while a row is selected.
            this.listView.SelectedIndexChanged += (sender, e) => this.locateButton.Enabled = this.SelectedIndex >= 0;
            // Double-clicking a row acts like the Locate button.
            this.listView.DoubleClick += (sender, e) => this.OnRequestManualFind();
            this.locateButton.Click += (sender, e) => this.OnRequestManualFind();
            var searchButton = new Button { Text = "Search folder...", Width = 120 };
            searchButton.Click += (sender, e) => this.RequestAutoFind?.Invoke(this, EventArgs.Empty);
            var okButton = new Button { Text = "OK" };
            // OK has no DialogResult, so clicking it, or pressing Enter, only raises
            // RequestApplyChanges and leaves closing to the event's handler.
            okButton.Click += (sender, e) => this.RequestApplyChanges?.Invoke(this, EventArgs.Empty);
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // A right-to-left flow puts the first added control at the right edge, so Cancel ends
            // up rightmost and Search folder leftmost.
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttonPanel.Controls.AddRange(new Control[] { cancelButton, okButton, this.locateButton, searchButton });

            this.Text = "Locate missing pictures";
            this.ClientSize = new Size(700, 400);
            this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            // Adding the fill list before the bottom panel makes the panel dock first, so the list
            // takes the space above it.
            this.Controls.AddRange(new Control[] { this.listView, buttonPanel });
        }

        public event EventHandler RequestAutoFind;
        public event EventHandler RequestManualFind;
        public event EventHandler RequestApplyChanges;

        /// <summary>
        /// -1 when no row is selected.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.listView.SelectedIndices.Count > 0 ? this.listView.SelectedIndices[0] : -1; }
        }

        /// <summary>
        /// Rebuilds the rows and keeps the selected row.
        /// </summary>
        public void ShowLocations(IList<FileLocation> locations)
        {
            // Clearing the items drops the selection, so the index is read first and reapplied by
            // position if that row still exists. For example, row 3 stays selected when five rows
            // come back, but nothing is selected when only two do.
            int selectedIndex = this.SelectedIndex;
            // Repainting is suspended until EndUpdate while the rows are rebuilt.
            this.listView.BeginUpdate();
            this.listView.Items.Clear();
            foreach (var location in locations)
                this.listView.Items.Add(new ListViewItem(new[] { location.IndexString, location.OldPath, location.NewPath, location.IsFound ? "Yes" : "No" }));
            if (selectedIndex >= 0 && selectedIndex < this.listView.Items.Count)
                this.listView.Items[selectedIndex].Selected = true;
            this.listView.EndUpdate();
        }

        private void OnRequestManualFind()
        {
            // The check keeps a double-click with no selected row from raising the event.
            if (this.SelectedIndex >= 0)
                this.RequestManualFind?.Invoke(this, EventArgs.Empty);
        }
    }
}
