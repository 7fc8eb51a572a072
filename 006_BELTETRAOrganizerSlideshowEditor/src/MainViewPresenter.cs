using System;
using System.IO;
using System.Windows.Forms;

using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Slideshow.Export;

namespace BELTETRA.Organizer.Slideshow.Editor
{
    /// <summary>
    /// Class MainViewPresenter.
    /// Implements the <see cref="BELTETRA.Organizer.Presentation.Presenter{MainForm}" />
    /// </summary>
    /// <seealso cref="BELTETRA.Organizer.Presentation.Presenter{MainForm}" />
    public class MainViewPresenter : Presentation.Presenter<MainForm>
    {
        /// <summary>
        /// The image load service factory
        /// </summary>
        private IImageLoadServiceFactory imageLoadServiceFactory;
        /// <summary>
        /// The message service
        /// </summary>
        private IMessageService messageService;
        /// <summary>
        /// The presenter manager
        /// </summary>
        private EditPresenterManager presenterManager;
        /// <summary>
        /// The recent file store
        /// </summary>
        private RecentFileStore recentFileStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public MainViewPresenter(MainForm view)
            : base(view)
        {
            messageService = new MessageboxMessageService();
            presenterManager = new EditPresenterManager();
            imageLoadServiceFactory = new ImageLoadServiceFactory(new ImagePropertyOrientationDetector());
            recentFileStore = new RecentFileStore();
            SetRecentFiles();
        }

        /// <summary>
        /// Sets the recent files.
        /// </summary>
        private void SetRecentFiles()
        {
            View.SetRecentFiles(recentFileStore.GetAll());
        }

        /// <summary>
        /// Gets the active presenter.
        /// </summary>
        /// <value>The active presenter.</value>
        private EditSlideShowPresenter ActivePresenter
        {
            get { return presenterManager.GetPresenterForView(View.ActiveMdiChild); }
        }

        /// <summary>
        /// Gets the active editor.
        /// </summary>
        /// <value>The active editor.</value>
        private SlideshowEditor ActiveEditor
        {
            get { return presenterManager.GetEditorForPresenter(ActivePresenter); }
        }

        /// <summary>
        /// Views the request delete recent history.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void View_RequestDeleteRecentHistory(object sender, EventArgs e)
        {
            if (messageService.AskQuestion(View, Resources.Texts.AreYouSure, Resources.Texts.ClearHistory, MessageBoxIcon.Warning))
            {
                recentFileStore.Clear();
                SetRecentFiles();
            }
        }

        /// <summary>
        /// Views the request open recent.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="OpenRecentFileEventArgs" /> instance containing the event data.</param>
        private void View_RequestOpenRecent(object sender, OpenRecentFileEventArgs e)
        {
            Open(e.Path);
        }

        /// <summary>
        /// Saves as recent file.
        /// </summary>
        /// <param name="path">The path.</param>
        private void SaveAsRecentFile(string path)
        {
            recentFileStore.Add(path);
            SetRecentFiles();
        }

        /// <summary>
        /// Views the request load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void View_RequestLoad(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = DialogFilter();
            if (DialogResult.OK == dlg.ShowDialog())
            {
                Open(dlg.FileName);
            }
        }

        /// <summary>
        /// Opens the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        private void Open(string path)
        {
            // A missing file only shows an error; it is not added to the recent history and no
            // child window opens.
            if (!File.Exists(path))
            {
                messageService.ShowErrorMessage(View, Resources.Texts.Error, string.Format(Resources.Texts.FileXDoesNotExist, path));
                return;
            }

            // The path goes into the history before the file is loaded, so it is recorded even if
            // loading fails.
            SaveAsRecentFile(path);

            Cursor.Current = Cursors.WaitCursor;
            var editor = new SlideshowEditor();
            editor.Load(path);

            // Creating the presenter registers it, and Set then pairs it with the editor that
            // loaded the file; ActiveEditor finds the editor only through this pairing.
            var presenter = CreateEditPresenter(editor.Slideshow);
            presenterManager.Set(presenter, editor);
            // The wait cursor is reset before the child window is shown, so it does not stay up
            // while the window is open.
            Cursor.Current = Cursors.Default;
            presenter.View.Show();
        }

