/*
 * Shows one slide image, or an error message, on a borderless maximized topmost form that
 * implements IView. User input is turned into request events that outside handlers act on: move
 * slide, go to slide, zoom to a point or an area, unzoom, and move image. ShowImage, ShowError and
 * SetZoomArea route their work through InvokeIfRequired and then repaint. Paint centres the image
 * scaled by a ResizeImageProxy for the current client size and zoom area. While maximized, mouse
 * movement shows the cursor and restarts an EventDelay whose event hides it again. A Ctrl+left
 * drag draws a translucent rectangle, and releasing it becomes a zoom-to-area request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Reports;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow
{
    public partial class SlideShowForm : Form, IView
	{
        /// <summary>
        /// Keys.Next and Keys.Prior are Page Down and Page Up. Keys.Add and Keys.Subtract are the
        /// numeric keypad plus and minus.
        /// </summary>
        private IList<Keys> forwardKeys;
        private IList<Keys> backKeys;
		private bool cursorHidden;
		private EventDelay hideCursorEventDelay;
		private bool isMaximized;
        /// <summary>
        /// Point.Empty means no Ctrl drag is in progress. Paint and IsDragZooming test against it.
        /// </summary>
        private Point startDragLocation = Point.Empty;
        /// <summary>
        /// Stays Empty until the first mouse move, which only records a position. This keeps the
        /// first event from counting as movement that reveals the cursor.
        /// </summary>
        private Point lastMouseLocation = Point.Empty;
		/// <summary>
		/// The previous pointer position, used to compute pan deltas for RequestMoveImage.
		/// </summary>
		private Point lastMouseLocationDrag = Point.Empty;
		private Rectangle screenArea = Rectangle.Empty;
		private Brush buttonBackgroundBrush = new LinearGradientBrush(new Point(0, 0), new Point(100, 25), Color.LightSteelBlue, Color.SteelBlue);

        private bool drawImage;
        private ResizeImageProxy resizeImageProxy;
        /// <summary>
        /// Replaced by ShowImage and SetZoomArea. Its IsZoomed flag stops plain left clicks from
        /// advancing the slide.
        /// </summary>
        private ZoomArea zoomArea = new ZoomArea();
		
        public SlideShowForm()
        {
            InitializeComponent();

            forwardKeys = new List<Keys>() { Keys.Down, Keys.Right, Keys.Next, Keys.Add };
            backKeys = new List<Keys>() { Keys.Up, Keys.Left, Keys.Prior, Keys.Subtract };
			// This runs after InitializeComponent because it sets the text of a menu item created
			// there.
			SetModeToMaximized();

			hideCursorEventDelay = new EventDelay();
			hideCursorEventDelay.Event += hideCursorEventDelay_Event;
			
            Disposed += SlideShowForm_Disposed;
            MouseWheel += SlideShowForm_MouseWheel;
			Paint += SlideShowForm_Paint;
			Resize += SlideShowForm_Resize;
        }

        void SlideShowForm_Resize(object sender, EventArgs e)
        {
            Refresh();
        }

        void SlideShowForm_Paint(object sender, PaintEventArgs e)
        {
            // ShowError clears drawImage, so after an error only the docked label is visible.
            if (drawImage && resizeImageProxy != null)
            {
                var image = resizeImageProxy.GetForSize(this.ClientSize, zoomArea.Area);
                // The proxy size is read after GetForSize for this client size. For example, a
                // client width of 1920 and an image width of 1600 give x = 160.
                int x = (this.ClientSize.Width - resizeImageProxy.Width) / 2;
                int y = (this.ClientSize.Height - resizeImageProxy.Height) / 2;

                e.Graphics.DrawImage(image, x, y);

                // The selection rectangle is drawn only while a Ctrl drag started in MouseDown has
                // not yet been released.
                if (startDragLocation != Point.Empty)
                {
                    using (var b = new SolidBrush(Color.FromArgb(120, Color.LightSteelBlue)))
                    {
                        e.Graphics.FillRectangle(b, screenArea);
                        e.Graphics.DrawRectangle(Pens.DarkGray, screenArea);
                    }
                }
            }
        }

        void SlideShowForm_Disposed(object sender, EventArgs e)
        {
            // Restores the cursor if this form hid it, so the cursor is not left hidden after
            // disposal.
            if (cursorHidden)
                Cursor.Show();

			hideCursorEventDelay.Dispose();
        }

        void hideCursorEventDelay_Event(object sender, EventArgs e)
        {
            // The cursor is hidden only if the form is still maximized and the context menu is
            // closed, so an open menu keeps the cursor visible.
            this.InvokeIfRequired(() =>
            {
                if(isMaximized && !contextMenuStrip.Visible)
                    HideUI();
            });
        }

        void SlideShowForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (lastMouseLocation == Point.Empty)
            {
                lastMouseLocation = e.Location;

                return;
            }

            // A plain left drag pans the image by the previous position minus the current one.
            // Moving from (100,100) to (90,105) raises (10,-5).
            if (e.Button == MouseButtons.Left && Control.ModifierKeys != Keys.Control)
            {
                RequestMoveImage(lastMouseLocationDrag.X - e.X, lastMouseLocationDrag.Y - e.Y);
            }

            lastMouseLocationDrag = e.Location;

            // lastMouseLocation is updated only here. So in windowed mode it keeps its first
            // value, and the hide timer is never restarted.
            if (isMaximized && lastMouseLocation != e.Location)
            {
                ShowUI();
                hideCursorEventDelay.StartOrRefresh();

                lastMouseLocation = e.Location;
            }

			// While a Ctrl drag is active, each move rebuilds the rectangle from the drag start
			// and repaints.
			if(IsDragZooming())
			{
				CalcScreenArea(e.Location);
				Refresh();
			}
		}

        public void ShowImage(Image image, ZoomArea zoomArea)
        {
			this.InvokeIfRequired(() => 
			{
                this.zoomArea = zoomArea;

				// The error label is found by name. Its Font is disposed too, because
				// CreateErrorLabel creates a new Font for each label.
				var errorLabel = Controls.OfType<Control>().Where(c => c.Name == "exceptionLabel").FirstOrDefault();

				if(errorLabel != null)
				{
					Controls.Remove(errorLabel);
					errorLabel.Font.Dispose();
					errorLabel.Dispose();
				}

				// Each image gets a new proxy. Setting drawImage back to true lets Paint draw
				// again after an error.
				resizeImageProxy = new ResizeImageProxy(image);
                drawImage = true;
                
                Refresh();
			
			});
        }

        public void ShowError(string exceptionMessage)
		{
			this.InvokeIfRequired(() => 
			{
				drawImage = false;
                // Any earlier error label is removed and disposed with its font, so at most one
                // label is present.
                Control oldLabel = Controls["exceptionLabel"];
                Controls.RemoveByKey("exceptionLabel");
                if (oldLabel != null)
                {
                    oldLabel.Font.Dispose();
                    oldLabel.Dispose();
                }
                Controls.Add(CreateErrorLabel(exceptionMessage));

				Refresh();
			});
                
        }

        private Label CreateErrorLabel(string exceptionMessage)
        {
            // The label fills the form and owns its Font, which ShowImage or ShowError dispose
            // when they remove the label.
            return new Label()
            {
                Name = "exceptionLabel",
                AutoSize = false,
                Font = new Font("Arial", 16, FontStyle.Bold),
                ForeColor = Color.Red,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                Text = exceptionMessage
            };
        }

		/// <summary>
		/// The cursorHidden guard keeps Cursor.Hide and Cursor.Show calls paired, since repeated
		/// calls would otherwise stack.
		/// </summary>
		private void HideUI()
		{
			if(!cursorHidden)
			{
				Cursor.Hide();
                cursorHidden = true;

				Refresh();
			}
		}

		private void ShowUI()
		{
			if(cursorHidden)
			{
				Cursor.Show();
                cursorHidden = false;

                Refresh();
			}
		}

		/// <summary>
		/// The menu item now offers window mode, and the cursor is hidden at once until the mouse
		/// moves.
		/// </summary>
		private void SetModeToMaximized()
		{
			isMaximized = true;

			maximizeToolStripMenuItem.Text = Texts.WindowMode;

            TopMost = true;
			FormBorderStyle = FormBorderStyle.None;
			WindowState = FormWindowState.Maximized;

			HideUI();
		}

		/// <summary>
		/// Reverses the maximized settings and shows the cursor. No hide timer runs in this mode.
		/// </summary>
		private void SetModeToWindowed()
		{
			isMaximized = false;

			maximizeToolStripMenuItem.Text = Texts.FullScreen;

			WindowState = FormWindowState.Normal;
			FormBorderStyle = FormBorderStyle.Sizable;
            TopMost = false;

			ShowUI();
		}

        /// <summary>
        /// The checks are independent ifs, one for each key group. Escape only leaves full screen;
        /// re-entering is done through the menu item.
        /// </summary>
        private void SlideShowForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (forwardKeys.Contains(e.KeyCode))
            {
                OnRequestMoveSlide(MoveSlideType.Next);
            }

            if (backKeys.Contains(e.KeyCode))
            {
                OnRequestMoveSlide(MoveSlideType.Previous);
            }

            if (e.KeyCode == Keys.Escape)
                SetModeToWindowed();

            if (e.KeyCode == Keys.Home)
                OnRequestMoveSlide(MoveSlideType.First);

            if (e.KeyCode == Keys.End)
                OnRequestMoveSlide(MoveSlideType.Last);
        }

        private void SlideShowForm_MouseDown(object sender, MouseEventArgs e)
        {
			
			// Ctrl+left starts a drag zoom. A plain left click advances the slide only when not
			// zoomed, so clicks in a zoomed view do not change slides.
			if(e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
			{
				startDragLocation = e.Location;
			}
			
            if (e.Button == MouseButtons.Left && Control.ModifierKeys != Keys.Control && !zoomArea.IsZoomed)
            {
                OnRequestMoveSlide(MoveSlideType.Next);
            }

            // A right click opens the context menu, so the cursor is shown for it.
            if (e.Button == MouseButtons.Right)
                ShowUI();
        }

        void SlideShowForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // Ctrl+wheel changes slide: wheel up (positive Delta) goes to the previous slide,
            // wheel down to the next. A plain wheel becomes a zoom-to-point request.
            if (Control.ModifierKeys == Keys.Control)
            {
                MoveSlideType type = MoveSlideType.Next;

                if (e.Delta > 0)
                    type = MoveSlideType.Previous;
                
                RequestMoveSlide(this, new MoveSlideRequestEventArgs(type));
                return;
            }

            OnRequestZoomToPoint(e);
        }

        public event EventHandler<MoveSlideRequestEventArgs> RequestMoveSlide;
        /// <summary>
        /// Raised only when a handler is attached.
        /// </summary>
        protected void OnRequestMoveSlide(MoveSlideType slideType)
        {
            if (RequestMoveSlide != null)
                RequestMoveSlide(this, new MoveSlideRequestEventArgs(slideType));
        }

        private void maximizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isMaximized)
				SetModeToWindowed();
			else
				SetModeToMaximized();
        }

        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RequestMoveSlide(this, new MoveSlideRequestEventArgs(MoveSlideType.Next));
        }

        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RequestMoveSlide(this, new MoveSlideRequestEventArgs(MoveSlideType.Previous));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the cursor before raising, and does nothing when no handler is attached.
        /// </summary>
        private void goToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestGotoSlide != null)
			{
				ShowUI();
				
				RequestGotoSlide(this, EventArgs.Empty);	
			}
        }

        public event EventHandler RequestGotoSlide;

        private void CalcScreenArea(Point mouseLocation)
        {
			screenArea = ImageOperations.GetRectangle(startDragLocation, mouseLocation);
        }

        /// <summary>
        /// Ctrl must still be held. Releasing it during a drag stops the rectangle updates, and
        /// MouseUp then sends no zoom request.
        /// </summary>
        private bool IsDragZooming()
        {
            if (startDragLocation != Point.Empty && Control.ModifierKeys == Keys.Control)
                return true;

            return false;
        }

        private void SlideShowForm_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag start is cleared before raising the event so the next paint drops the
            // rectangle. The zoom is requested only if a Ctrl drag was started and Ctrl is still
            // held at release.
            var startLocation = startDragLocation;
            startDragLocation = Point.Empty;

            if (startLocation != Point.Empty && Control.ModifierKeys == Keys.Control)
            {
                OnRequestZoomToArea(startLocation, e);
            }
        }

        /// <summary>
        /// Changes only the zoom window of the current image and repaints. The proxy and error
        /// state stay as they are.
        /// </summary>
        internal void SetZoomArea(ZoomArea zoomArea)
        {
            this.InvokeIfRequired(() => 
            {
                this.zoomArea = zoomArea;
                this.Refresh();
            });
        }

        /// <summary>
        /// Valid only after ShowImage has created a proxy.
        /// </summary>
        public Size CurrentImageSize
        {
            get { return this.resizeImageProxy.Size; }
        }

        private void unzoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRequestUnzoom();
        }

        /// <summary>
        /// Passes the drag start point and the release event, which holds the end point.
        /// </summary>
        protected void OnRequestZoomToArea(Point startDragLocation, MouseEventArgs args)
        {
            if (RequestZoomToArea != null)
                RequestZoomToArea(startDragLocation, args);
        }

        public event Action<Point, MouseEventArgs> RequestZoomToArea;

        protected void OnRequestZoomToPoint(MouseEventArgs args)
        {
            if (RequestZoomToPoint != null)
                RequestZoomToPoint(this, args);
        }

        public event EventHandler<MouseEventArgs> RequestZoomToPoint;

        protected void OnRequestUnzoom()
        {
            if (RequestUnzoom != null)
                RequestUnzoom(this, EventArgs.Empty);
        }

        public event EventHandler RequestUnzoom;

        /// <summary>
        /// The arguments are the x and y pan deltas computed in MouseMove.
        /// </summary>
        public event Action<int, int> RequestMoveImage;

        /// <summary>
        /// Exposes Control.Disposing through the IView interface.
        /// </summary>
        bool IView.Disposing
        {
            get
            {
                return base.Disposing;
            }
        }
	}
}
