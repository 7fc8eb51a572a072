/*
 * Handles pictures dragged from a slideshow editor onto a Canvas. PictureContainer pairs the
 * dragged picture with the presenter it came from, so a move can remove it from that presenter.
 * ImageDragAction maps the picture to its drawable through the target presenter and converts drag
 * locations with the injected pointFunc. It then drives the canvas: enter starts drag mode for an
 * image already on this canvas, over replays synthetic left-button drags, drop either repositions
 * an existing image or adds a copy, and leave cancels the drag. Holding Shift alone turns a copy
 * from elsewhere into a move.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELTETRA.Organizer.Core.DragDrop;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow.DragDrop
{
    public class PictureContainer
    {
        private IPicture picture;
        /// <summary>
        /// The presenter the picture came from; RemoveFromSourcePresenter removes the picture there
        /// when a drop is a move.
        /// </summary>
        private EditSlideShowPresenter sourcePresenter;

        public PictureContainer(EditSlideShowPresenter sourcePresenter, IPicture picture)
        {
            this.sourcePresenter = sourcePresenter;
            this.picture = picture;
        }

        public IPicture Picture
        {
            get
            {
                return picture;
            }
        }

        public void RemoveFromSourcePresenter()
        {
            sourcePresenter.RemovePicture(picture);
        }
    }

    public class ImageDragAction : DragActionBase<PictureContainer>
    {

        private Canvas canvas;
        private EditSlideShowPresenter presenter;
        /// <summary>
        /// Maps the point returned by e.GetLocation() into the coordinate space the canvas works
        /// in.
        /// </summary>
        private Func<Point, Point> pointFunc;

        public ImageDragAction(EditSlideShowPresenter presenter, Canvas canvas, Func<Point, Point> pointFunc)
        {
            this.presenter = presenter;
            this.canvas = canvas;
            this.pointFunc = pointFunc;
        }

        private Point ConvertLocation(DragEventArgs e)
        {
            return pointFunc(e.GetLocation());
        }

        protected override void InternalDragEnter(DragEventArgs e, PictureContainer container)
        {
            var image = presenter.Map(container.Picture);
            // Drag mode starts only when no drag is already running and the image is already on
            // this canvas; pictures from elsewhere are handled at drop time.
            if (!canvas.IsInDragMode)
                if (canvas.Contains(image))
                {
                    var currentMousePoint = ConvertLocation(e);
                    canvas.StartDragMode(image, currentMousePoint);
                    image.SetLocation(canvas.ApplyOffset(GetCentralPoint(currentMousePoint, image)));
                }
        }

        private Point GetCentralPoint(Point mouseLocation, IDrawable image)
        {
            // Top-left corner that puts the image's centre under the mouse: mouse (200,150) with a
            // 100x60 image gives (150,120); integer division drops the half pixel for odd sizes.
            return new Point(mouseLocation.X - image.Width / 2, mouseLocation.Y - image.Height / 2);
        }

        protected override void InternalDragOver(DragEventArgs e, PictureContainer container)
        {
            // The effect is recomputed on every DragOver, so pressing or releasing Shift mid-drag
            // switches between Copy and Move.
            e.Effect = GetEffect(presenter.Map(container.Picture));
            var point = ConvertLocation(e);
            // The drag is fed to the canvas as a left-button mouse drag at the converted point,
            // which lets the canvas move its dragged element.
            canvas.MouseDrag(new MouseEventArgs(MouseButtons.Left, 0, point.X, point.Y, 0));
        }



        private DragDropEffects GetEffect(IDrawable element)
        {
            // Shift must be the only modifier held; Shift together with Ctrl gives Copy.
            if (canvas.Contains(element) || Control.ModifierKeys == Keys.Shift)
            {
                return DragDropEffects.Move;
            }
            return DragDropEffects.Copy;
        }

        protected override void InternalDragDrop(DragEventArgs e, PictureContainer container)
        {
            var image = presenter.Map(container.Picture);
            var point = ConvertLocation(e);
            // An image already on this canvas is only repositioned; any other picture is added as
            // a new element.
            if (canvas.Contains(image))
            {
                canvas.Drop(image, point);
            }
            else
            {
                DropNewElement(container, point);
            }
        }

        private void DropNewElement(PictureContainer container, Point point)
        {
            // A new DiskPicture built from the source's file and notes gives this presenter its
            // own picture, which is then centred on the drop point.
            var image = presenter.AddPicture(new DiskPicture(container.Picture.FileInfo, container.Picture.Notes));
            image.SetLocation(canvas.ApplyOffset(GetCentralPoint(point, image)));
            if (IsMoveMode())
            {
                // With Shift held, the original is removed from the source presenter after the
                // copy has been added here.
                container.RemoveFromSourcePresenter();
            }
            canvas.DropNew(image, point);
        }

        private bool IsMoveMode()
        {
            return Control.ModifierKeys == Keys.Shift;
        }

        protected override void InternalDragLeave()
        {
            // Leaving the control undoes any drag mode started on enter.
            canvas.CancelDrag();
        }
    }
}
