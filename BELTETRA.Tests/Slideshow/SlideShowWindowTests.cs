/*
 * Drives the slideshow window made by the presenter factory over real PNG files written to a temp
 * folder, checking navigation, read-ahead loading, zoom and pan, window modes, idle cursor hiding
 * and error display. Input goes in by invoking the form's protected Control methods through
 * reflection, and results are read from private fields of the presenter and the form. After a
 * start or a gesture that loads pictures, Ui.Pump runs queued messages and timers before anything
 * is asserted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Export;
using BELTETRA.Organizer.Slideshow.Model;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    /// <summary>
    /// The slideshow window as the program makes it. Control.ModifierKeys can't be faked, so the
    /// Ctrl gestures are driven through the events they raise.
    /// </summary>
    public class SlideShowWindowTests : IDisposable
    {
        /// <summary>
        /// NonPublic also covers protected members, which is what the On* event methods of Control
        /// are.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "show-" + Guid.NewGuid().ToString("N"));
        private readonly ImageLoadServiceFactory loadFactory = new ImageLoadServiceFactory(new ImagePropertyOrientationDetector());
        private SlideShowPresenter presenter;
        private SlideShowForm form;

        public SlideShowWindowTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Every slideshow form still open is disposed, including the ones the preview test
            // opened, so no window outlives its test.
            foreach (var open in Application.OpenForms.OfType<SlideShowForm>().ToList())
                open.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// A picture as wide as the number, a missing file ("missing") or a file that is no image
        /// ("bad").
        /// </summary>
        private Organizer.Slideshow.Slideshow Show(params object[] pictures)
        {
            var slideshow = new Organizer.Slideshow.Slideshow("show", "");
            foreach (object picture in pictures)
            {
                // Each entry gets its own path, even a "missing" one, whose file is never written.
                string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".png");
                // Height is three quarters of the width in integer math: 1600 gives 1600x1200, and
                // 101 gives 303 / 4 = 75.
                if (picture is int width)
                    using (var bitmap = new Bitmap(width, width * 3 / 4))
                        bitmap.Save(path, ImageFormat.Png);
                else if ((string)picture == "bad")
                    File.WriteAllText(path, "no image");
                // Any string other than "bad" falls through both branches, so its path is added
                // without a file behind it.
                slideshow.Add(new DiskPicture(path));
            }
            return slideshow;
        }

        private void Start(Organizer.Slideshow.Slideshow slideshow, int index)
        {
            presenter = new SlideshowPresenterFactory(loadFactory).Create();
            form = presenter.View;
            presenter.Start(slideshow, index);
            // The pump gives the starting picture time to load and show before the caller asserts.
            Ui.Pump(100);
        }

        private static object Get(object o, string field)
        {
            return o.GetType().GetField(field, Private).GetValue(o);
        }

        private void Raise(string method, EventArgs e)
        {
            // The method is found on Control by its exact argument type, such as OnKeyDown for
            // KeyEventArgs; invoking it on the form runs the form's override.
            typeof(Control).GetMethod(method, Private, null, new[] { e.GetType() }, null).Invoke(form, new object[] { e });
        }

        private void Key(Keys key) => Raise("OnKeyDown", new KeyEventArgs(key));

        private void Mouse(string method, MouseButtons button, int x, int y, int delta = 0) => Raise(method, new MouseEventArgs(button, 1, x, y, delta));

        private void Menu(string text) => Ui.MenuItem(form.ContextMenuStrip, text).PerformClick();

        private void DragZoom(Point start, Point end)
        {
            // The start point and the mouse arguments of the release give the two corners of the
            // zoom rectangle, in client coordinates.
            typeof(SlideShowForm).GetMethod("OnRequestZoomToArea", Private).Invoke(form, new object[] { start, new MouseEventArgs(MouseButtons.Left, 1, end.X, end.Y, 0) });
        }

        /// <summary>
        /// The zoom area is in picture pixels: a 1600 picture starts with the area (0, 0, 1600,
        /// 1200).
        /// </summary>
        private Rectangle Area => ((ZoomArea)Get(presenter, "zoomArea")).Area;

        /// <summary>
        /// The width of the picture shown, or the error texts shown instead.
        /// </summary>
        private string Shown()
        {
            // Only the form's direct children are searched; when such labels exist, their texts
            // are returned in place of a width.
            var labels = form.Controls.Find("exceptionLabel", false);
            if (labels.Length > 0)
                return string.Join(" | ", labels.Select(l => l.Text));
            // OriginalWidth equals the number passed to Show, so "103" identifies the third
            // picture of Show(101, 102, 103, 104).
            return ((ResizeImageProxy)Get(form, "resizeImageProxy")).OriginalWidth.ToString();
        }

        [Fact]
        public void KeysClickMenuAndGoToMoveWithinTheShow()
        {
            Start(Show(101, 102, 103, 104), 1);
            // From 102, Right, Next, Add, Down, a left click and Next go forward, while Left,
            // Prior, Subtract, Up and Previous go back. Home and End jump to the ends, and going
            // forward at 104 or back at 101 stays put.
            var moves = new (Action step, string shown)[]
            {
                (() => Key(Keys.Right), "103"), (() => Key(Keys.Next), "104"), (() => Key(Keys.Add), "104"),
                (() => Key(Keys.Home), "101"), (() => Key(Keys.Up), "101"), (() => Key(Keys.End), "104"),
                (() => Key(Keys.Prior), "103"), (() => Key(Keys.Subtract), "102"), (() => Key(Keys.Left), "101"),
                (() => Key(Keys.Down), "102"), (() => Mouse("OnMouseDown", MouseButtons.Left, 50, 50), "103"),
                (() => Menu("Previous"), "102"), (() => Menu("Next"), "103"),
            };
            foreach (var move in moves)
            {
                move.step();
                Assert.Equal(move.shown, Shown());
            }

            // The number typed in the Go to dialog counts from 1, so 1 shows 101.
            Ui.Answer(() => Menu("Go to..."), dialog =>
            {
                Ui.Find<NumericUpDown>(dialog).Single().Value = 1;
                Ui.Click("OK")(dialog);
            });
            Assert.Equal("101", Shown());
        }

        [Fact]
        public void FollowingPicturesAreLoadedAheadAndOthersReleased()
        {
            Start(Show(101, 102, 103, 104, 105, 106, 107, 108, 109), 0);
            var images = (IList<DeferredLoadImageProxy>)Get(presenter, "images");
            presenter.Goto(3);
            // Waits at most 50 pumps of 100 ms for pictures five to nine, indexes 4 to 8, to be
            // loaded.
            for (int i = 0; i < 50 && !images.Skip(4).All(p => p.IsReady); ++i)
                Ui.Pump(100);

            // After Goto(3) the picture before the current one and all following ones are loaded,
            // and indexes 0 and 1 are released.
            Assert.Equal(new[] { false, false, true, true, true, true, true, true, true }, images.Select(p => p.IsReady));
            presenter.Goto(8);
            // No pump is needed here: going to 8 releases everything but indexes 7 and 8 at once.
            Assert.Equal(new[] { false, false, false, false, false, false, false, true, true }, images.Select(p => p.IsReady));
        }

        [Fact]
        public void WheelZoomsDragZoomsToTheRectangleDragPansAndUnzoomResets()
        {
            Start(Show(1600), 0);
            Assert.Equal(new Rectangle(0, 0, 1600, 1200), Area);

            // One wheel notch of 120 shrinks the area to 80% around the middle: 1280x960 at ((1600
            // - 1280) / 2, (1200 - 960) / 2) = (160, 120).
            Mouse("OnMouseWheel", MouseButtons.None, 100, 100, 120);
            Assert.Equal(new Rectangle(160, 120, 1280, 960), Area);

            Mouse("OnMouseMove", MouseButtons.None, 100, 100);
            Mouse("OnMouseMove", MouseButtons.None, 100, 100);
            Mouse("OnMouseDown", MouseButtons.Left, 100, 100);
            // Dragging 10 left and 5 up in screen pixels moves the area right and down by those
            // distances divided by the scale at which 1280x960 fits the client.
            Mouse("OnMouseMove", MouseButtons.Left, 90, 95);
            decimal scale = ImageOperations.ProportionalScaleRatio(1280, 960, form.ClientSize.Width, form.ClientSize.Height);
            Assert.Equal(new Point(160 + (int)(10 / scale), 120 + (int)(5 / scale)), Area.Location);
            // Panning moves the view only; the same picture is still shown.
            Assert.Equal("1600", Shown());

            Menu("Reset zoom");
            Ui.Pump(100);
            Size shown = form.CurrentImageSize;
            // The shown image is centered in the client area, so this is its top-left corner on
            // screen.
            var corner = new Point((form.ClientSize.Width - shown.Width) / 2, (form.ClientSize.Height - shown.Height) / 2);
            // Dragging from the image's center to its bottom-right corner selects the lower-right
            // quarter: x about 800, bottom 1200, width about 800, with the ranges allowing for
            // rounding.
            DragZoom(corner + new Size(shown.Width / 2, shown.Height / 2), corner + shown);
            Rectangle area = Area;
            Assert.InRange(area.X, 798, 802);
            Assert.InRange(area.Bottom, 1198, 1200);
            Assert.InRange(area.Width, 797, 802);
        }

        [Fact]
        public void EscapeAndMenuSwitchModesCursorHidesWhenIdleAndCloseEnds()
        {
            // The show starts borderless, and the cursor is hidden from the start.
            Start(Show(101), 0);
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.True((bool)Get(form, "cursorHidden"));

            Mouse("OnMouseDown", MouseButtons.Right, 10, 10);
            Assert.False((bool)Get(form, "cursorHidden"));
            Mouse("OnMouseMove", MouseButtons.None, 10, 10);
            Mouse("OnMouseMove", MouseButtons.None, 20, 20);
            // After 1000 ms the cursor is still shown and after 2000 ms more it is hidden, so it
            // hides once the mouse has been still for between 1 and 3 seconds.
            Ui.Pump(1000);
            Assert.False((bool)Get(form, "cursorHidden"));
            Ui.Pump(2000);
            Assert.True((bool)Get(form, "cursorHidden"));

            // Escape switches to a sizable window and shows the cursor again.
            Key(Keys.Escape);
            Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
            Assert.False((bool)Get(form, "cursorHidden"));
            Menu("Full screen");
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Menu("Window mode");
            Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);

            Menu("Close");
            // Close disposes the form rather than just hiding it.
            Assert.True(form.IsDisposed);

            // The idle delay fires once even while its handler is slow, and again for a refresh
            // made during the handler.
            int slow = 0, refreshed = 0;
            using (var slowDelay = new EventDelay(TimeSpan.FromMilliseconds(100)))
            using (var delay = new EventDelay(TimeSpan.FromMilliseconds(100)))
            {
                slowDelay.Event += (s, e) => { System.Threading.Interlocked.Increment(ref slow); System.Threading.Thread.Sleep(700); };
                delay.Event += (s, e) =>
                {
                    if (System.Threading.Interlocked.Increment(ref refreshed) == 1)
                        delay.StartOrRefresh();
                };
                slowDelay.StartOrRefresh();
                delay.StartOrRefresh();
                // Two seconds leaves room for the slow handler's 700 ms and for the delay
                // restarted inside its own handler to fire a second time.
                System.Threading.Thread.Sleep(2000);
            }
            Assert.Equal(new[] { 1, 2 }, new[] { slow, refreshed });
        }

        [Fact]
        public void FailingPicturesShowTheirErrorAndTheNextGoodOneShows()
        {
            // The first picture has no file, so an error text is shown in place of a width.
            Start(Show("missing", "bad", 103), 0);
            Assert.StartsWith("The file does not exist.", Shown());

            DragZoom(new Point(10, 10), new Point(50, 50));
            // Zoom and a click on a failed picture must not throw; the click moves on to the file
            // that is no image.
            Mouse("OnMouseDown", MouseButtons.Left, 50, 50);
            Assert.StartsWith("The file is not an image in a known format.", Shown());

            // Right moves past the failed pictures to the good one.
            Key(Keys.Right);
            Assert.Equal("103", Shown());
        }

        [Fact]
        public void PreviewStartsAtTheSelectedPictureOrTheFirstAndAnEmptyShowOpens()
        {
            var edit = new EditSlideShowPresenter(new SlideshowPresenterFactory(loadFactory), new DiskPictureSelectionService(null),
                loadFactory, new MessageboxMessageService(), new SlideshowExportFactory()) { CloseQuestionEnabled = false };
            var preview = Ui.Find<ToolStrip>(edit.View).SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == "Preview");
            edit.View.Show();
            // Preview opens a new slideshow form; the last open one is taken as the form the
            // helpers drive.
            Action start = () =>
            {
                preview.PerformClick();
                form = Application.OpenForms.OfType<SlideShowForm>().Last();
                Ui.Pump(100);
            };
            try
            {
                // On the editor's starting show, a click, a zoom drag and Go to answered with OK
                // must not throw.
                start();
                Mouse("OnMouseDown", MouseButtons.Left, 50, 50);
                DragZoom(new Point(10, 10), new Point(50, 50));
                Ui.Answer(() => Menu("Go to..."), Ui.Click("OK"));
                form.Close();

                edit.CurrentItem = Show(101, 102, 103);
                start();
                // With no picture selected, the preview starts at the first one.
                Assert.Equal("101", Shown());
                form.Close();

                IDrawable third = edit.View.Canvas.GetElementAt(2);
                // Pressing the mouse inside the third element selects it, so the preview then
                // starts at 103.
                edit.View.Canvas.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, third.Left + 5, third.Top + 5, 0));
                start();
                Assert.Equal("103", Shown());
            }
            finally
            {
                // The editor view is disposed even when an assertion fails, together with the
                // preview forms Dispose closes.
                edit.View.Dispose();
            }
        }
    }
}
