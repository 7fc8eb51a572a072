/*
 * Drives a slideshow editing form: it edits a clone of the given slideshow, shows each picture as
 * an image on a canvas, and loads bitmaps in the background through an image load service. Each
 * picture gets an image that is registered in the image container, the picture map and the
 * callback router under the container's id, so a loaded bitmap reaches its image and progress can
 * be counted. The copy's picture order is rebuilt from the images' indices by ReorderCollection
 * before printing, starting, exporting, saving and change checks. Saving pushes the copy back into
 * the original slideshow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Core.DragDrop;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.DragDrop;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Export;
using BELTETRA.Organizer.Slideshow.Model;
using BELTETRA.Organizer.Slideshow.Reports;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow
{
    public class EditSlideShowPresenter : ItemPresenter<EditSlideShowForm, Slideshow>
    {
        private IMessageService messageService;

        private IPictureSelectionService pictureSelectionService;

        private ISlideshowExportFactory slideshowExportFactory;

        private ISlideshowPresenterFactory slideshowPresenterFactory;

        /// <summary>
        /// Holds every image shown on the canvas; its ids key the load requests, and its index
        /// order becomes the slideshow order in ReorderCollection.
        /// </summary>
        private ImageContainer images = new ImageContainer();

        private IImageLoadService imageLoadService;

        private ImageCallbackRouter imageLoadCallbackRouter;

        /// <summary>
        /// Links each canvas image back to its model picture; entries are added in AddPictures,
        /// replaced on relocation and removed in Remove.
        /// </summary>
        private IDictionary<IndexAwareImage, IPicture> pictureMap = new Dictionary<IndexAwareImage, IPicture>();

        /// <summary>
        /// The slideshow passed to CurrentItem; edits go to a clone and reach this object only
        /// through AdaptOriginal.
        /// </summary>
        private Slideshow originalSlideshow;

        private ImageFactory imageFactory;

        private Canvas canvas;

        private DragActionController dragActionController;

        public EditSlideShowPresenter(ISlideshowPresenterFactory slideshowPresenterFactory,
            IPictureSelectionService pictureSelectionService, IImageLoadServiceFactory imageLoadServiceFactory, IMessageService messageService, ISlideshowExportFactory exportFactory)
        {
            this.slideshowPresenterFactory = slideshowPresenterFactory;
            this.messageService = messageService;
            this.pictureSelectionService = pictureSelectionService;
            imageLoadService = imageLoadServiceFactory.Create();
            slideshowExportFactory = exportFactory;

            imageLoadCallbackRouter = new ImageCallbackRouter();

            imageLoadService.ImageLoaded += imageLoadService_ImageLoaded;
            imageFactory = new ImageFactory();
            canvas = View.Canvas;
            // Starting with an empty slideshow gives originalSlideshow a value, so
            // HasUnsavedChanges has something to compare against before a real slideshow is set.
            CurrentItem = new Slideshow();

            dragActionController = new DragActionController(View.SlideshowControl);
            // Drag points arrive in screen coordinates and are converted to the slideshow
            // control's client coordinates.
            dragActionController.Add(new ImageDragAction(this, canvas, p => View.SlideshowControl.PointToClient(p)));
            dragActionController.Add(new PictureContainerDragAction(this));

            CloseQuestionEnabled = true;
        }

        public bool CloseQuestionEnabled { get; set; }

        void View_RequestClose(object sender, EventArgs e)
        {
            // Closing is cancelled only when the question is enabled, there are unsaved changes
            // and the user answers no; reading HasUnsavedChanges also reorders the edited picture
            // list.
            View.CancelClose = CloseQuestionEnabled && HasUnsavedChanges
                && !messageService.AskQuestion(Texts.AreYouSure, string.Format(Texts.UnsavedChanges, CurrentItem.Name), MessageBoxIcon.Exclamation);
        }

        public void SetDefaultSize(Size size)
        {
            canvas.DefaultElementSize = size;
            // The form grows to leave 225 pixels beyond the element height and never shrinks: with
            // an element height of 150 and a form 300 tall, the height becomes Max(300, 375) =
            // 375.
            View.Size = new Size(View.Width, Math.Max(View.Height, size.Height + 225));
        }

        void View_RequestPrintNotes(object sender, EventArgs e)
        {
                using (var reportView = new ReportView())
                {
                    // Reordering first makes the report follow the canvas order; positions are
                    // 1-based, so the third picture is printed as 3.
                    ReorderCollection();
                    IList<INotesData> notesData = new List<INotesData>();
                    for (int index = 0; index < CurrentItem.Pictures.Count; ++index)
                        notesData.Add(new NotesData(index + 1, CurrentItem.Pictures[index].Notes));

                    reportView.SetReportData(@"BELTETRA.Organizer.Slideshow.Reports.NotesReport.rdlc", @"NotesDataSource", notesData, new Tuple<string, string>("Title", CurrentItem.Name));
                    reportView.ShowDialog();
                }
        }

        public bool AllowFileDrop { get; set; }

        public bool ShowCloseButton
        {
            get { return View.CloseButtonVisible; }
            set { View.SetCloseButtonVisibility(value); }
        }
        public bool ShowSaveButton
        {
            get { return View.SaveButtonVisible; }
            set { View.SetSaveButtonVisibility(value); }
        }
        public override Slideshow CurrentItem
        {
            get { return base.CurrentItem; }
            set
            {
                // The caller's slideshow is kept as the reference for change checks and
                // AdaptOriginal, while its clone becomes the edited item and gets an image for
                // each of its pictures.
                originalSlideshow = value;
                var slideshowCopy = value.Clone();
                base.CurrentItem = slideshowCopy;
                AddPictures(slideshowCopy.Pictures);
            }
        }

        public void AdaptOriginal()
        {
            ReorderCollection();
            originalSlideshow.Adapt(CurrentItem);
        }

        public IndexAwareImage AddPicture(IPicture picture)
        {
            // Wraps the single picture in a list and returns the one image created for it.
            return AddPictures(new List<IPicture> { picture }).First();
        }

        public IList<IndexAwareImage> AddPictures(IList<IPicture> pictures)
        {
            ImageLoadOptions loadOptions = new ImageLoadOptions();
            // Every new image is requested at the canvas default element size.
            loadOptions.TargetSize = canvas.DefaultElementSize;

            IList<IndexAwareImage> newImages = new List<IndexAwareImage>();
            foreach (var picture in pictures)
            {
                var image = CreateImage(picture);
                pictureMap.Add(image, picture);
                newImages.Add(image);

                // The container's id for the image keys both the load request and the callback
                // routing, so a finished load is delivered to this image.
                var guid = images.IdOf(image);
                loadOptions.Add(guid, picture.FileInfo);

                imageLoadCallbackRouter.Add(guid, image);
            }

            // Images are added to the view before their bitmaps are requested.
            AddPicturesToView(newImages);
            imageLoadService.BeginLoadImages(loadOptions, imageLoadCallbackRouter);
            return newImages;
        }

        private void AddPicturesToView(IList<IndexAwareImage> images)
        {
            foreach (var image in images)
            {
                View.Add(image);
            }
        }

        void imageLoadService_ImageLoaded(object sender, EventArgs e)
        {
            // Each loaded bitmap advances the progress bar; the loading status is hidden once the
            // container reports all images ready.
            UpdateProgressCount();
            if (images.AllReady)
            {
                View.HideLoadingStatus();
            }
        }

        private void UpdateProgressCount()
        {
            View.UpdateProgress(images.ReadyCount);
        }

        private IndexAwareImage CreateImage(IPicture picture)
        {
            // Besides creating the image, the picture is appended to the edited slideshow, and the
            // progress bar maximum grows with the image count.
            CurrentItem.Add(picture);
            IndexAwareImage image = imageFactory.CreateImage(picture);
            images.Add(image);
            SetProgressMaximum();
            UpdateProgressCount();
            return image;
        }

        private void SetProgressMaximum()
        {
            View.SetupProgressbar(images.Count);
        }

        private void ReorderCollection()
        {
            // Rebuilds the edited slideshow's picture list from the images sorted by index, so the
            // model order matches the canvas; only images still in the container are included.
            CurrentItem.Clear();
            foreach (var image in images.OrderedByIndex())
            {
                CurrentItem.Add(pictureMap[image]);
            }
        }

        void View_RequestLocatePicture(object sender, EventArgs e)
        {
            using(var locatePicturesPresenter = new LocatePicturesPresenter())
            {
                // The locator gets the images in slideshow order; on OK the found ones are
                // reloaded from their new paths and the model order is refreshed.
                locatePicturesPresenter.SetImages(images.OrderedByIndex().ToList());
                if (ShowSubDialog(locatePicturesPresenter))
                {
                    ReloadRelocatedImages(locatePicturesPresenter.Locations);
                    ReorderCollection();
                }
            }
        }

        private void ReloadRelocatedImages(IList<FileLocation> locations)
        {
            IList<IndexAwareImage> imagesToReload = new List<IndexAwareImage>();
            // Only found locations are applied, and each location's Index selects the image by its
            // index, not by its position in the list.
            foreach (var location in locations.Where(l => l.IsFound))
            {
                var image = images.GetByIndex(location.Index);
                image.SetPath(location.NewPath);
                // The model picture and its caption follow the new path, keeping the notes.
                pictureMap[image] = new DiskPicture(location.NewPath, pictureMap[image].Notes);
                // The old annotation refers to the replaced picture, so it is swapped for one
                // built from the new picture.
                image.RemoveDecorations<Picture.PictureAnnotation>();
                image.AddDecoration(new Picture.PictureAnnotation(pictureMap[image]));
                imagesToReload.Add(image);
            }
            ReloadImages(imagesToReload);
        }

        void View_RequestShowPictureProperties(object sender, EventArgs e)
        {
            ShowPictureProperties();
        }

        void View_RequestDefaultAction(object sender, EventArgs e)
        {
            ShowPictureProperties();
        }

        private void ShowPictureProperties()
        {
            if (View.SelectedPictures.Count > 0)
            {
                // When several pictures are selected, only View.SelectedPicture is opened, and
                // nothing happens if its file no longer exists at the picture's location.
                IPicture picture = pictureMap[View.SelectedPicture as IndexAwareImage];
                if (File.Exists(picture.Location))
                {
                    var picturePropertiesPresenter = new PicturePropertiesPresenter(picture);
                    ShowSubDialog(picturePropertiesPresenter);

                    // The canvas is refreshed after the dialog so edited picture data is redrawn.
                    canvas.Refresh();
                }
            }
        }

        void Canvas_HorizontalScrollValueChanged(object sender, EventArgs e)
        {
            // Walks every image from last to first and asks the load service to prioritize each
            // one that is visible but not yet loaded.
            for (int idx = images.Count - 1; idx >= 0; idx--)
            {
                IndexAwareImage image = images.GetAt(idx);
                if (IsImageVisibleAndNotReady(image))
                {
                    PriorizeLoadingOf(image);
                }
            }
        }

        private bool IsImageVisibleAndNotReady(IndexAwareImage image)
        {
            return canvas.IsVisible(image) && !image.IsReady();
        }

        private void PriorizeLoadingOf(IndexAwareImage image)
        {
            imageLoadService.Priorize(images.IdOf(image));
        }

        void View_RequestZoomOut(object sender, EventArgs e)
        {
            // Zoom factors are 0.8 and 1.2, so zooming out then in leaves 0.8 × 1.2 = 0.96 of the
            // starting scale rather than restoring it exactly.
            canvas.Zoom(0.8m);
            ReloadImages();
        }

        void View_RequestZoomIn(object sender, EventArgs e)
        {
            canvas.Zoom(1.2m);
            ReloadImages();
        }

        private void ReloadImages()
        {
            // Pending loads are stopped before every image is reloaded in slideshow order at its
            // new size.
            imageLoadService.Stop();

            ReloadImages(images.OrderedByIndex().ToList());
        }

        private void ReloadImages(IList<IndexAwareImage> images)
        {
            ImageLoadOptions options = new ImageLoadOptions();

            // Registration of the reload requests runs under a lock on the presenter instance.
            lock (this)
            {
                foreach (var image in images)
                {
                    // The target size is taken from each image's current size, and its bitmap is
                    // cleared before the new load is requested.
                    options.TargetSize = image.Size;
                    image.SetImage(null);
                    // The parameter hides the field, so ids come from this.images; each id is
                    // registered with the router again so the new result reaches the image.
                    var spec = options.Add(this.images.IdOf(image), new FileInfo(image.Path));

                    imageLoadCallbackRouter.Add(spec.Id, image);
                }
            }

            imageLoadService.BeginLoadImages(options, imageLoadCallbackRouter);
            View.Canvas.Refresh();
        }

        void View_RequestDrop(object sender, DragEventArgs e)
        {
            // Drops are accepted only when AllowFileDrop is set and the data carries a file list.
            if (AllowFileDrop && e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Dropped files are added in order of file name, each with empty notes; dropping
                // b.jpg and a.jpg adds a.jpg first.
                var orderedFiles = fileList.Select(f => new FileInfo(f)).OrderBy(info => info.Name);

                AddPictures(orderedFiles.Select(f => new DiskPicture(f, "")).OfType<IPicture>().ToList());                
            }
        }

        void View_RequestStart(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ReorderCollection();

            int selectedIndex = View.SelectedIndex;
            SlideShowPresenter presenter = slideshowPresenterFactory.Create();
            // A negative selected index is raised to 0, so the show then starts at the first
            // picture; it runs on the freshly reordered edited slideshow.
            presenter.Start(CurrentItem, Math.Max(0, selectedIndex));

            Cursor.Current = Cursors.Default;
        }

        void View_RequestExport(object sender, EventArgs e)
        {
            ExportSlideshowPresenter presenter = new ExportSlideshowPresenter();
            presenter.SetPrefix(CurrentItem.Name);

            if (ShowSubDialog(presenter))
            {
                View.Cursor = Cursors.WaitCursor;
                Export(presenter.ExportOptions);
                View.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns false without exporting when target files exist and the user declines
        /// overwriting, and true after exporting.
        /// </summary>
        protected virtual bool Export(ExportOptions options)
        {
            ReorderCollection();
            ISlideshowExport export = slideshowExportFactory.Create(CurrentItem);

            if (export.ExistsAnyTargetFile(options) && !messageService.AskQuestion(Texts.AreYouSure, Texts.OverwriteFiles, MessageBoxIcon.Exclamation))
                return false;

            export.ExportCollectionToFolder(options);
            return true;
        }

        void View_RequestRemove(object sender, EventArgs e)
        {
            if (View.SelectedPictures.Count == 0)
                return;
            
            if (!messageService.AskQuestion(View, Texts.AreYouSure, string.Format(Texts.DoYouWantToRemoveXPictures,
                View.SelectedPictures.Count), MessageBoxIcon.Exclamation))
                return;

            // The selection is copied into a new list before removal, and drawables that are not
            // images are filtered out.
            Remove(new List<IDrawable>(View.SelectedPictures).OfType<IndexAwareImage>().ToList());

        }

        private void Remove(IList<IndexAwareImage> images)
        {
            foreach (var image in images)
            {
                View.Remove(image);
                this.images.Remove(image);
                pictureMap.Remove(image);
            }

            // After each image leaves the view, the container and the map, the model list is
            // rebuilt and the progress maximum is set to the remaining count.
            ReorderCollection();

            SetProgressMaximum();
        }

        void View_RequestAdd(object sender, EventArgs e)
        {
            View.Cursor = Cursors.WaitCursor;
            AddPictures(pictureSelectionService.Select());
            View.Cursor = Cursors.Default;
        }

        protected override void OnClosed()
        {
            // Background loading is stopped when the form closes.
            imageLoadService.Stop();
            base.OnClosed();
        }

        void View_RequestSave(object sender, EventArgs e)
        {
            // The edits are copied into the original slideshow before the form closes with OK.
            AdaptOriginal();
            View.DialogResult = DialogResult.OK;
            View.Close();
        }

        void View_RequestShowProperties(object sender, EventArgs e)
        {
            SlideshowPropertiesPresenter presenter = new SlideshowPropertiesPresenter();
            presenter.CurrentItem = CurrentItem;

            // The properties dialog edits the working copy directly; the view is updated only when
            // the dialog is confirmed.
            if (ShowSubDialog(presenter))
                UpdateView();
        }

        protected override void RegisterViewEvents()
        {
            base.RegisterViewEvents();
            View.Canvas.HorizontalScrollValueChanged += Canvas_HorizontalScrollValueChanged;
            View.Canvas.StartDrag += Canvas_StartDrag;
            View.SlideshowControl.DragEnter += View_DragEnter;
        }

        void View_DragEnter(object sender, DragEventArgs e)
        {
            if (AllowFileDrop && (e.Data.GetDataPresent(DataFormats.FileDrop, false)))
            {
                // Accepting the drag as a copy, only for file lists and only when file drops are
                // allowed, is what lets View_RequestDrop receive them.
                e.Effect = DragDropEffects.Copy;
            }
        }

        void Canvas_StartDrag(IDrawable element)
        {
            // A dragged image is carried as its model picture, wrapped together with this
            // presenter.
            DragDropContainer container = new DragDropContainer(new DragDrop.PictureContainer(this, pictureMap[element as IndexAwareImage]));
            View.DoDragDrop(container, DragDropEffects.All);
        }

        public override void Dispose()
        {
            // Undoes the subscriptions made in the constructor and RegisterViewEvents before base
            // disposal.
            imageLoadService.ImageLoaded -= imageLoadService_ImageLoaded;
            View.Canvas.HorizontalScrollValueChanged -= Canvas_HorizontalScrollValueChanged;
            View.Canvas.StartDrag -= Canvas_StartDrag;
            View.SlideshowControl.DragEnter -= View_DragEnter;

            dragActionController.Dispose();

            base.Dispose();
        }

        internal void RemovePicture(IPicture picture)
        {
            Remove(new List<IndexAwareImage> { Map(picture) });
        }

        /// <summary>
        /// Finds the image for a picture by a linear scan of the map with reference comparison;
        /// returns null when the picture has no image.
        /// </summary>
        internal IndexAwareImage Map(IPicture picture)
        {
            foreach (var image in pictureMap.Keys)
            {
                if (pictureMap[image] == picture)
                    return image;
            }
            return null;
        }

        public bool HasUnsavedChanges
        {
            get
            {
                return !AreEqual(originalSlideshow, CurrentItem);
            }
        }

        private bool AreEqual(Slideshow slideshow1, Slideshow slideshow2)
        {
            // The edited list is rebuilt first, so a changed order counts as a difference.
            ReorderCollection();
            if (slideshow1.Count != slideshow2.Count || slideshow1.Name != slideshow2.Name
                || slideshow1.Description != slideshow2.Description)
                return false;

            // Pictures are compared pairwise by position, on Location and Notes only.
            for (int i = 0; i < slideshow1.Count; ++i)
            {
                if (slideshow1.Pictures[i].Location != slideshow2.Pictures[i].Location
                    || slideshow1.Pictures[i].Notes != slideshow2.Pictures[i].Notes)
                    return false;
            }
            return true;
        }
    }
}
