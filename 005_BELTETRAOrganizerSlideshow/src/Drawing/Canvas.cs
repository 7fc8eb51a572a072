/*
 * Holds the drawable elements of a horizontally scrolling strip and positions them through a
 * raster layout. Draw paints the visible elements, then the scroll area on top. Screen points
 * become canvas points by adding the scroll value, and every mouse move goes to the current mouse
 * mode. That mode is a MoveMode until a left-button move over an element, or a StartDragMode call,
 * swaps in a DragMode. A drop realigns the element, either at the index under the scroll area or
 * by the layout's own rule, and then returns to MoveMode. Refresh only raises RequestRefresh, so
 * the host decides when Draw runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class Canvas : ICanvas, IDisposable, IMouseAware
    {
        /// <summary>
        /// Current input strategy. After construction it is replaced only through SetMouseMode,
        /// which disposes the old mode first.
        /// </summary>
        private IMouseMode mouseMode;
        private ILayout layout;
        /// <summary>
        /// Its Value is the horizontal offset in canvas pixels, shared by ApplyOffset, Area and
        /// Draw.
        /// </summary>
        private ScrollArea scrollArea;
        private Size screenAreaSize;
        /// <summary>
        /// Kept in insertion order. Paint order comes from ZIndex, and slot order comes from the
        /// layout.
        /// </summary>
        private IList<IDrawable> elements;
        private ElementSelection selection;

        private Size defaultElementSize;

        public Canvas(Size screenAreaSize)
        {
            var size = new Size(300, 200);
            this.layout = new HorizontalRasterLayout(new Point(0, 30), size, 6, 4);
            // Must follow the layout assignment, because the setter casts the layout to
            // HorizontalRasterLayout and pushes the size into it.
            DefaultElementSize = size;
            this.mouseMode = new MoveMode(this);
            this.scrollArea = new ScrollArea(layout);
            scrollArea.SetLocation(new Point(0, 220));
            scrollArea.Resize(screenAreaSize.Width, 25);
            scrollArea.ValueChanged += scrollArea_ValueChanged;
            // Needs the scroll area created above. This call moves the scroll area back to (0,0),
            // so the location (0,220) set before does not last, while the height of 25 is kept.
            SetScreenAreaSize(screenAreaSize);
            this.elements = new List<IDrawable>();
            this.selection = new ElementSelection(this);
        }

        public Size DefaultElementSize
        {
            get { return defaultElementSize; }
            // Keeps the layout's raster in step with this value. Zoom writes the field directly so
            // that it doesn't push the zoomed raster back.
            set
            {
                defaultElementSize = value;
                (layout as HorizontalRasterLayout).RasterSize = value;
            }
        }

        public void SetScreenAreaSize(Size screenAreaSize)
        {
            this.screenAreaSize = screenAreaSize;
            scrollArea.SetLocation(0,0);
            scrollArea.ScreenWidth = this.screenAreaSize.Width - 1;
            scrollArea.Resize(this.screenAreaSize.Width - 1, scrollArea.Height);
        }

        public void Realign(IDrawable element, int index)
        {
            layout.Realign(element, index);
        }

        public void Realign(IDrawable element)
        {
            layout.Realign(element);
        }

        public void MoveToFront(IDrawable element)
        {
            // Count + 1 puts the element above the others when they are already numbered 0..n-1.
            // The loop then renumbers everything densely. Example: Z values 0,1,2, moving the
            // first gives it 4, and the result is 1→0, 2→1, moved element→2.
            element.ZIndex = ElementCount + 1;
            int index = 0;
            // OrderBy sorts all keys before yielding the first element, so changing ZIndex inside
            // the loop does not disturb the order.
            foreach (var sortedElement in ElementsOrderedByZIndex)
            {
                sortedElement.ZIndex = index;
                index++;
            }
        }

        void layout_RequestRefresh(object sender, EventArgs e)
        {
            Refresh();
        }

        public Size Size
        {
            get { return layout.Size; }
        }

        public int ElementCount
        {
            get { return elements.Count; }
        }

        public int HorizontalScrollValue
        {
            get { return scrollArea.Value; }
            set { scrollArea.Value = value; }
        }

        public void Draw(Graphics g)
        {
            // Shifts drawing left by the scroll value so elements paint in canvas coordinates.
            // With scroll 400, an element at x 500 lands at screen x 100.
            g.TranslateTransform(-scrollArea.Value, 0);
            foreach (IDrawable element in ElementsOrderedByZIndex)
            {
                // Area is also in canvas coordinates, so the test matches the translated drawing.
                if (IsVisible(element, Area))
                {
                    element.Draw(g);
                }
            }
            // Undoes the shift, so the scroll area paints in fixed screen coordinates.
            g.TranslateTransform(scrollArea.Value, 0);
            scrollArea.Draw(g);
        }

        private bool IsVisible(IDrawable element, Rectangle clip)
        {
            return clip.IntersectsWith(element.Area);
        }

        private IEnumerable<IDrawable> ElementsOrderedByZIndex
        {
            get { return elements.OrderBy(e => e.ZIndex); }
        }

        public IDrawable GetElementAt(Point location)
        {
            // Expects canvas coordinates. When elements overlap, the one added last to the list
            // wins whatever its ZIndex. Returns null over empty space.
            return elements.Where(e => e.Area.Contains(location)).LastOrDefault();
        }

        public IDrawable GetElementAt(int index)
        {
            // The index is a slot in the layout order, not a position in the element list.
            return layout.GetElementAt(index);
        }

        public IEnumerable<IDrawable> Elements
        {
            get
            {
                return elements;
            }
        }

        public void RemoveDecorations<T>()
            where T : IDrawable
        {
            foreach (var element in elements)
            {
                element.RemoveDecorations<T>();
            }
        }

        public void RemoveDecorations<T>(object tag)
            where T : IDrawable
        {
            foreach (var element in elements)
            {
                element.RemoveDecorations<T>(tag);
            }
        }

        public void Add(IDrawable element)
        {
            // The element is added before ZIndex is set, so ElementCount already includes it and
            // it gets a Z above earlier additions.
            elements.Add(element);
            element.ZIndex = ElementCount;
            layout.AddNew(element);
            SetCanvasForCanvasAwareElement(element);
            AdjustScrollArea();
            OnSizeChanged();
            element.RequestRefresh += element_RequestRefresh;
        }

        /// <summary>
        /// Recurses into decorations so that nested canvas-aware decorations also receive this
        /// canvas.
        /// </summary>
        private void SetCanvasForCanvasAwareElement(IDrawable element)
        {
            if (element is ICanvasAware)
            {
                (element as ICanvasAware).Canvas = this;
            }
            foreach (var decoration in element.Decorations)
            {
                SetCanvasForCanvasAwareElement(decoration);
            }
        }

        void element_RequestRefresh(object sender, EventArgs e)
        {
            Refresh();
        }

        public void Remove(IDrawable element)
        {
            // Unsubscribes before disposing so a disposed element cannot trigger a refresh. The
            // element is disposed at the end, so callers must not reuse it.
            element.RequestRefresh -= element_RequestRefresh;
            selection.Remove(element);
            elements.Remove(element);
            layout.Remove(element);
            element.Dispose();
            AdjustScrollArea();
            OnSizeChanged();
        }

        private void AdjustScrollArea()
        {
            scrollArea.ElementCount = ElementCount;
            // Clamps a negative layout width to 0.
            scrollArea.CanvasWidth = Math.Max(Size.Width, 0);
        }

        public void Zoom(decimal factor)
        {
            foreach (IDrawable element in elements)
            {
                element.Zoom(factor);
            }
            layout.Zoom(factor);
            // Reads the zoomed raster back from the layout. It bypasses the property setter, which
            // would push the value into the layout again.
            defaultElementSize = ((HorizontalRasterLayout)layout).RasterSize;
            AdjustScrollArea();
            OnSizeChanged();
        }


        public void Dispose()
        {
            // Disposes every element still on the canvas. The list keeps its entries.
            foreach (IDrawable element in elements)
            {
                element.Dispose();
            }
        }

        public Point ApplyOffset(int x, int y)
        {
            return ApplyOffset(new Point(x, y));
        }

        public Point ApplyOffset(Point point)
        {
            // Only X shifts because scrolling is horizontal. With scroll 400, screen point (50,10)
            // becomes (450,10).
            return new Point(point.X + scrollArea.Value, point.Y);
        }

        public void MouseEnter()
        {
        }

        public void MouseDrag(MouseEventArgs mouseEventArgs)
        {
            // Skips the drag-start check that MouseMove does and goes straight to the current
            // mode.
            InternalMouseMove(mouseEventArgs);
        }

        public void MouseMove(MouseEventArgs mouseEventArgs)
        {
            Point point = ApplyOffset(mouseEventArgs.X, mouseEventArgs.Y);
            // Starts a drag only on a left-button move that is not already dragging and is over an
            // element.
            if (mouseEventArgs.Button == MouseButtons.Left
                && !(mouseMode is DragMode))
            {
                var element = GetElementAt(point);
                if (element != null)
                {
                    // Passes the raw screen location because StartDragMode adds the offset itself.
                    // Passing the converted point would offset it twice.
                    StartDragMode(element, mouseEventArgs.Location);
                    OnStartDrag(element);
                }
            }
            InternalMouseMove(mouseEventArgs);
        }

        private void InternalMouseMove(MouseEventArgs mouseEventArgs)
        {
            // The mode gets the canvas point, while the scroll area gets the untouched screen
            // event. The canvas refreshes on every move.
            Point point = ApplyOffset(mouseEventArgs.X, mouseEventArgs.Y);
            mouseMode.Move(point);
            scrollArea.MouseMove(mouseEventArgs);
            Refresh();
        }

        public IList<IDrawable> SelectedElements
        {
            get { return selection.SelectedElements; }
        }

        public int SelectedIndex
        {
            get { return layout.IndexOf(selection.MainSelectedElement); }
        }

        public void MouseDown(MouseEventArgs mouseEventArgs)
        {
            var element = GetElementAt(ApplyOffset(mouseEventArgs.X, mouseEventArgs.Y));
            if (mouseEventArgs.Button == MouseButtons.Left)
            {
                // ModifierKeys is compared exactly, so Ctrl+Shift matches neither branch and gives
                // a plain selection. The element may be null after a click on empty space.
                if (Control.ModifierKeys == Keys.Control)
                {
                    selection.ChangeSelectionAdditive(element);
                }
                else if (Control.ModifierKeys == Keys.Shift)
                {
                    selection.ChangeSelectionRange(element);
                }
                else
                {
                    selection.ChangeSelection(element);
                }
            }
            // The scroll area sees every button, but only the left button changes the selection.
            scrollArea.MouseDown(mouseEventArgs);
            Refresh();
        }

        public void MouseUp(MouseEventArgs mouseEventArgs)
        {
        }

        public int IndexOf(IDrawable drawable)
        {
            return layout.IndexOf(drawable);
        }

        public void Refresh()
        {
            OnRequestRefresh();
        }

        private void SetMouseMode(IMouseMode mode)
        {
            mouseMode.Dispose();
            mouseMode = mode;
        }

        public IList<T> GetAll<T>()
            where T : IDrawable
        {
            // Returns a new list, so later adds or removes do not change it.
            return elements.OfType<T>().ToList();
        }

        public Rectangle Area
        {
            // The visible window in canvas coordinates. With scroll 400 and an 800x600 screen area
            // it is (400,0,800,600).
            get { return new Rectangle(scrollArea.Value, 0, screenAreaSize.Width, screenAreaSize.Height); }
        }

        public bool IsVisible(IDrawable element)
        {
            return IsVisible(element, Area);
        }

        public void MouseLeave()
        {
            scrollArea.MouseLeave();
            OnRequestRefresh();
        }

        private void scrollArea_ValueChanged(object sender, ScrollAreaEventArgs e)
        {
            // Lets the current mode react to the scroll delta before listeners hear of the new
            // value.
            mouseMode.ScrollHorizontal(e.Delta);
            OnHorizontalScrollValueChanged();
        }

        public void CancelDrag()
        {
            // Does nothing unless a drag is in progress. Otherwise it cancels the drag and goes
            // back to MoveMode.
            if (mouseMode is DragMode)
            {
                ((DragMode)mouseMode).Cancel();
                SetMouseMode(new MoveMode(this));
                OnRequestRefresh();
            }
        }

        internal void KeyDown(Keys keys)
        {
            // Only Escape is handled, and it cancels a running drag.
            if (keys == Keys.Escape)
            {
                CancelDrag();
            }
        }



        protected void OnRequestRefresh()
        {
            if (RequestRefresh != null)
            {
                RequestRefresh(this, EventArgs.Empty);
            }
        }

        public event EventHandler RequestRefresh;

        protected void OnHorizontalScrollValueChanged()
        {
            if (HorizontalScrollValueChanged != null)
            {
                HorizontalScrollValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler HorizontalScrollValueChanged;

        protected void OnSizeChanged()
        {
            if (SizeChanged != null)
            {
                SizeChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler SizeChanged;

        protected void OnStartDrag(IDrawable element)
        {
            if (StartDrag != null)
            {
                StartDrag(element);
            }
        }

        public event Action<IDrawable> StartDrag;

        public void DropNew(IDrawable element, Point point)
        {
            // Differs from Drop only by passing ElementCount - 1 to the index lookup. With 5
            // elements, the lookup works with 4.
            Drop(element, point, ElementCount - 1);
        }

        public void Drop(IDrawable element, Point point)
        {
            Drop(element, point, ElementCount);
        }

        private void Drop(IDrawable element, Point point, int elementCount)
        {
            // A point over the scroll area picks a slot index from it. Anywhere else, the layout
            // decides where the element goes.
            if (scrollArea.HitTest(point))
            {
                Realign(element, scrollArea.GetElementIndex(point, elementCount));
            }
            else
            {
                Realign(element);
            }
            // Leaves drag mode after every drop, so the next left-button move can start a new
            // drag.
            if (mouseMode is DragMode)
            {
                SetMouseMode(new MoveMode(this));
            }
            Refresh();
        }

        public bool Contains(IDrawable element)
        {
            return elements.Contains(element);
        }

        public void StartDragMode(IDrawable element, Point mouseLocation)
        {
            // Expects a screen location and converts it to canvas coordinates for the drag mode.
            Point point = ApplyOffset(mouseLocation.X, mouseLocation.Y);
            SetMouseMode(new DragMode(this, point, element));
        }

        public bool IsInDragMode
        {
            get { return mouseMode is DragMode; }
        }
    }
}
