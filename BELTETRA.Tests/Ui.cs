using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BELTETRA.Tests
{
    /// <summary>
    /// Drives the modal dialogs (message boxes, file dialogs, the program's own dialogs) that a
    /// step opens, the way a user answers them.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Runs the step; each modal dialog that opens meanwhile is handed to the next answer.
        /// Returns the captions of the dialogs answered.
        /// </summary>
        public static IList<string> Answer(Action step, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
                if (dialog == null || queue.Count == 0)
                    return;
                answered.Add(dialog);
                seen.Add(dialog.Text);
                queue.Dequeue()(dialog);
            };
            timer.Start();
            try
            {
                step();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Clicks the button whose text (without its mnemonic) is the given one.
        /// </summary>
        public static Action<Form> Click(string text)
        {
            return form => Find<Button>(form).First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Types a path into a file dialog and confirms it.
        /// </summary>
        public static Action<Form> ChooseFile(string path, string button)
        {
            return form =>
            {
                Find<ComboBox>(form).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Click(button)(form);
            };
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T found)
                    yield return found;
                foreach (T child in Find<T>(control))
                    yield return child;
            }
        }

        public static ToolStripItem MenuItem(ToolStrip strip, string text)
        {
            return Items(strip.Items).First(i => i.Text.Replace("&", "") == text);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripDropDownItem dropDown)
                    foreach (ToolStripItem child in Items(dropDown.DropDownItems))
                        yield return child;
            }
        }

        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
