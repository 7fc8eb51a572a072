/*
 * Tracks open slideshow edit presenters and the editor paired with each, so that a window can be
 * mapped back to its presenter and the presenter to its editor. Presenters enter the list through
 * AddPresenter, and Set pairs them with an editor. Only presenters with an editor take part in the
 * unsaved-changes check and in DisableCloseQuestion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow.Editor
{
    public class EditPresenterManager
    {
        private IList<EditSlideShowPresenter> slideshowPresenters;
        private IDictionary<EditSlideShowPresenter, SlideshowEditor> editors;

        public EditPresenterManager()
        {
            this.slideshowPresenters = new List<EditSlideShowPresenter>();
            this.editors = new Dictionary<EditSlideShowPresenter, SlideshowEditor>();
        }

        /// <summary>
        /// Linear search by reference equality on the view; returns null when no registered
        /// presenter owns the form.
        /// </summary>
        public EditSlideShowPresenter GetPresenterForView(Form view)
        {
            return this.slideshowPresenters.Where(p => p.View == view).FirstOrDefault();
        }

        public SlideshowEditor GetEditorForPresenter(EditSlideShowPresenter presenter)
        {
            // The indexer throws KeyNotFoundException for a presenter that was never passed to Set
            // or was already removed.
            return this.editors[presenter];
        }

        public void Set(EditSlideShowPresenter presenter, SlideshowEditor editor)
        {
            // Overwrites any editor already paired with this presenter, so calling it twice keeps
            // only the last editor.
            this.editors[presenter] = editor;
        }

        public void AddPresenter(EditSlideShowPresenter presenter)
        {
            this.slideshowPresenters.Add(presenter);
        }

        public void RemovePresenter(EditSlideShowPresenter presenter)
        {
            // Removing from both collections keeps them in step; removing an absent presenter is a
            // no-op in each.
            this.editors.Remove(presenter);
            this.slideshowPresenters.Remove(presenter);
        }

        public bool HasUnsavedChanges
        {
            // Only presenters that have an editor are consulted; a presenter only added through
            // AddPresenter is ignored here.
            get { return editors.Keys.Any(p=>p.HasUnsavedChanges); }
        }

        internal void DisableCloseQuestion()
        {
            foreach (var presenter in this.editors.Keys) {
                presenter.CloseQuestionEnabled = false;
            }
        }
    }
}
