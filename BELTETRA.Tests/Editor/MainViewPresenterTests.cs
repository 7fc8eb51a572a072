using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.Editor;
using BELTETRA.Organizer.Slideshow.Editor.Properties;
using BELTETRA.Organizer.Slideshow.Model;
using Xunit;

namespace BELTETRA.Tests.Editor
{
    /// <summary>
    /// Each test gets its own temp folder and main form, and the recent-file history is cleared on
    /// both sides, because that history is stored in the user settings and would otherwise carry
    /// over between tests.
    /// </summary>
    public class MainViewPresenterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "main-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm form = new MainForm();
        private readonly MainViewPresenter presenter;

        public MainViewPresenterTests()
        {
            Directory.CreateDirectory(folder);
            new RecentFileStore().GetAll();
            // Start from an empty history so the list checked after the first Save holds only
            // files from this test.
            new RecentFileStore().Clear();
            presenter = new MainViewPresenter(form);
            form.Show();
        }

        public void Dispose()
        {
            foreach (Form child in form.MdiChildren)
                child.Close();
            form.Close();
            new RecentFileStore().Clear();
            Directory.Delete(folder, true);
        }

        private string MakeShow(string name)
        {
            string picture = Path.Combine(folder, name + ".png");
            using (var bitmap = new Bitmap(20, 10))
                bitmap.Save(picture, ImageFormat.Png);
            var slideshow = new Organizer.Slideshow.Slideshow(name, "");
            slideshow.Add(new DiskPicture(picture));
            string file = Path.Combine(folder, name + ".shw");
            using (var editor = new SlideshowEditor(slideshow))
                editor.SaveAs(file);
            return file;
        }

        private void Menu(string text)
        {
            Ui.MenuItem(form.MainMenuStrip, text).PerformClick();
            Ui.Pump();
        }

        [Fact]
        public void StartWithFileThenNewSaveAsAndSave()
        {
            Assert.False(Ui.MenuItem(form.MainMenuStrip, "Save").Enabled);
            string file = MakeShow("first");

            presenter.Setup(new[] { file });
            Ui.Pump();
            var opened = (EditSlideShowForm)form.MdiChildren.Single();
            Assert.Equal("Edit slideshow - first", opened.Text);
            Assert.Equal(1, opened.Canvas.ElementCount);
            Assert.True(Ui.MenuItem(form.MainMenuStrip, "Save As...").Enabled);

            Menu("New");
            Assert.Equal(2, form.MdiChildren.Length);
            Assert.Equal("Edit slideshow - New Slideshow", form.ActiveMdiChild.Text);

            string saved = Path.Combine(folder, "saved.shw");
            Assert.Single(Ui.Answer(() => Menu("Save"), Ui.ChooseFile(saved, "Save")));
            Assert.True(File.Exists(saved));
            Assert.Equal(new[] { file, saved }, new RecentFileStore().GetAll());

            // Turning the write time back a day lets the next Save prove it rewrote the file: the
            // time must jump back to now.
            File.SetLastWriteTime(saved, DateTime.Now.AddDays(-1));
            // No dialog may appear: a show that already has a file name saves straight to it, so
            // the Cancel answer is never used.
            Assert.Empty(Ui.Answer(() => Menu("Save"), Ui.Click("Cancel")));
            Assert.True(File.GetLastWriteTime(saved) > DateTime.Now.AddHours(-1));

            foreach (Form child in form.MdiChildren)
                child.Close();
            Ui.Pump();
            Assert.False(Ui.MenuItem(form.MainMenuStrip, "Save").Enabled);
        }

        [Fact]
        public void RecentFilesAreLimitedKeptAndCleared()
        {
            var store = new RecentFileStore();
            // Twelve names, each added twice: duplicates collapse and only the last ten are kept,
            // so show0 and show1 drop out.
            for (int i = 0; i < 12; ++i)
            {
                store.Add("/show" + i + ".shw");
                store.Add("/show" + i + ".shw");
            }
            // Reloading the settings shows the list was persisted, not just held in memory.
            Settings.Default.Reload();
            // The kept entries come back oldest first, show2 through show11.
            Assert.Equal(Enumerable.Range(2, 10).Select(i => "/show" + i + ".shw"), store.GetAll());

            Assert.Equal(new[] { "Are you sure?" }, Ui.Answer(() => Menu("Clear history"), Ui.Click("Yes")));
            Assert.Empty(store.GetAll());
        }

        [Fact]
        public void OpenRecentOpensTheFileAndMissingFileOnlyShowsError()
        {
            string file = MakeShow("recent");
            string missing = Path.Combine(folder, "missing.shw");
            var store = new RecentFileStore();
            store.Add(file);
            store.Add(missing);
            presenter.GetType(); // the presenter reads the list when it is created
            // A second form and presenter are built so that its menu lists both entries added
            // above.
            var main = new MainForm();
            new MainViewPresenter(main);
            main.Show();

            // A missing file only shows one Error dialog and opens no editor window.
            Assert.Equal(new[] { "Error" }, Ui.Answer(() => { Ui.MenuItem(main.MainMenuStrip, missing).PerformClick(); Ui.Pump(); }, Ui.Click("OK")));
            Assert.Empty(main.MdiChildren);

            Ui.MenuItem(main.MainMenuStrip, file).PerformClick();
            Ui.Pump();
            Assert.Equal("Edit slideshow - recent", main.MdiChildren.Single().Text);
            main.Close();
        }
    }
}
