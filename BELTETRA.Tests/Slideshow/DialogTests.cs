/*
 * Tests the edit window's dialogs on a slideshow saved to a temporary folder and reopened. Each
 * test builds its pictures with Picture and opens them with Open, which also stores the save
 * action. It then clicks a toolbar or context-menu entry with Click and passes Action<Form>
 * lambdas that read and fill the dialog forms. Afterwards it checks the window and, through
 * SaveAndReload, what reached the file. Each test instance has its own folder and MainForm, which
 * Dispose closes and removes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.Editor;
using BELTETRA.Organizer.Slideshow.Editor.Properties;
using BELTETRA.Organizer.Slideshow.Export;
using BELTETRA.Organizer.Slideshow.Model;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    /// <summary>
    /// The edit window's dialogs, opened from its toolbar and context menu and answered as a user
    /// would, on an EditSlideShowPresenter made as MainViewPresenter.CreateEditPresenter makes it.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps the tests' files apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The main form is shown in the constructor. It is the MDI parent of the edit window and
        /// the owner passed to DiskPictureSelectionService.
        /// </summary>
        private readonly MainForm main = new MainForm();
        private EditSlideShowPresenter presenter;
        private string file;

        public DialogTests()
        {
            Directory.CreateDirectory(folder);
            main.Show();
        }

        public void Dispose()
        {
            // presenter stays null when a test fails before Open. Turning off the close question
            // lets an edited window close without asking.
            if (presenter != null)
            {
                presenter.CloseQuestionEnabled = false;
                presenter.View.Close();
            }
            main.Close();
            // An IOException from a file still in use is swallowed so teardown cannot fail the
            // test; the folder is then left behind.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The width gives each file a distinct size, for example {Width=40, Height=30}, and the
        /// extension picks PNG or JPEG encoding.
        /// </summary>
        private string Picture(string name, int width)
        {
            string path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, 30))
                bitmap.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            return path;
        }

        /// <summary>
        /// Saves a show "Trip" whose pictures have their file names as notes, and opens it.
        /// </summary>
        private void Open(params string[] pictures)
        {
            // Each note is the file name without extension, so "a.jpg" gets the note "a", which
            // the properties test reads back.
            var slideshow = new Organizer.Slideshow.Slideshow("Trip", "Summer");
            foreach (string picture in pictures)
                slideshow.Add(new DiskPicture(picture, Path.GetFileNameWithoutExtension(picture)));
            file = Path.Combine(folder, "trip.shw");
            // The show is saved by one editor and loaded by another, so the window works on a show
            // read from disk.
            using (var editor = new SlideshowEditor(slideshow))
                editor.SaveAs(file);

            var loaded = new SlideshowEditor();
            loaded.Load(file);
            // One ImageLoadServiceFactory is shared by the slideshow presenter factory and the
            // edit presenter.
            var imageLoadServiceFactory = new ImageLoadServiceFactory(new ImagePropertyOrientationDetector());
            presenter = new EditSlideShowPresenter(new SlideshowPresenterFactory(imageLoadServiceFactory), new DiskPictureSelectionService(main),
                imageLoadServiceFactory, new MessageboxMessageService(), new SlideshowExportFactory());
            presenter.SetDefaultSize(Settings.Default.DefaultImageSize);
            presenter.AllowFileDrop = true;
            presenter.CurrentItem = loaded.Slideshow;
            presenter.ShowCloseButton = false;
            presenter.ShowSaveButton = false;
            presenter.View.MdiParent = main;
            presenter.View.Show();
            // The loaded editor must stay alive while the window is open because save writes
            // through it. It is disposed when the presenter closes.
            presenter.Closed += (s, e) => loaded.Dispose();
            Ui.Pump();
            // AdaptOriginal runs before the editor saves, so the file gets the edits made in the
            // window, as the reload assertions expect.
            save = () => { presenter.AdaptOriginal(); loaded.Save(); };
        }

        private Action save;

        /// <summary>
        /// Reading the file through a fresh editor makes the assertions check what is on disk, not
        /// the show in memory.
        /// </summary>
        private Organizer.Slideshow.Slideshow SaveAndReload()
        {
            save();
            using (var editor = new SlideshowEditor())
            {
                editor.Load(file);
                return editor.Slideshow;
            }
        }

        private void Click(string text, bool contextMenu = false)
        {
            // StatusStrip derives from ToolStrip, so the filter is needed to get the toolbar
            // instead of the status bar.
            ToolStrip strip = contextMenu ? presenter.View.SlideshowControl.ContextMenuStrip : Ui.Find<ToolStrip>(presenter.View).First(s => !(s is StatusStrip));
            Ui.MenuItem(strip, text).PerformClick();
            Ui.Pump();
        }

        private void Select(int index)
        {
            var element = presenter.View.Canvas.GetElementAt(index);
            // The press lands 2 px inside the element's top-left corner, which selects it on the
            // canvas.
            presenter.View.Canvas.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, element.Left + 2, element.Top + 2, 0));
        }

        private static string[] Rows(ListView list)
        {
            // Each row is its subitems joined by "|". A two-column row reads "Location|<path>";
            // the locate dialog's rows have four parts.
            return list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        /// <summary>
        /// Reads the picture properties dialog once its worker threads have filled in the EXIF
        /// tags and the preview, then types the notes (null: cancels).
        /// </summary>
        private Action<Form> ReadPictureProperties(string[][] read, string notes)
        {
            return form =>
            {
                var lists = Ui.Find<ListView>(form).ToList();
                var preview = Ui.Find<PictureBox>(form).Single();
                // The loop polls for up to 30 s until the second list (the EXIF tags) has rows and
                // the preview has an image. Reading earlier would see empty lists.
                for (DateTime end = DateTime.Now.AddSeconds(30); (lists[1].Items.Count == 0 || preview.Image == null) && DateTime.Now < end; )
                    Ui.Pump(50);
                var notesBox = Ui.Find<TextBox>(form).Single();
                // The notes text and whether a preview image is present are added after the first
                // list's rows, so one array holds all the values the test compares.
                read[0] = Rows(lists[0]).Concat(new[] { "Notes|" + notesBox.Text, "Preview|" + (preview.Image != null) }).ToArray();
                read[1] = Rows(lists[1]);
                notesBox.Text = notes;
                // A null notes value picks Cancel, so nothing typed is kept.
                Ui.Click(notes == null ? "Cancel" : "OK")(form);
            };
        }

        [Fact]
        public void SlideshowPropertiesRenameTheWindowAndCountAsUnsaved()
        {
            Open(Picture("a.jpg", 40));
            Assert.False(presenter.HasUnsavedChanges);
            string[] shown = null;

            Assert.Equal(new[] { "Slideshow properties" }, Ui.Answer(() => Click("Properties"), form =>
            {
                // The first two text boxes hold the name and the description, and they open with
                // the current values.
                var boxes = Ui.Find<TextBox>(form).ToList();
                shown = boxes.Select(b => b.Text).ToArray();
                boxes[0].Text = "Autumn";
                boxes[1].Text = "Leaves";
                Ui.Click("OK")(form);
            }));

            Assert.Equal(new[] { "Trip", "Summer" }, shown);
            // The window title follows the new name, and the change counts as unsaved until saved.
            Assert.Equal("Edit slideshow - Autumn", presenter.View.Text);
            Assert.True(presenter.HasUnsavedChanges);
            var saved = SaveAndReload();
            Assert.Equal(new[] { "Autumn", "Leaves" }, new[] { saved.Name, saved.Description });
        }

        [Fact]
        public void PicturePropertiesShowFileExifToolTagsAndPreviewAndKeepNotes()
        {
            string a = Picture("a.jpg", 40);
            string missing = Picture("b.jpg", 50);
            Open(a, missing);
            // The file goes while the window is open, after its thumbnail was loaded.
            File.Delete(missing);
            var read = new string[2][];

            Select(0);
            // Picture 0 is opened from the context menu, and "red one" replaces its note.
            Assert.Equal(new[] { "Picture properties" }, Ui.Answer(() => Click("Properties", true), ReadPictureProperties(read, "red one")));

            // The location is the full path, the size comes from the 40x30 bitmap, and the note
            // "a" comes from the file name.
            Assert.Equal(new[] { "Location|" + a, "Size|{Width=40, Height=30}", "Notes|a", "Preview|True" }, read[0]);
            Assert.Contains("File Type|JPEG", read[1]);
            Assert.Contains("Image Size|40x30", read[1]);
            Assert.True(presenter.HasUnsavedChanges);

            Select(1);
            // For the deleted picture no dialog title is expected back. The reload shows that
            // picture 0 kept "red one" and picture 1 kept "b".
            Assert.Empty(Ui.Answer(() => Click("Properties", true), Ui.Click("Cancel")));
            Assert.Equal(new[] { "red one", "b" }, SaveAndReload().Pictures.Select(p => p.Notes));
        }

        [Fact]
        public void LocatePicturesFindsByFolderAndByFileDialogAndApplyReplacesThePictures()
        {
            string a = Picture("a.jpg", 40), b = Picture("b.jpg", 50), c = Picture("c.png", 60);
            Open(a, b, c);
            // b goes one folder below the folder that will be searched, so the search must descend
            // into subfolders. c is renamed to blue.png, so only the file dialog can find it.
            string foundB = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "found", "sub")).FullName, "b.jpg");
            string blue = Path.Combine(folder, "blue.png");
            File.Move(b, foundB);
            File.Move(c, blue);
            string[] listed = null, located = null;

            Action<Form> chooseFolder = form =>
            {
                // Mono's folder dialog form: the path stands for the folder picked in its tree.
                var dialog = (FolderBrowserDialog)form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // This is the parent "found", not "found/sub".
                dialog.SelectedPath = Path.Combine(folder, "found");
                Ui.Click("OK")(form);
            };
            // The dialogs that the buttons open are answered by the timer, which does not tick
            // while it is answering; so the buttons are clicked after the answer returns.
            Assert.Equal(new[] { "Locate missing pictures", "Browse For Folder", "Open" }, Ui.Answer(() => Click("Locate missing pictures..."), form => form.BeginInvoke((Action)(() =>
            {
                var list = Ui.Find<ListView>(form).Single();
                listed = Rows(list);
                Ui.Click("Search folder...")(form);
                // The second row is c's entry, which Locate... then resolves through the Open
                // dialog.
                list.Items[1].Selected = true;
                Ui.Click("Locate...")(form);
                located = Rows(list);
                Ui.Click("OK")(form);
            })), chooseFolder, Ui.ChooseFile(blue, "Open")));

            // A row reads index|old path|new path|found. The indexes 1 and 2 are the positions of
            // b and c in the show, with a at 0 still present. Before the search the new path is
            // empty and the flag is "No".
            Assert.Equal(new[] { "1|" + b + "||No", "2|" + c + "||No" }, listed);
            Assert.Equal(new[] { "1|" + b + "|" + foundB + "|Yes", "2|" + c + "|" + blue + "|Yes" }, located);
            Assert.True(presenter.HasUnsavedChanges);
            var read = new string[2][];
            Select(1);
            Assert.Single(Ui.Answer(() => Click("Properties", true), ReadPictureProperties(read, null)));
            // The properties dialog of the relocated picture now shows the new path.
            Assert.Equal("Location|" + foundB, read[0][0]);
            // The saved show keeps the original order with the replacement paths.
            Assert.Equal(new[] { a, foundB, blue }, SaveAndReload().Pictures.Select(p => p.FileInfo.FullName));
        }

        [Fact]
        public void ExportCopiesInShowOrderWritesTheShowAndOverwritesOnlyAfterTheQuestion()
        {
            // b is added first although it sorts after a, which shows that export follows the show
            // order. b becomes Trip_0.png and a becomes Trip_1.jpg; each copy keeps its file's
            // extension.
            string b = Picture("b.png", 50), a = Picture("a.jpg", 40);
            Open(b, a);
            string target = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            string prefix = null;
            Action<Form> export = form =>
            {
                var boxes = Ui.Find<TextBox>(form).ToList();
                prefix = boxes[1].Text;
                // The first box is the target folder. The second box opens with the show's name,
                // which is the prefix read and asserted below.
                boxes[0].Text = target;
                Ui.Find<CheckBox>(form).Single().Checked = true;
                Ui.Click("OK")(form);
            };

            Assert.Equal(new[] { "Export slideshow" }, Ui.Answer(() => Click("Export to folder..."), export));
            Assert.Equal("Trip", prefix);
            string first = Path.Combine(target, "Trip_0.png");
            Assert.Equal(File.ReadAllBytes(b), File.ReadAllBytes(first));
            Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(Path.Combine(target, "Trip_1.jpg")));
            using (var exported = new SlideshowEditor())
            {
                exported.Load(Path.Combine(target, "Trip.shw"));
                Assert.Equal(new[] { "Trip_0.png", "Trip_1.jpg" }, exported.Slideshow.Pictures.Select(p => p.Name));
            }

            // Overwriting the first exported file makes the next export hit an existing file. "No"
            // must leave "old" there, and "Yes" must copy over it.
            File.WriteAllText(first, "old");
            Assert.Equal(new[] { "Export slideshow", "Are you sure?" }, Ui.Answer(() => Click("Export to folder..."), export, Ui.Click("No")));
            Assert.Equal("old", File.ReadAllText(first));
            Ui.Answer(() => Click("Export to folder..."), export, Ui.Click("Yes"));
            Assert.Equal(File.ReadAllBytes(b), File.ReadAllBytes(first));
        }

        [Fact]
        public void NotesReportShowsTheTitleAndOneRowPerPictureInShowOrder()
        {
            Open(Picture("c.jpg", 40), Picture("a.jpg", 50));
            string heading = null;
            string[] rows = null;

            Assert.Equal(new[] { "Report" }, Ui.Answer(() => Click("Print notes..."), form =>
            {
                var viewer = Ui.Find<ReportViewer>(form).Single();
                heading = viewer.HeadingText;
                // The first two columns are the 1-based number and the note. "c" comes first
                // although "a" sorts earlier, because the rows follow the show order.
                rows = viewer.Rows.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text).ToArray();
                form.Close();
            }));

            Assert.Equal("Trip", heading);
            Assert.Equal(new[] { "1|c", "2|a" }, rows);
        }
    }
}
