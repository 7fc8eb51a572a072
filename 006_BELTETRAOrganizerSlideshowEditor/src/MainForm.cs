using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Presentation;

namespace BELTETRA.Organizer.Slideshow.Editor
{
    /// <summary>
    /// The main window: an MDI container for the edit windows, with the file commands.
    /// </summary>
    public class MainForm : Form, IView
    {
        private readonly ToolStripMenuItem saveMenuItem;
        private readonly ToolStripMenuItem saveAsMenuItem;
        private readonly ToolStripMenuItem recentFilesMenuItem;

        public MainForm()
        {
            Text = "Slideshow Editor";
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1024, 768);

            var fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (s, e) => RaiseRequest(RequestCreate), Keys.Control | Keys.N));
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Open...", null, (s, e) => RaiseRequest(RequestLoad), Keys.Control | Keys.O));
            saveMenuItem = new ToolStripMenuItem("&Save", null, (s, e) => RaiseRequest(RequestSave), Keys.Control | Keys.S);
            saveAsMenuItem = new ToolStripMenuItem("Save &As...", null, (s, e) => RaiseRequest(RequestSaveAs));
            fileMenu.DropDownItems.Add(saveMenuItem);
            fileMenu.DropDownItems.Add(saveAsMenuItem);
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            recentFilesMenuItem = new ToolStripMenuItem("&Recent files");
            fileMenu.DropDownItems.Add(recentFilesMenuItem);
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Clear history", null, (s, e) => RaiseRequest(RequestDeleteRecentHistory)));
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("E&xit", null, (s, e) => Close()));

            var windowMenu = new ToolStripMenuItem("&Window");
            var menuStrip = new MenuStrip { MdiWindowListItem = windowMenu };
            menuStrip.Items.Add(fileMenu);
            menuStrip.Items.Add(windowMenu);
            MainMenuStrip = menuStrip;
            Controls.Add(menuStrip);

            SetSaveButtonEnabled(false);
        }

        public event EventHandler RequestCreate;

        public event EventHandler RequestLoad;

        public event EventHandler RequestSave;

        public event EventHandler RequestSaveAs;

        public event EventHandler RequestDeleteRecentHistory;

        public event EventHandler<OpenRecentFileEventArgs> RequestOpenRecent;

        /// <summary>
        /// Lists the recent files, the newest first (index 0 of the list is the oldest).
        /// </summary>
        public void SetRecentFiles(IList<string> recentFiles)
        {
            recentFilesMenuItem.DropDownItems.Clear();
            foreach (string path in recentFiles.Reverse())
                recentFilesMenuItem.DropDownItems.Add(path, null, (s, e) => RequestOpenRecent?.Invoke(this, new OpenRecentFileEventArgs(path)));
            recentFilesMenuItem.Enabled = recentFiles.Count > 0;
        }

        public void SetSaveButtonEnabled(bool enabled)
        {
            saveMenuItem.Enabled = enabled;
            saveAsMenuItem.Enabled = enabled;
        }

        private void RaiseRequest(EventHandler request)
        {
            request?.Invoke(this, EventArgs.Empty);
        }
    }
}
