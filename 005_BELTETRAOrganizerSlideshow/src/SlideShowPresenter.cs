/*
 * Runs a slideshow form. Start turns picture paths into deferred-load proxies that share one image
 * load service, then Goto shows a picture while keeping a small window of neighbours loaded. Every
 * navigation path (Next, Previous, the move-slide and goto-dialog requests) ends in Goto, which
 * range-checks the index, starts loading the following pictures, unloads loaded ones outside the
 * window and hands the image or its load error to the view. A single ZoomArea is shared across
 * pictures; it is reset for each new picture and changed by wheel, drag and pan requests before
 * being passed back to the view. Start must run before any navigation or Dispose, because the
 * proxy list is only created there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public interface ISlideshowPresenter
    {
        void Next();
        void Previous();
        void Goto(int index);
        void Unzoom();
        void ZoomToArea(Rectangle rectangle);
    }

    public class SlideShowPresenter : Presenter<SlideShowForm>, ISlideshowPresenter
    {
        /// <summary>
        /// Number of pictures after the current one that are loaded ahead and kept loaded.
        /// </summary>
        private int preLoadImages = 5;
        /// <summary>
        /// One proxy per path, in slideshow order; its zero-based indexes are the slide numbers
        /// Goto uses.
        /// </summary>
        private IList<DeferredLoadImageProxy> images;
        /// <summary>
        /// Zero-based index of the picture last accepted by Goto; only Goto changes it.
        /// </summary>
        private int currentImage;
        private IImageLoadService imageLoadService;
        private ZoomArea zoomArea;

        public SlideShowPresenter(IImageLoadServiceFactory imageLoadServiceFactory)
        {
            // One load service is shared by every proxy Start creates, and Dispose stops it.
            imageLoadService = imageLoadServiceFactory.Create();
            zoomArea = new ZoomArea();
        }

        public void Unzoom()
        {
            zoomArea.Unzoom();
            View.SetZoomArea(zoomArea);
        }

        public void ZoomToArea(Rectangle rectangle)
        {
        }

        void View_RequestMoveImage(int deltaX, int deltaY)
        {
            // Panning is ignored while the whole picture is shown.
            if (zoomArea.IsZoomed)
            {
                zoomArea.Translate(deltaX, deltaY, View.ClientSize);
                View.SetZoomArea(zoomArea);
            }
        }

        private void View_RequestUnzoom(object sender, EventArgs e)
        {
            Unzoom();
        }

        private void View_RequestZoomToArea(Point startDragLocation, System.Windows.Forms.MouseEventArgs e)
        {
            // The drag runs from startDragLocation to the release point, both in screen
            // coordinates. Nothing is zoomed before a picture has been shown.
            if (zoomArea.Area.IsEmpty)
                return;
            zoomArea.CalcArea(startDragLocation, View.ClientSize, View.CurrentImageSize, e.Location);
            View.SetZoomArea(zoomArea);
        }

        private void View_RequestZoomToPoint(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // One wheel notch usually gives 120; a negative delta zooms out and a positive one
            // zooms in, both by the magnitude.
            var delta = Math.Abs(e.Delta);
            if (e.Delta < 0)
            {
                zoomArea.ZoomOut(delta);
            }
            else
            {
                zoomArea.ZoomIn(e.Location, delta);
            }

            View.SetZoomArea(zoomArea);
        }

        public void Start(Slideshow slideshow, int gotoIndex)
        {
            this.Start(slideshow.Name, slideshow.Pictures.Select(p => p.Location).ToList(), gotoIndex);
        }

        public void Start(string title, IList<string> imagePaths, int gotoIndex)
        {
            View.Text = title;
            images = imagePaths
                .Select(i => new DeferredLoadImageProxy(new System.IO.FileInfo(i), imageLoadService))
                .ToList();

            // Goto runs before Show, so the form appears with its picture; an out-of-range
            // gotoIndex is ignored by Goto and the form shows with no picture.
            Goto(gotoIndex);
            View.Show();
        }

        public void Start(string title, IList<string> imagePaths)
        {
            Start(title, imagePaths, 0);
        }

        public void Next()
        {
            // Stops at the last picture; with an empty list the next index is rejected by Goto.
            if (currentImage == images.Count - 1)
            {
                return;
            }

            Goto(currentImage + 1);
        }

        public void Previous()
        {
            if (currentImage == 0)
            {
                return;
            }

            Goto(currentImage - 1);
        }

        public void Goto(int index)
        {
            // Indexes outside 0..Count-1 are ignored and the current picture stays.
            if (index < 0 || index > images.Count - 1)
            {
                return;
            }

            currentImage = index;
            // Order: start loading the following pictures, release loaded ones outside the kept
            // window, then show the current one.
            TriggerPreload();
            UnloadOutOfScopeImages();

            SetImageOrException(ImageProxyAt(index));
        }

        private DeferredLoadImageProxy ImageProxyAt(int index)
        {
            return images[index];
        }

        private void SetImageOrException(DeferredLoadImageProxy imageProxy)
        {
            // A failed load shows its message instead of an image, and the zoom state is left as
            // it was. Image loads a picture that was not preloaded, so it is read first.
            var image = imageProxy.Image;
            if (imageProxy.HasException)
            {
                View.ShowError(imageProxy.ExceptionMessage);
            }
            else
            {
                // Resets the shared zoom to the new picture's full size, so a zoom never carries
                // over between pictures.
                zoomArea.Initialize(image.Size);
                View.ShowImage(image, zoomArea);
            }
        }

        private void TriggerPreload()
        {
            var imagesToNext = images.Skip(currentImage + 1).Take(preLoadImages);
            foreach (var item in imagesToNext)
            {
                item.BeginLoad();
            }
        }

        private void UnloadOutOfScopeImages()
        {
            // The kept window runs from currentImage-1 to currentImage+preLoadImages: with 10
            // pictures and current 3, Take(2) unloads 0 and 1, Skip(9) unloads 9, and 2..8 stay.
            // At index 0, Take(-1) yields nothing.
            var before = images.Take(currentImage - 1);
            var after = images.Skip(1 + currentImage + preLoadImages);
            var unload = before
                .Union(after)
                .Where(i => i.IsReady);
            foreach (var item in unload)
            {
                item.Unload();
            }

            // Forces a full garbage collection after every accepted navigation.
            GC.Collect();
        }

        private void View_RequestGotoSlide(object sender, EventArgs e)
        {
            var gotoForm = new GotoForm();
            // The dialog works with 1-based numbers, so the current index is shifted up and the
            // answer shifted back; an out-of-range answer is ignored by Goto.
            gotoForm.Initialize(currentImage + 1, images.Count);
            if (System.Windows.Forms.DialogResult.OK == gotoForm.ShowDialog(View))
            {
                Goto(gotoForm.Goto - 1);
            }
            gotoForm.Dispose();
        }

        public override void Dispose()
        {
            // The service is stopped before the proxies that use it are disposed.
            imageLoadService.Stop();

            foreach (var item in images)
            {
                item.Dispose();
            }

            base.Dispose();
        }

        private void View_RequestMoveSlide(object sender, MoveSlideRequestEventArgs e)
        {
            switch (e.SlideType)
            {
                case MoveSlideType.First:
                    Goto(0);
                    break;

                case MoveSlideType.Last:
                    // On an empty list this asks for -1, which Goto ignores.
                    Goto(images.Count - 1);
                    break;

                case MoveSlideType.Next:
                    Next();
                    break;

                case MoveSlideType.Previous:
                    Previous();
                    break;

                default:
                    break;
            }
        }
    }
}
