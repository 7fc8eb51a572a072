/*
 * Maps image ids to load callbacks so results that arrive by id reach the callback registered for
 * that image; a lock on the router guards the map because loader threads call it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow
{
    public class ImageCallbackRouter : ILoadCallbackRouter
    {
        private IDictionary<Guid, IImageLoadCallback> callbacks;

        public ImageCallbackRouter()
        {
            this.callbacks = new Dictionary<Guid, IImageLoadCallback>();
        }

        private IImageLoadCallback GetCallback(Guid id)
        {
            lock (this)
            {
                // An id that was never added throws KeyNotFoundException.
                return this.callbacks[id];
            }
        }

        public void Add(Guid id, IImageLoadCallback callback)
        {
            lock (this)
            {
                // A second registration for an id is ignored, so the first callback stays.
                if (!callbacks.ContainsKey(id))
                    this.callbacks.Add(id, callback);
            }
        }

        #region ILoadCallbackRouter Members

        public void OnImageReady(Guid id, Image image)
        {
            GetCallback(id).SetImage(image);
        }

        public void OnLoadError(Guid id, Exception exception)
        {
            // Only the exception's message reaches the callback.
            GetCallback(id).SetException(exception.Message);
        }

        #endregion
    }
}
