/*
 * Receives a loaded image or an error text; the router receives either result keyed by image id.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow
{
    public interface IImageLoadCallback
    {
        void SetImage(Image image);

        void SetException(string exceptionText);
    }

    public interface ILoadCallbackRouter
    {
        void OnImageReady(System.Guid id, Image image);

        void OnLoadError(System.Guid id, System.Exception exception);
    }
}
