/*
 * Presents the properties dialog for a slideshow.
 */
using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow
{
    public class SlideshowPropertiesPresenter : BELTETRA.Organizer.Presentation.ItemPresenter<SlideshowPropertiesForm, Slideshow>
    {
        /// <summary>
        /// Copies the dialog's edits into the current slideshow, then closes the dialog with OK.
        /// </summary>
        private void View_RequestSave(object sender, EventArgs e)
        {
            View.UpdateItem(CurrentItem);
            View.DialogResult = DialogResult.OK;
            View.Close();
        }
    }
}
