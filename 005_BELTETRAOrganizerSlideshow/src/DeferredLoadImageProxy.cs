/*
 * Wraps one image file so that it is read only when needed. It loads synchronously through Load or
 * the Image getter, or asynchronously through BeginLoad, where the load service later calls back
 * OnImageReady or OnLoadError. IsReady, meaning a non-null image, gates both load paths, so no
 * load is started while an image is held. Unload releases the image so that a later access loads
 * it again.
 */
using System;
using System.Drawing;
using System.IO;

namespace BELTETRA.Organizer.Slideshow
{
    public class DeferredLoadImageProxy : IDisposable, ILoadCallbackRouter
    {
        private FileInfo file;
        private Image image;
        private Exception exception;
        private IImageLoadService imageLoadService;
        private Guid id = Guid.NewGuid();

        public DeferredLoadImageProxy(FileInfo file, IImageLoadService imageLoadService)
        {
            this.file = file;
            this.imageLoadService = imageLoadService;
        }

        public bool HasException
        {
            get
            {
                // This only reports whether an error has been recorded; nothing here clears it
                // after a later successful load.
                return (exception != null);    
            }
        }

        public string ExceptionMessage
        {
            get
            {
                if(HasException)
                {
                    // The file's full path is appended in parentheses so the message identifies
                    // which file failed.
                    return exception.Message + " (" + file.FullName + ")";
                }
                return string.Empty;
            }
        }

        public Image Image
        {
            get
            {
                if(!IsReady)
                {
                    // The first access loads synchronously; if loading fails, image stays null and
                    // null is returned, and each later access tries again.
                    Load();
                }

                return image;
            }
        }

        public void OnImageReady(Guid id, Image image)
        {
            lock (this)
            {
                // An image already held, such as one loaded while this request was pending, stays;
                // the second one is released.
                if (this.image != null && this.image != image)
                    image.Dispose();
                else
                    this.image = image;
            }
        }

        public void OnLoadError(Guid id, Exception exception)
        {
            lock (this)
            {
                this.exception = exception;
            }
        }

        public void Load()
        {
            if(IsReady)
            {
                return;
            }
            
            try
            {
                // The result goes through OnImageReady so a synchronous load gets the same
                // duplicate handling as an asynchronous callback.
                OnImageReady(id, imageLoadService.LoadImage(file));
            }
            catch(Exception exception)
            {
                this.exception = exception;    
            }
        }

        public void BeginLoad()
        {
            if(IsReady)
            {
                return;
            }

            // Builds a one-entry request keyed by a fresh Guid and registers this proxy as the
            // callback target; the call returns without waiting.
            ImageLoadOptions options = new ImageLoadOptions();
            options.Add(Guid.NewGuid(), file);
            imageLoadService.BeginLoadImages(options, this);
        }

        public bool IsReady
        {
            get
            {
                // This reads under the same lock the callbacks use to store the image.
                lock (this)
                {
                    return (image != null);
                }
            }
        }

        public void Unload()
        {
            lock (this)
            {
                if(image != null)
                {
                    image.Dispose();
                }

                // Clearing the field makes IsReady false, so the next Image access or BeginLoad
                // loads again.
                image = null;
            }
        }

        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
            }
        }
    }
}
