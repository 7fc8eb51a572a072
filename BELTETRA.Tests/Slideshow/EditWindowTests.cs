/*
 * Tests edit windows as MainForm's menu and MainViewPresenter open them. Pictures come from the
 * Open dialog or from file drops, and drags and key presses are raised by calling the slideshow
 * control's protected On* methods through reflection. Private state (the presenter manager,
 * ImageLoadService's threads and maxThreads) is also read through reflection. Background loading
 * is awaited with Until, which polls while pumping. The tests cover zoom sizes, drop order, remove
 * questions, selection rules, reordering by drag with the close questions, drags between windows
 * and the load order while scrolling. The last test covers a load request that arrives as the
 * service's workers run out of work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BELTETRA.Organizer.Core.DragDrop;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.DragDrop;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Editor;
using BELTETRA.Organizer.Slideshow.Model;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    /// <summary>
    /// The edit windows as the main window opens them. Drags are driven through the control's drag
    /// events (what Mono's drag loop raises), mouse presses through the canvas as the control passes
    /// them on.
    /// </summary>
    public class EditWindowTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, which Dispose deletes.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "edit-" + Guid.NewGuid().ToString("N"));
        private readonly MainForm main = new MainForm();
        private readonly MainViewPresenter mainPresenter;

        public EditWindowTests()
        {
            Directory.CreateDirectory(folder);
            // The main presenter wraps the form; its private presenter manager is reached through
            // Manager.
            mainPresenter = new MainViewPresenter(main);
            main.Show();
        }

        public void Dispose()
        {
            // A test that closes the main form leaves it disposed. Otherwise the close question is
            // turned off so unsaved windows do not stop the close.
            if (!main.IsDisposed)
            {
                Manager.DisableCloseQuestion();
                main.Close();
            }
            // The RecentFileStore is cleared after every test, since one test opens a saved file
            // through Setup.
            new RecentFileStore().Clear();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private EditPresenterManager Manager
        {
            // This reads the private field presenterManager by name, so renaming that field breaks
            // these tests.
            get { return (EditPresenterManager)typeof(MainViewPresenter).GetField("presenterManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainPresenter); }
        }

        /// <summary>
        /// The red ellipse keeps the picture from being blank. The default 300x200 size loads as a
        /// 150x100 image at the default zoom.
        /// </summary>
        private string Picture(string name, int width = 300, int height = 200)
        {
            string path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.FillEllipse(Brushes.Red, 0, 0, width, height);
                bitmap.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }

        private EditSlideShowForm NewWindow()
        {
            // After clicking New and pumping 100 ms, the active MDI child is the new window.
            Ui.MenuItem(main.MainMenuStrip, "New").PerformClick();
            Ui.Pump(100);
            return (EditSlideShowForm)main.ActiveMdiChild;
        }

        private static ToolStripItem Tool(Form form, string text)
        {
            return Ui.Find<ToolStrip>(form).SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == text);
        }

        private static void AddByDialog(EditSlideShowForm form, params string[] files)
        {
            // The files are passed as quoted paths separated by spaces, one string for a
            // multi-file choice in the Open dialog. Single expects exactly one dialog.
            Assert.Single(Ui.Answer(() => Tool(form, "Add pictures").PerformClick(), Ui.ChooseFile(string.Join(" ", files.Select(f => "\"" + f + "\"")), "Open")));
        }

        private static IList<IndexAwareImage> Images(EditSlideShowForm form)
        {
            // The canvas elements are sorted by Index, which is the show order, not by their order
            // on the canvas.
            return form.Canvas.GetAll<IndexAwareImage>().OrderBy(i => i.Index).ToList();
        }

        private static IEnumerable<string> Names(EditSlideShowForm form)
        {
            return Images(form).Select(i => Path.GetFileName(i.Path));
        }

        /// <summary>
        /// Until polls for up to 20 s, pumping 20 ms at a time, and then asserts. A timeout fails
        /// the test instead of hanging it.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
                Ui.Pump(20);
            Assert.True(done());
        }

        private static void Loaded(EditSlideShowForm form)
        {
            Until(() => Images(form).All(i => i.IsReady()));
        }

        private static ToolStripStatusLabel StatusLabel(Form form)
        {
            return Ui.Find<StatusStrip>(form).Single().Items.OfType<ToolStripStatusLabel>().Single();
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // The protected On* method is looked up with the exact argument type on the control's
            // runtime type, then invoked to raise the event as the framework would.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        private static DragEventArgs Drag(Control control, IDataObject data, Point client)
        {
            Point screen = control.PointToScreen(client);
            // DragEventArgs carry screen coordinates, so the client point is converted first. The
            // effect starts at None, so any Copy seen later was set by the handler.
            return new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
        }

        private static void DropFiles(EditSlideShowForm form, params string[] files)
        {
            var data = new DataObject(DataFormats.FileDrop, files);
            var enter = Drag(form.SlideshowControl, data, new Point(50, 100));
            Raise(form.SlideshowControl, "OnDragEnter", enter);
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Raise(form.SlideshowControl, "OnDragDrop", Drag(form.SlideshowControl, data, new Point(50, 100)));
        }

        /// <summary>
        /// Drags the picture from the source window's slideshow over the target control to the point.
        /// </summary>
        private DragEventArgs DragPicture(EditSlideShowForm source, int index, EditSlideShowForm target, Point point)
        {
            var presenter = Manager.GetPresenterForView(source);
            // The data wraps a PictureContainer holding the source presenter and the picture,
            // inside a DragDropContainer.
            var data = new DataObject(new DragDropContainer(new PictureContainer(presenter, presenter.CurrentItem.Pictures[index])));
            Raise(target.SlideshowControl, "OnDragEnter", Drag(target.SlideshowControl, data, point));
            var over = Drag(target.SlideshowControl, data, point);
            Raise(target.SlideshowControl, "OnDragOver", over);
            Raise(target.SlideshowControl, "OnDragDrop", Drag(target.SlideshowControl, data, point));
            // The DragOver arguments are returned so the caller can check the effect the control
            // chose.
            return over;
        }

        private static void Press(EditSlideShowForm form, int x, int y)
        {
            form.Canvas.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        private static void Click(EditSlideShowForm form, IDrawable element)
        {
            // Element positions are canvas coordinates, so the horizontal scroll is subtracted.
            // Top needs no change because only horizontal scrolling is applied.
            Press(form, element.Left + 10 - form.Canvas.HorizontalScrollValue, element.Top + 10);
        }

        [Fact]
        public void AddedPicturesLoadInTheBackgroundAndZoomReloadsThemAtTheNewSize()
        {
            var form = NewWindow();
            AddByDialog(form, Picture("b.png"), Picture("a.jpg"));
            Assert.Equal(new[] { "b.png", "a.jpg" }, Names(form));
            Loaded(form);
            Until(() => !StatusLabel(form).Visible);
            // The status text ends in "2 / 2" once both pictures are loaded, and then the label
            // hides.
            Assert.EndsWith("2 / 2", StatusLabel(form).Text);
            Assert.All(Images(form), i => Assert.Equal(new Size(150, 100), i.Image.Size));

            // Zoom in gives 180x120, 1.2 times 150x100. The later zoom out gives 144x96, 0.8 times
            // 180x120.
            Tool(form, "Zoom in").PerformClick();
            Loaded(form);
            Assert.All(Images(form), i => Assert.Equal(new Size(180, 120), i.Image.Size));
            // A picture added after zooming loads at the zoomed size too.
            AddByDialog(form, Picture("c.jpg"));
            Loaded(form);
            // The element stays square at 180x180 while the image inside keeps the picture's 3:2
            // shape at 180x120.
            Assert.Equal(new Size(180, 180), Images(form)[2].Size);
            Assert.Equal(new Size(180, 120), Images(form)[2].Image.Size);

            Tool(form, "Zoom out").PerformClick();
            Loaded(form);
            Assert.All(Images(form), i => Assert.Equal(new Size(144, 96), i.Image.Size));
        }

        [Fact]
        public void DroppedFilesAreAddedInNameOrder()
        {
            var form = NewWindow();
            DropFiles(form, Picture("c.png"), Picture("a.jpg"), Picture("b.jpg"));
            // The files are dropped as c, a, b and must appear sorted by name.
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.png" }, Names(form));
            Loaded(form);
        }

        [Fact]
        public void RemoveAsksFirstFromToolbarContextMenuAndDeleteKey()
        {
            var form = NewWindow();
            AddByDialog(form, Picture("1.jpg"), Picture("2.jpg"), Picture("3.jpg"), Picture("4.jpg"));
            // With nothing selected, Remove opens no question and removes nothing.
            Assert.Empty(Ui.Answer(() => Tool(form, "Remove").PerformClick(), Ui.Click("Yes")));
            Assert.Equal(4, form.Canvas.ElementCount);

            Click(form, Images(form)[0]);
            // With a picture selected, Remove asks first. "No" keeps all four pictures, and "Yes"
            // removes the first one.
            Assert.Equal(new[] { "Are you sure?" }, Ui.Answer(() => Tool(form, "Remove").PerformClick(), Ui.Click("No")));
            Assert.Equal(4, form.Canvas.ElementCount);
            Ui.Answer(() => Tool(form, "Remove").PerformClick(), Ui.Click("Yes"));
            Assert.Equal(new[] { "2.jpg", "3.jpg", "4.jpg" }, Names(form));

            Click(form, Images(form)[0]);
            var menu = form.SlideshowControl.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Remove");
            Assert.Single(Ui.Answer(() => menu.PerformClick(), Ui.Click("Yes")));
            Click(form, Images(form)[1]);
            // The Delete key reaches the control through OnKeyDown and asks the same question
            // before removing.
            Assert.Single(Ui.Answer(() => Raise(form.SlideshowControl, "OnKeyDown", new KeyEventArgs(Keys.Delete)), Ui.Click("Yes")));
            Assert.Equal(new[] { "3.jpg" }, Names(form));
            // The presenter's show must match the canvas after the removals.
            Assert.Equal(new[] { "3.jpg" }, Manager.GetPresenterForView(form).CurrentItem.Pictures.Select(p => p.FileInfo.Name));
        }

        [Fact]
        public void ClickSelectsAndCtrlAndShiftRulesAddAndSpan()
        {
            var form = NewWindow();
            DropFiles(form, Enumerable.Range(0, 5).Select(i => Picture(i + ".png")).ToArray());
            var images = Images(form);
            Click(form, images[3]);
            Assert.Equal(new IDrawable[] { images[3] }, form.SelectedPictures);
            Assert.Equal(3, form.SelectedIndex);
            // A press at (10, 400), away from every picture, clears the selection.
            Press(form, 10, 400);
            Assert.Empty(form.SelectedPictures);

            // Control.ModifierKeys can't be pressed here: the rules that Ctrl+click and Shift+click run.
            var selection = new ElementSelection(form.Canvas);
            // Trace: a plain select of 1, then an additive 3, gives [3,1] with the newest first.
            // An additive 1 removes it, leaving [3]. A range to 0 then gives [0,1,2,3].
            selection.ChangeSelection(images[1]);
            selection.ChangeSelectionAdditive(images[3]);
            Assert.Equal(new IDrawable[] { images[3], images[1] }, selection.SelectedElements);
            selection.ChangeSelectionAdditive(images[1]);
            Assert.Equal(new IDrawable[] { images[3] }, selection.SelectedElements);
            selection.ChangeSelectionRange(images[0]);
            Assert.Equal(new IDrawable[] { images[0], images[1], images[2], images[3] }, selection.SelectedElements);
            selection.ChangeSelectionRange(images[2]);
            Assert.Equal(new IDrawable[] { images[2], images[0], images[1] }, selection.SelectedElements);
        }

        [Fact]
        public void ReorderByDragIsAChangeThatClosingAsksAbout()
        {
            string file = Path.Combine(folder, "show.shw");
            var slideshow = new Organizer.Slideshow.Slideshow("show", "");
            foreach (string name in new[] { "1.jpg", "2.jpg", "3.jpg" })
                slideshow.Add(new DiskPicture(Picture(name)));
            using (var editor = new SlideshowEditor(slideshow))
                editor.SaveAs(file);
            mainPresenter.Setup(new[] { file });
            Ui.Pump(100);
            var form = (EditSlideShowForm)main.ActiveMdiChild;
            Loaded(form);
            Assert.False(Manager.GetPresenterForView(form).HasUnsavedChanges);

            // The canvas enters drag mode when the pressed mouse moves over a picture, then starts the drag.
            var start = new Point(Images(form)[0].Left + 75, 100);
            form.Canvas.StartDragMode(Images(form)[0], start);
            // Dropping 324 px to the right of the start moves picture 1 behind picture 3, giving
            // the asserted 2, 3, 1.
            DragPicture(form, 0, form, new Point(start.X + 2 * 162, 100));
            Assert.Equal(new[] { "2.jpg", "3.jpg", "1.jpg" }, Names(form));

            // The reorder counts as unsaved. Closing asks first, and "No" keeps the window open.
            Assert.Equal(new[] { "Are you sure?" }, Ui.Answer(() => form.Close(), Ui.Click("No")));
            Assert.Contains(form, main.MdiChildren);
            AddByDialog(NewWindow(), Picture("4.jpg"));
            // Closing the main form asks once for each unsaved window: the reordered one and the
            // new one with 4.jpg. "Yes" to both closes it.
            Assert.Equal(2, Ui.Answer(() => main.Close(), Ui.Click("Yes"), Ui.Click("Yes")).Count);
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void PictureDraggedIntoAScrolledWindowIsAddedWhereItIsDropped()
        {
            var source = NewWindow();
            AddByDialog(source, Picture("new.png"));
            var target = NewWindow();
            DropFiles(target, Enumerable.Range(0, 10).Select(i => Picture(i + ".jpg")).ToArray());
            // A press near the control's right edge scrolls the canvas right by more than 300.
            Press(target, target.SlideshowControl.Width - 3, 10);
            Assert.True(target.Canvas.HorizontalScrollValue > 300);

            var over = Images(target)[8];
            // The drop point is over image 8, moved by the scroll offset. The picture is inserted
            // at index 8 with a Copy effect, so the target has 11 elements and the source keeps
            // its 1.
            var e = DragPicture(source, 0, target, new Point(over.Left + 20 - target.Canvas.HorizontalScrollValue, over.Top + 20));
            Assert.Equal(DragDropEffects.Copy, e.Effect);
            Assert.Equal(8, Names(target).ToList().IndexOf("new.png"));
            Assert.Equal(11, target.Canvas.ElementCount);
            Assert.Equal(1, source.Canvas.ElementCount);
        }

        [Fact]
        public void ScrollStripAndBarScrollAndPicturesScrolledIntoViewLoadFirst()
        {
            var form = NewWindow();
            // One large 2400x1800 picture copied 30 times makes loading slow enough that some
            // pictures are still unloaded when checked.
            string first = Picture("p00.jpg", 2400, 1800);
            var files = new List<string> { first };
            for (int i = 1; i < 30; ++i)
            {
                files.Add(Path.Combine(folder, "p" + i.ToString("00") + ".jpg"));
                File.Copy(first, files[i]);
            }
            DropFiles(form, files.ToArray());
            Assert.True(StatusLabel(form).Visible);

            var bar = Ui.Find<HScrollBar>(form).Single();
            Press(form, form.SlideshowControl.Width - 3, 10);
            Assert.True(form.Canvas.HorizontalScrollValue > 0);
            Assert.Equal(form.Canvas.HorizontalScrollValue, bar.Value);
            var visible = Images(form).Where(i => form.Canvas.IsVisible(i)).ToList();
            // After scrolling right, the visible pictures, the last one among them, finish loading
            // while others are still unloaded, so scrolled-in pictures load first.
            Assert.Contains(Images(form).Last(), visible);
            Until(() => visible.All(i => i.IsReady()));
            Assert.Contains(Images(form), i => !i.IsReady());

            // ScrollEventArgs takes the old value and then the new value 0, so ThumbPosition moves
            // the canvas back to the start.
            Raise(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value, 0));
            Assert.Equal(0, form.Canvas.HorizontalScrollValue);
            visible = Images(form).Where(i => form.Canvas.IsVisible(i)).ToList();
            Assert.Contains(Images(form)[0], visible);
            Until(() => visible.All(i => i.IsReady()));
            Assert.Contains(Images(form), i => !i.IsReady());

            // In the end every picture loads and the status label hides.
            Loaded(form);
            Until(() => !StatusLabel(form).Visible);
        }

        [Fact]
        public void LoadServiceRunsWhileLoadingAndARequestAddedAsTheLastWorkerLeavesStillLoads()
        {
            var service = new ImageLoadService(new ImagePropertyOrientationDetector());
            Assert.False(service.IsRunning);
            // threads and maxThreads are private fields read by name.
            var threads = (List<Thread>)typeof(ImageLoadService).GetField("threads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            int workers = (int)typeof(ImageLoadService).GetField("maxThreads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            var router = new ImageCallbackRouter();
            string file = Picture("a.png");
            Func<int, IList<DrawableImage>> load = count =>
            {
                var options = new ImageLoadOptions();
                var images = new List<DrawableImage>();
                for (int i = 0; i < count; ++i)
                {
                    images.Add(new DrawableImage(new FileInfo(file)));
                    // Each image is registered in the router under the id of its load-option
                    // entry.
                    router.Add(options.Add(Guid.NewGuid(), new FileInfo(file)).Id, images[i]);
                }
                service.BeginLoadImages(options, router);
                return images;
            };

            IList<DrawableImage> late;
            // Holding the workers' lock keeps each one between finding the queue empty and leaving.
            lock (threads)
            {
                // One request per worker keeps every worker busy.
                var first = load(workers);
                // The check passes when every first image is loaded and every thread is blocked,
                // here on the lock this test holds. Checking again after 50 ms confirms that the
                // state holds.
                Func<bool> waiting = () => first.All(i => i.IsReady()) && threads.All(t => t.ThreadState == ThreadState.WaitSleepJoin);
                Until(() => { if (!waiting()) return false; Thread.Sleep(50); return waiting(); });
                Assert.Equal(workers, threads.Count);
                Assert.True(service.IsRunning);
                // The late request is queued while the workers are held where they found the queue
                // empty. After the lock is released it must still load, and then the service must
                // stop running.
                late = load(1);
            }
            Until(() => late[0].IsReady());
            Assert.NotNull(late[0].Image);
            Until(() => !service.IsRunning);
        }
    }
}
