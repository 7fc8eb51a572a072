/*
 * Creates a new ImageLoadService on each Create call, all sharing the orientation detector passed
 * to the factory's constructor.
 */
namespace BELTETRA.Organizer.Slideshow
{
    public class ImageLoadServiceFactory : IImageLoadServiceFactory
    {
        private IOrientationDetector orientationDetector;

        public ImageLoadServiceFactory(IOrientationDetector orientationDetector)
        {
            this.orientationDetector = orientationDetector;
        }

        public IImageLoadService Create()
        {
            return new ImageLoadService(orientationDetector);
        }
    }
}
