/*
 * Thin presenter over the export form: it passes a prefix to the view and reads ExportOptions back
 * from the view on each access.
 */
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Export;

namespace BELTETRA.Organizer.Slideshow
{
    public class ExportSlideshowPresenter : Presenter<ExportSlideshowForm>
    {
        public void SetPrefix(string prefix)
        {
            View.SetPrefix(prefix);
        }

        public ExportOptions ExportOptions
        {
            get
            {
                return View.ExportOptions;
            }
        }

    }
}
