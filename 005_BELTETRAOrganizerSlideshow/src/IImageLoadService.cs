using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BELTETRA.Organizer.Slideshow
{
    /// <summary>
    /// Loads images into memory and keeps a queue of pending loads, identified by Guid. The
    /// callback parameter of BeginLoadImages receives the results per image id.
    /// </summary>
    public interface IImageLoadService
    {
        /// <summary>
        /// Loads an image with synchroneus operation.
        /// </summary>
        /// <param name="file">The file to be loaded.</param>
        /// <returns>An image loaded from the file.</returns>
        Image LoadImage(FileInfo file);

        /// <summary>
        /// Loads all images of one directory with synchroneus operation.
        /// </summary>
        /// <remarks>
        /// This operation is blocking.
        /// </remarks>
        IList<Image> LoadImages(ImageLoadOptions options);

        /// <summary>
        /// Loads an image with an asynchroneus operation.
        /// </summary>
        /// <param name="options">The options to load the images with.</param>
        /// <param name="callback"></param>
        /// <remarks>
        /// This operation is non-blocking
        /// </remarks>
        void BeginLoadImages(ImageLoadOptions options, ILoadCallbackRouter callback);

        /// <summary>
        /// Gets a value indicating whether the service is currently running.
        /// </summary>
        /// <value><c>true</c> if if the service is currently running; otherwise, <c>false</c>.</value>
        bool IsRunning { get; }

        /// <summary>
        /// Returns a value indicating whether the image with the requested id is currently loading.
        /// </summary>
        /// <param name="imageId">The requested image id.</param>
        /// <returns><c>true</c> if the requested image is currently loading; otherwise <c>false</c>.</returns>
        bool IsLoading(Guid imageId);

        /// <summary>
        /// Cancels the loading of a specific image.
        /// </summary>
        /// <param name="imageId">The id of the image that should no longer be loaded.</param>
        void Cancel(Guid imageId);

        /// <summary>
        /// Sets the priority of a specific image to the first loading.
        /// </summary>
        /// <param name="imageId">The id of the image that should be loaded with high priority.</param>
        void Priorize(Guid imageId);

        /// <summary>
        /// Gets the amount of images currently in the load queue.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// SlideShowPresenter calls this when it is disposed, before disposing its image proxies.
        /// </summary>
        void Stop();

        /// <summary>
        /// Raised when Count changes.
        /// </summary>
        event EventHandler CountChanged;

        /// <summary>
        /// Raised when a queued image has finished loading.
        /// </summary>
        event EventHandler ImageLoaded;
    }
}
