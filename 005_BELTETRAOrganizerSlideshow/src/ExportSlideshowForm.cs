/*
 * Builds the export dialog in code. It has a target folder box with a browse button, a prefix box,
 * a check box, and OK and Cancel buttons that close the form through their DialogResult values.
 * ExportOptions reads the three controls afresh on each access, and SetPrefix writes the prefix
 * box.
 */
using System.Drawing;
using System.Windows.Forms;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Export;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Asks for the export settings. OK closes with DialogResult.OK; nothing is checked here.
    /// </summary>
    public class ExportSlideshowForm : Form, IView
    {
        /// <summary>
        /// Anchored left and right, the box grows with the form's width, and the browse button
        /// stays anchored right beside it.
        /// </summary>
        private readonly TextBox targetFolderTextBox = new TextBox { Location = new Point(12, 28), Width = 340, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly TextBox prefixTextBox = new TextBox { Location = new Point(12, 76), Width = 376, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly CheckBox exportSlideshowFileCheckBox = new CheckBox { Text = "Export slideshow file", Location = new Point(12, 108), AutoSize = true };

        public ExportSlideshowForm()
        {
            var browseButton = new Button { Text = "...", Location = new Point(358, 27), Width = 30, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            browseButton.Click += (sender, e) => this.BrowseTargetFolder();
            // A button with a DialogResult closes a modal form with that result when clicked, so
            // no Click handler is needed.
            var okButton = new Button { Text = "OK", Location = new Point(232, 142), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Location = new Point(313, 142), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };

            this.Text = "Export slideshow";
            this.ClientSize = new Size(400, 177);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // The chained assignment sets all three properties to false.
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // Enter clicks OK and Escape clicks Cancel.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] {
                new Label { Text = "Target folder", Location = new Point(12, 9), AutoSize = true }, this.targetFolderTextBox, browseButton,
                new Label { Text = "Prefix", Location = new Point(12, 57), AutoSize = true }, this.prefixTextBox,
                this.exportSlideshowFileCheckBox, okButton, cancelButton });
        }

        public ExportOptions ExportOptions
        {
            get
            {
                // Each call builds a new options object, so edits made later in the dialog do not
                // change one already returned.
                return new ExportOptions { TargetFolder = this.targetFolderTextBox.Text, Prefix = this.prefixTextBox.Text, ExportSlideshowFile = this.exportSlideshowFileCheckBox.Checked };
            }
        }

        public void SetPrefix(string prefix)
        {
            this.prefixTextBox.Text = prefix;
        }

        private void BrowseTargetFolder()
        {
            // The folder browser opens at the folder already typed. On Cancel the text is left as
            // it was, and the using block disposes the dialog either way.
            using (var dialog = new FolderBrowserDialog { SelectedPath = this.targetFolderTextBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    this.targetFolderTextBox.Text = dialog.SelectedPath;
            }
        }
    }
}
