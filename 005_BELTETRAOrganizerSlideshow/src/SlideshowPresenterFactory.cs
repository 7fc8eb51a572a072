/*
 * Creates a new SlideShowPresenter on every call, each sharing the one image-load service factory
 * given to the constructor.
 */
namespace BELTETRA.Organizer.Slideshow
{
    public class SlideshowPresenterFactory : ISlideshowPresenterFactory
    {
        private IImageLoadServiceFactory imageLoadServiceFactory;

        public SlideshowPresenterFactory(IImageLoadServiceFactory imageLoadServiceFactory)
        {
            this.imageLoadServiceFactory = imageLoadServiceFactory;
        }

        public SlideShowPresenter Create()
        {
            return new SlideShowPresenter(imageLoadServiceFactory);
        }
    }
}
