/*
 * Wraps a Canvas in a WinForms user control. Paint, mouse, key and resize events are passed to the
 * canvas, and the control repaints whenever the canvas raises RequestRefresh. A horizontal
 * scrollbar docked at the bottom is kept in step with the canvas in both directions: the canvas
 * width sets the scrollbar range, and scrolling sets the canvas scroll value. Add and Remove
 * forward elements to the canvas and then recompute the scrollbar, because the canvas width may
 * have changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Slideshow.Drawing;
using System.Threading;

namespace BELTETRA.Organizer.Slideshow
{
	public partial class SlideShowControl : UserControl
	{
		private Canvas canvas;
		private HScrollBar scrollbar;

		public SlideShowControl()
		{
			InitializeComponent();

			Paint += SlideShowControl_Paint;

			scrollbar = new HScrollBar();
			scrollbar.Dock = DockStyle.Bottom;
			scrollbar.Minimum = 0;
			scrollbar.Maximum = 0;
			scrollbar.Value = 0;
			scrollbar.Scroll += scrollBar_Scroll;

			Controls.Add(scrollbar);

			// The scrollbar is added first so its height can be subtracted. The canvas screen area
			// is the control minus the scrollbar strip, and Resize keeps it that way.
			canvas = new Canvas(new Size(Width, Height - scrollbar.Height));

			Resize += SlideShowControl_Resize;
			MouseMove += SlideShowControl_MouseMove;
			MouseDown += SlideShowControl_MouseDown;
			MouseUp += SlideShowControl_MouseUp;
			MouseLeave += SlideShowControl_MouseLeave;

			canvas.RequestRefresh += canvas_RequestRefresh;
			canvas.HorizontalScrollValueChanged += canvas_HorizontalScrollValueChanged;
			canvas.SizeChanged += canvas_SizeChanged;

			KeyDown += SlideShowControl_KeyDown;
		}

		public Canvas Canvas
		{
			get
			{
				return canvas;
			}
		}

		void canvas_SizeChanged(object sender, EventArgs e)
		{
			SetScrollbarSize();
		}

		void SlideShowControl_KeyDown(object sender, KeyEventArgs e)
		{
			canvas.KeyDown(e.KeyCode);
		}

		void canvas_HorizontalScrollValueChanged(object sender, EventArgs e)
		{
			// Only a real difference is written back. The value is capped at Maximum: for example,
			// a canvas value of 1200 with Maximum 1000 sets the scrollbar to 1000.
			if (scrollbar.Value != canvas.HorizontalScrollValue)
			{
				scrollbar.Value = Math.Min(canvas.HorizontalScrollValue, scrollbar.Maximum);
			}
		}

	
		void SlideShowControl_MouseLeave(object sender, EventArgs e)
		{
			canvas.MouseLeave();
		}

		void SlideShowControl_MouseUp(object sender, MouseEventArgs e)
		{
			canvas.MouseUp(e);
		}

		void SlideShowControl_MouseDown(object sender, MouseEventArgs e)
		{
			canvas.MouseDown(e);
		}

		void canvas_RequestRefresh(object sender, EventArgs e)
		{
			if(IsDisposed)
				return;

			// RequestRefresh may arrive on a thread that does not own the handle, so Refresh is
			// marshalled with Invoke. Any exception from Invoke is caught and ignored, and the
			// method returns without repainting.
			if(InvokeRequired)
			{
				try
				{
					Invoke(new ThreadStart(this.Refresh));
				}
				catch
				{
				}

				return;
			}

		    Refresh();
		}

		void SlideShowControl_Resize(object sender, EventArgs e)
		{
			canvas.SetScreenAreaSize(new Size(Width, Height - scrollbar.Height));
			SetScrollbarSize();
		}

		void scrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// A scroll event that does not change the position causes no canvas update and no
			// repaint.
			if(e.NewValue == e.OldValue)
				return;

			canvas.HorizontalScrollValue = e.NewValue;
			Refresh();
		}

		void SlideShowControl_Paint(object sender, PaintEventArgs e)
		{
			canvas.Draw(e.Graphics);
		}

		void SlideShowControl_MouseMove(object sender, MouseEventArgs e) 
		{
			canvas.MouseMove(e);
		}

		/// <summary>
		/// The range runs from 0 to the canvas width, with negative widths clamped to 0, and one
		/// page equals the control width. The value is pulled back so a full page still fits. For
		/// example, canvas width 3000 and control width 779 allow a start of at most 2221, so a
		/// value of 2500 becomes 2221. The clamped value is then pushed to the canvas before the
		/// repaint.
		/// </summary>
		public void SetScrollbarSize()
		{
			scrollbar.Maximum = Math.Max(canvas.Size.Width, 0);
			scrollbar.SmallChange = 50;
			scrollbar.LargeChange = Width;

            if (scrollbar.Value > scrollbar.Maximum - scrollbar.LargeChange)
                scrollbar.Value = Math.Max(scrollbar.Maximum - scrollbar.LargeChange, 0);

			canvas.HorizontalScrollValue = scrollbar.Value;

            Refresh();
		}
	
		/// <summary>
		/// Returns the canvas's own selection list; nothing is copied here.
		/// </summary>
		public IList<IDrawable> SelectedElements
		{
			get
			{
				return canvas.SelectedElements;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return canvas.SelectedIndex;
			}
		}

		public void Add(IDrawable element)
		{
			canvas.Add(element);
			SetScrollbarSize();
		}

		public void Remove(IDrawable element)
		{
			canvas.Remove(element);
			SetScrollbarSize();
		}

		/// <summary>
		/// Only elements of type T are returned, filtered by the canvas.
		/// </summary>
		public IList<T> GetAll<T>() where T : IDrawable
		{
			return canvas.GetAll<T>();
		}
	}
}
