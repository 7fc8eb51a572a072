/*
 * Produces a SlideShowPresenter, the concrete class rather than its interface.
 */
namespace BELTETRA.Organizer.Slideshow
{
    public interface ISlideshowPresenterFactory
    {
        SlideShowPresenter Create();
    }
}