        /// <summary>
        /// Views the request save.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void View_RequestSave(object sender, EventArgs e)
        {
            // This expects an active child window; the Save button is only enabled while at least
            // one exists.
            var editor = ActiveEditor;
            // This runs before choosing between Save and SaveAs, so it has already happened even
            // if the Save As dialog is cancelled.
            ActivePresenter.AdaptOriginal();

            // A slideshow made with Create has no file yet, so it goes through the Save As dialog
            // to get a name.
            if (editor.IsNew)
            {
                SaveAs(editor);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                editor.Save();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Dialogs the filter.
        /// </summary>
        /// <returns>System.String.</returns>
        private string DialogFilter()
        {
            // A file dialog filter is a description and a pattern joined by '|', so only .shw
            // files are listed.
            return Resources.Texts.SlideshowFiles + "|*.shw";
        }

        /// <summary>
        /// Saves as.
        /// </summary>
        /// <param name="editor">The editor.</param>
        private void SaveAs(SlideshowEditor editor)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = DialogFilter();
            // The dialog starts with the slideshow's name as the suggested file name.
            dlg.FileName = editor.SlideshowName;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                // As in Open, the path is recorded before the write is attempted.
                SaveAsRecentFile(dlg.FileName);

                Cursor.Current = Cursors.WaitCursor;
                editor.SaveAs(dlg.FileName);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Views the request save as.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void View_RequestSaveAs(object sender, EventArgs e)
        {
            var editor = ActiveEditor;
            ActivePresenter.AdaptOriginal();

            SaveAs(editor);
        }

        /// <summary>
        /// Creates the edit presenter.
        /// </summary>
        /// <param name="slideshow">The slideshow.</param>
        /// <returns>EditSlideShowPresenter.</returns>
        private EditSlideShowPresenter CreateEditPresenter(Slideshow slideshow)
        {
            var presenter = new EditSlideShowPresenter(
                    new SlideshowPresenterFactory(imageLoadServiceFactory),
                    new DiskPictureSelectionService(View),
                    this.imageLoadServiceFactory,
                    new MessageboxMessageService(),
                    new SlideshowExportFactory());

            // The default image size comes from the user settings, so it applies to every new
            // child window.
            presenter.SetDefaultSize(Properties.Settings.Default.DefaultImageSize);
            presenter.AllowFileDrop = true;
            presenter.CurrentItem = slideshow;
            // The close and save buttons are hidden, which leaves saving to the main window's
            // commands.
            presenter.ShowCloseButton = false;
            presenter.ShowSaveButton = false;
            // Setting MdiParent is what makes this window ActiveMdiChild, which ActivePresenter
            // looks up.
            presenter.View.MdiParent = View;

            presenterManager.AddPresenter(presenter);
            presenter.Disposed += new EventHandler(presenter_Disposed);

            // At least one editor now exists, so saving becomes possible.
            View.SetSaveButtonEnabled(true);
            return presenter;
        }

        /// <summary>
        /// Presenters the disposed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void presenter_Disposed(object sender, EventArgs e)
        {
            // The cast with 'as' gives null if the sender is not an EditSlideShowPresenter.
            presenterManager.RemovePresenter(sender as EditSlideShowPresenter);
            // Once the last child is gone there is no active presenter, so Save is disabled again.
            View.SetSaveButtonEnabled(ActivePresenter != null);
        }

        /// <summary>
        /// Views the request create.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void View_RequestCreate(object sender, EventArgs e)
        {
            var presenter = CreateEditPresenter(new Slideshow());
            // Open pairs its editor after loading; a new slideshow gets an editor wrapped around
            // the empty item here.
            AddEditor(presenter);
            presenter.View.Show();
        }

        /// <summary>
        /// Adds the editor.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        private void AddEditor(EditSlideShowPresenter presenter)
        {
            presenterManager.Set(presenter, new SlideshowEditor(presenter.CurrentItem));
        }

        /// <summary>
        /// Setups the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        internal void Setup(string[] args)
        {
            // Only the first argument is used, as a file path; with no arguments nothing is
            // opened.
            if (args.Length > 0)
            {
                Open(args[0]);
            }
        }


    }
}
