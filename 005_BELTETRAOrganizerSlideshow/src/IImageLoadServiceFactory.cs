/*
 * Creates an image load service; each slideshow presenter requests one.
 */
namespace BELTETRA.Organizer.Slideshow
{
    public interface IImageLoadServiceFactory
    {
        IImageLoadService Create();
    }
}
