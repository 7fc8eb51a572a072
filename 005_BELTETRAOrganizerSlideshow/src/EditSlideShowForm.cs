/*
 * A passive editing view for a Slideshow: it hosts a SlideShowControl and turns toolbar clicks,
 * context-menu items, double-click, the Delete key and drag-drop into events, leaving the actual
 * work to subscribers. Data flows back in through calls such as SetItem, Add, Remove and the
 * progress methods. Closing is cooperative: FormClosing raises RequestClose and then reads
 * CancelClose, so a subscriber decides whether the form stays open. The progress methods go
 * through InvokeIfRequired, because the comments below note calls arriving from a background
 * thread while pictures load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow
{
    public partial class EditSlideShowForm : Form, IItemView<Slideshow>
    {
        /// <summary>
        /// Set by SetItem; the form title is built from its Name.
        /// </summary>
        private Slideshow collection;

        public EditSlideShowForm()
        {
            InitializeComponent();
            
            // Hooked after InitializeComponent, so every close path (toolbar button, window
            // chrome, Close calls) passes through the handler below.
            this.FormClosing += EditSlideShowForm_FormClosing;
        }

        void EditSlideShowForm_FormClosing(object sender, FormClosingEventArgs e)
        {
          // If another handler already cancelled the close, RequestClose is not raised for a close
          // that will not happen.
          if (!e.Cancel)
          {
            // Order matters: subscribers must set CancelClose synchronously inside their
            // RequestClose handler, because it is read on the very next line. With no subscriber,
            // CancelClose keeps whatever value it last had, false by default, and the form closes.
            this.OnRequestClose();
            e.Cancel = CancelClose;
          }
        }

        public BELTETRA.Organizer.Slideshow.Drawing.Canvas Canvas
        {
            get { return slideShowControl.Canvas; }
        }

        #region IEditControlView Members

        public bool CloseButtonVisible
        {
            get { return toolStripClose.Visible; }
        }
        /// <summary>
        /// The separator is toggled together with the button, so hiding the button leaves no stray
        /// divider at the toolbar edge.
        /// </summary>
        public void SetCloseButtonVisibility(bool value)
        {
            this.toolStripClose.Visible = value;
            this.toolStripSeparatorClose.Visible = value;
        }

        public bool SaveButtonVisible
        {
            get { return toolStripSave.Visible; }
        }
        public void SetSaveButtonVisibility(bool value)
        {
            this.toolStripSave.Visible = value;
            this.toolStripSeparatorSave.Visible = value;
        }

        #endregion

        #region IAddPicturesView Members

        /// <summary>
        /// Call this before UpdateProgress: a ProgressBar throws if Value is set above Maximum.
        /// </summary>
        public void SetupProgressbar(int maximum)
        {
            this.InvokeIfRequired(() =>
            {
                toolStripProgressBar.Maximum = maximum;
            });
        }

        public void UpdateProgress(int value)
        {
            //sometimes: Cannot access a disposed object when the background thread continues to work, but the foreground control was already closed
            if (this.IsDisposed) return;
            
            // Each update re-shows the status bar, so the first progress call reveals it and only
            // HideLoadingStatus hides it again.
            this.InvokeIfRequired(() =>
            {
                ShowStatusBar();

                toolStripProgressBar.Value = value;
                //sometimes: cross thread operation invalid: control has been accessed from a thread other than the thread it was created on
                //maybe when this.IsDisposed
                //so add try catch as dirty hack...
                try
                {
                  // Example: with Maximum 40 and value 12 the label reads the LoadingPictures text
                  // followed by "... 12 / 40".
                  toolStripStatusLabel.Text = Resources.Texts.LoadingPictures + "... " + value + " / " + toolStripProgressBar.Maximum;
                }
                catch (NullReferenceException)
                {
                }
                
            });
            

        }

        /// <summary>
        /// Only reached from inside the marshalled UpdateProgress lambda, so it touches the
        /// controls without its own invoke.
        /// </summary>
        private void ShowStatusBar()
        {
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Visible = true;
        }

        public void HideLoadingStatus()
        {
            this.InvokeIfRequired(() =>
                                    {
                                        toolStripStatusLabel.Visible = false;
                                        toolStripProgressBar.Visible = false;
                                    });
        }

        #endregion

        #region IView Members

        public int SelectedIndex
        {
            get { return slideShowControl.SelectedIndex; }
        }

        public IDrawable SelectedPicture
        {
            // Returns the first element of the control's selection, or null when nothing is
            // selected.
            get { return this.SelectedPictures.FirstOrDefault(); }
        }

        public IList<IDrawable> SelectedPictures
        {
            get { return slideShowControl.SelectedElements; }
        }

        /// <summary>
        /// Explicit implementation that exposes Control.Disposing through IView without adding a
        /// public member.
        /// </summary>
        bool IView.Disposing
        {
            get { return this.Disposing; }
        }

        #endregion

        #region IItemView<Slideshow> Members

        public void SetMode(IViewMode mode)
        {
        }

        public void SetItem(Slideshow collection)
        {
            this.collection = collection;

            // Dereferences collection, so a null item throws here; the title is formatted from the
            // slideshow's Name.
            this.Text = string.Format(Resources.Texts.EditSlideshowX, collection.Name);
        }

        public void UpdateItem(Slideshow item)
        {}

        #endregion

        #region ISlideshowControlView Members

        public SlideShowControl SlideshowControl
        {
            get { return slideShowControl; }
        }

        public void Clear()
        {
        }

        public void Add(IDrawable element)
        {
            slideShowControl.Add(element);
        }

        public void Remove(IDrawable element)
        {
            slideShowControl.Remove(element);
        }

        #endregion



        /// <summary>
        /// Close runs FormClosing, so this button also raises RequestClose and respects
        /// CancelClose.
        /// </summary>
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void toolStripZoomIn_Click(object sender, EventArgs e)
        {
            this.OnRequestZoomIn();
        }
        private void toolStripZoomOut_Click(object sender, EventArgs e)
        {
            this.OnRequestZoomOut();
        }
        private void toolStripAddPicture_Click(object sender, EventArgs e)
        {
            this.OnRequestAdd();
        }
        private void toolStripPreview_Click(object sender, EventArgs e)
        {
            this.OnRequestStartShow();
        }
        private void toolStripProperties_Click(object sender, EventArgs e)
        {
            this.OnRequestShowProperties();
        }
        /// <summary>
        /// Raises RequestSave inline rather than through a protected On method; with no subscriber
        /// the click does nothing.
        /// </summary>
        private void toolStripSave_Click(object sender, EventArgs e)
        {
            if (RequestSave != null)
            {
                RequestSave(this, EventArgs.Empty);
            }
        }
        private void toolStripRemove_Click(object sender, EventArgs e)
        {
            this.OnRequestRemove();
        }





        public event EventHandler RequestSave;
        /// <summary>
        /// All On* methods below follow one pattern: check for subscribers, then raise with
        /// EventArgs.Empty. With no subscriber the request is silently dropped.
        /// </summary>
        protected void OnRequestShowProperties()
        {
            if (RequestShowProperties != null)
            {
                RequestShowProperties(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestShowProperties;
        protected void OnRequestShowPictureProperties()
        {
            if (this.RequestShowPictureProperties != null)
            {
                this.RequestShowPictureProperties(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestShowPictureProperties;
        protected void OnRequestAdd()
        {
            if (this.RequestAdd != null)
            {
                this.RequestAdd(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestAdd;
        protected void OnRequestRemove()
        {
            if (this.RequestRemove != null)
            {
                this.RequestRemove(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestRemove;
        protected void OnRequestExport()
        {
            if (this.RequestExport != null)
            {
                this.RequestExport(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestExport;
        protected void OnRequestStartShow()
        {
            if (this.RequestStart != null)
            {
                this.RequestStart(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestStart;
        protected void OnRequestZoomOut()
        {
            if (this.RequestZoomOut != null)
            {
                this.RequestZoomOut(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestZoomOut;
        protected void OnRequestZoomIn()
        {
            if (this.RequestZoomIn != null)
            {
                this.RequestZoomIn(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestZoomIn;
        protected void OnRequestLocatePicture()
        {
            if (this.RequestLocatePicture != null)
            {
                this.RequestLocatePicture(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestLocatePicture;

        /// <summary>
        /// Passes the original DragEventArgs on, so the subscriber can read the dropped data; the
        /// form itself does not inspect it.
        /// </summary>
        private void slideShowControl_DragDrop(object sender, DragEventArgs e)
        {
            if (RequestDrop != null)
            {
                RequestDrop(this, e);
            }
        }
        public event EventHandler<DragEventArgs> RequestDrop;



        protected void OnRequestClose()
        {
            if (this.RequestClose != null)
            {
                this.RequestClose(this, EventArgs.Empty);
            }
        }
        public event EventHandler RequestClose;



        /// <summary>
        /// The context-menu Delete, the toolbar Remove button and the Delete key all converge on
        /// the same RequestRemove event.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRequestRemove();
        }

        /// <summary>
        /// Raises RequestShowPictureProperties, which is distinct from the toolbar Properties
        /// button's RequestShowProperties.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRequestShowPictureProperties();
        }

        private void locateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRequestLocatePicture();
        }

        private void exportToFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnRequestExport();
        }

        /// <summary>
        /// Raised inline like Save; no protected On method exists for this event.
        /// </summary>
        private void notesReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.RequestPrintNotes != null)
            {
                this.RequestPrintNotes(this, EventArgs.Empty);
            }
        }

        public event EventHandler RequestPrintNotes;
        /// <summary>
        /// Double-click only signals RequestDefaultAction; what that action is remains up to the
        /// subscriber.
        /// </summary>
        private void slideShowControl_DoubleClick(object sender, EventArgs e)
        {
            if (this.RequestDefaultAction != null)
            {
                this.RequestDefaultAction(this, EventArgs.Empty);
            }
        }

        public event EventHandler RequestDefaultAction;

        

        /// <summary>
        /// Only Delete is handled; every other key is left untouched for the control.
        /// </summary>
        private void slideShowControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.OnRequestRemove();
            }
        }


        /// <summary>
        /// Read by FormClosing right after RequestClose is raised. The form never resets it, so a
        /// true value keeps blocking closes until a subscriber clears it.
        /// </summary>
        public bool CancelClose
        {
          get;
          set;
        }
    }
}
