/*
 * Builds a small fixed dialog with a label, a number box, OK and Cancel. Initialize sets the label
 * text, the upper limit and the starting number, and Goto reads the chosen number back as an int.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Asks for a slide number, counted from 1.
    /// </summary>
    public class GotoForm : Form
    {
        private readonly Label label = new Label { Location = new Point(12, 15), AutoSize = true };
        /// <summary>
        /// The lower bound is fixed at 1, and the upper bound is set by Initialize.
        /// </summary>
        private readonly NumericUpDown numericUpDown = new NumericUpDown { Location = new Point(130, 12), Width = 100, Minimum = 1 };

        public GotoForm()
        {
            var okButton = new Button { Text = "OK", Location = new Point(74, 46), DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Location = new Point(155, 46), DialogResult = DialogResult.Cancel };

            this.Text = "Go to slide";
            this.ClientSize = new Size(242, 81);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { this.label, this.numericUpDown, okButton, cancelButton });
        }

        public int Goto
        {
            get { return (int)this.numericUpDown.Value; }
        }

        public void Initialize(int current, int count)
        {
            this.label.Text = string.Format("Slide (1 - {0}):", count);
            // Maximum is set before Value because NumericUpDown rejects a value above its maximum.
            // The Min clamps a current beyond the count, e.g. current 12 with count 10 starts at
            // 10.
            this.numericUpDown.Maximum = count;
            this.numericUpDown.Value = System.Math.Min(current, count);
        }
    }
}
