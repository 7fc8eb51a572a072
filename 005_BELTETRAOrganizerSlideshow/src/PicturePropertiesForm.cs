/*
 * Lays out the picture above a tab control with notes, properties and EXIF tabs, with OK and
 * Cancel below. SetProperties fills the properties list and the notes directly. SetExifTags and
 * SetImage do nothing once the form is disposed, and otherwise run their work on the form's UI
 * thread. OK only raises RequestSave, while Cancel closes the form through its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BELTETRA.Organizer.Exif;
using BELTETRA.Organizer.Presentation;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Shows a picture with its properties, EXIF tags and notes. OK raises RequestSave; the
    /// presenter reads Notes and closes the form.
    /// </summary>
    public class PicturePropertiesForm : Form, IView
    {
        private readonly PictureBox pictureBox = new PictureBox { Dock = DockStyle.Top, Height = 220, SizeMode = PictureBoxSizeMode.Zoom };
        /// <summary>
        /// Both lists come from one helper and differ only in the header of their first column.
        /// </summary>
        private readonly ListView propertiesListView = CreateListView("Property");
        private readonly ListView exifListView = CreateListView("Tag");
        private readonly TextBox notesTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };

        public PicturePropertiesForm()
        {
            var okButton = new Button { Text = "OK" };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            okButton.Click += (sender, e) => this.RequestSave?.Invoke(this, EventArgs.Empty);
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttonPanel.Controls.AddRange(new Control[] { cancelButton, okButton });
            var tabControl = new TabControl { Dock = DockStyle.Fill };
            tabControl.TabPages.Add(CreateTabPage(Resources.Texts.Notes, this.notesTextBox));
            tabControl.TabPages.Add(CreateTabPage("Properties", this.propertiesListView));
            tabControl.TabPages.Add(CreateTabPage("EXIF", this.exifListView));

            this.Text = "Picture properties";
            this.ClientSize = new Size(600, 520);
            this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            // Docking is laid out starting from the last added control: the button panel takes the
            // bottom, the picture box the top, and the tabs fill what remains.
            this.Controls.AddRange(new Control[] { tabControl, this.pictureBox, buttonPanel });
            // The image is opened by the presenter and handed over; it is released with the form.
            this.Disposed += (sender, e) => this.pictureBox.Image?.Dispose();
            // Worker threads call SetExifTags and SetImage before the dialog is shown, so the
            // handle must exist for InvokeIfRequired to marshal their calls.
            this.CreateHandle();
        }

        public event EventHandler RequestSave;

        public string Notes
        {
            get { return this.notesTextBox.Text; }
        }

        public void SetProperties(Dictionary<string, string> properties, string notes)
        {
            // Rows are appended, not replaced, so a second call adds a second set of rows.
            foreach (var property in properties)
                this.propertiesListView.Items.Add(new ListViewItem(new[] { property.Key, property.Value }));
            this.notesTextBox.Text = notes;
        }

        public void SetExifTags(IList<ExifTag> tags)
        {
            // Checked before marshalling, since invoking on a disposed form fails.
            if (this.IsDisposed) return;
            this.InvokeIfRequired(() =>
            {
                foreach (var tag in tags)
                    this.exifListView.Items.Add(new ListViewItem(new[] { tag.Key, tag.Value }));
            });
        }

        public void SetImage(Image image)
        {
            if (this.IsDisposed) return;
            // The picture box shows the image zoomed to fit, and the form's Disposed handler
            // releases it.
            this.InvokeIfRequired(() => this.pictureBox.Image = image);
        }

        private static ListView CreateListView(string keyHeader)
        {
            // Details view with full-row selection shows key and value columns, and clicking
            // anywhere in a row selects it.
            var listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listView.Columns.Add(keyHeader, 180);
            listView.Columns.Add("Value", 360);
            return listView;
        }

        private static TabPage CreateTabPage(string text, Control content)
        {
            // Each tab holds one control, docked to fill the tab.
            var page = new TabPage(text);
            page.Controls.Add(content);
            return page;
        }
    }
}
