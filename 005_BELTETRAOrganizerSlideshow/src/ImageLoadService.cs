/*
 * Loads image files either on the calling thread or through a priority queue drained by a small
 * pool of worker threads. Each load checks that the file exists, decodes it, asks the orientation
 * detector for its orientation, and rotates and scales the image to the options' target size.
 * Queued requests are keyed by image id; while an action waits in the queue it can be found,
 * cancelled or moved forward, and its result goes out through the action's callback router.
 * CountChanged and ImageLoaded are raised on whichever thread changes the queue, worker threads
 * included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;
using System.IO;
using BELTETRA.Organizer.Slideshow.Resources;
using BELTETRA.Organizer.Core.Threading;

namespace BELTETRA.Organizer.Slideshow
{
    public class ImageLoadService : IImageLoadService
    {
        private IList<Thread> threads;
        private int maxThreads;
        private ConcurrentPriorityQueue<ImageLoadAction> actions;

        /// <summary>
        /// Service that loads images asynchronously.
        /// </summary>
        public ImageLoadService(IOrientationDetector orientationDetector)
        {
            this.orientationDetector = orientationDetector;
            actions = new ConcurrentPriorityQueue<ImageLoadAction>();
            threads = new List<Thread>();
            // Half the processor count, never below one: 8 cores give 4 workers, 1 core gives 1.
            maxThreads = Math.Max(1, Environment.ProcessorCount / 2);
        }

        private IOrientationDetector orientationDetector;

        #region IImageLoadService Members

        /// <summary>
        /// Loads in order on the calling thread; the first failure throws and the images already
        /// loaded are not returned.
        /// </summary>
        public IList<Image> LoadImages(ImageLoadOptions options)
        {
            List<Image> results = new List<Image>();
            foreach (ImageSpec spec in options.Images)
            {
                results.Add(LoadImage(spec, options));
            }
            return results;
        }

        public Image LoadImage(FileInfo file)
        {
            // Uses a fresh id and default options, so TargetSize is null.
            return LoadImage(new ImageSpec(Guid.NewGuid(), file), new ImageLoadOptions());
        }

        private Image LoadImage(ImageSpec imageSpec, ImageLoadOptions options)
        {
            if (!imageSpec.FileExists)
                throw new FileNotFoundException(Texts.FileDoesNotExist);

            try
            {
                Image image = imageSpec.Load();
                Orientation orientation = orientationDetector.Detect(imageSpec.FileInfo, image);
                return ImageOperations.RotateScale(image, orientation, options.TargetSize);
            }
            catch (OutOfMemoryException exception)
            {
                // The catch also covers orientation detection and RotateScale, so an
                // OutOfMemoryException from any of them surfaces as this IOException with the
                // wrong-format text.
                throw new IOException(Texts.WrongFormat, exception);
            }
        }

        public void BeginLoadImages(ImageLoadOptions options, ILoadCallbackRouter callback)
        {
            foreach (ImageSpec item in options.Images)
            {
                AddAction(new ImageLoadAction(item, callback, options));
            }
        }

        public bool IsRunning
        {
            get
            {
                lock (this.threads)
                {
                    return threads.Count > 0;
                }
            }
        }

        public bool IsLoading(Guid imageId)
        {
            return GetActionOrDefault(imageId) != null;
        }

        public void Cancel(Guid imageId)
        {
            ImageLoadAction action = GetActionOrDefault(imageId);
            if (action != null)
            {
                actions.TryDequeue(action);
            }
            // CountChanged is raised even when no queued action matched the id.
            OnCountChanged();
        }

        public void Priorize(Guid imageId)
        {
            ImageLoadAction action = GetActionOrDefault(imageId);
            if (action != null)
            {
                actions.TryPriorize(action);
            }
        }

        #endregion

        public int Count
        {
            // Counts only actions still waiting in the queue, not those a worker has already
            // taken.
            get { return actions.Count; }
        }

        public void Stop()
        {
            actions.Clear();
            OnCountChanged();
        }

        private ImageLoadAction GetActionOrDefault(Guid imageId)
        {
            return actions.Where(a => a.IsLoading(imageId))
                .FirstOrDefault();
        }

        private void AddAction(ImageLoadAction action)
        {
            // Duplicates are checked only against queued actions; once a worker has dequeued an
            // action its id no longer counts, so a repeat request for that image is queued again.
            if (this.IsLoading(action.Spec.Id))
                return;

            actions.Enqueue(action);
            // A worker is added only while fewer than maxThreads exist; otherwise the running
            // workers pick up the new action.
            CreateThread();
            OnCountChanged();
        }

        private void CreateThread()
        {
            lock (this.threads)
            {
                if (threads.Count < maxThreads)
                {
                    Thread thread = new Thread(new ThreadStart(Run));
                    threads.Add(thread);
                    thread.Start();
                }
            }
        }

        private void Run()
        {
            Maybe<ImageLoadAction> action = null;
            // Each worker keeps dequeuing until TryDequeue returns no value, then removes itself
            // from the list.
            while ((action = actions.TryDequeue()).HasValue)
            {
                ImageLoadAction item = action.Value;
                OnCountChanged();

                Image image = null;
                try
                {
                    image = LoadImage(item.Spec, item.Options);
                }
                catch (Exception exception)
                {
                    // A failure goes to the callback as an error and the worker moves on to the
                    // next action; ImageLoaded is raised for failed loads as well.
                    item.ReportException(exception);
                }
                if (image != null)
                    item.ReportImageReady(image);
                OnImageLoaded();
            }
            lock (this.threads)
            {
                threads.Remove(Thread.CurrentThread);
            }
            // A request added while this worker was still listed started no thread.
            if (HasActions)
                CreateThread();
        }

        private bool HasActions
        {
            get { return !actions.IsEmpty; }
        }

        protected void OnCountChanged()
        {
            if (this.CountChanged != null)
                CountChanged(this, EventArgs.Empty);
        }

        public event EventHandler CountChanged;

        protected void OnImageLoaded()
        {
            if (this.ImageLoaded != null)
                ImageLoaded(this, EventArgs.Empty);
        }

        public event EventHandler ImageLoaded;
    }

    internal class ImageLoadAction
    {
        public ImageLoadAction(ImageSpec spec, ILoadCallbackRouter callback, ImageLoadOptions options)
        {
            this.Spec = spec;
            this.Callback = callback;
            this.Options = options;
        }

        public ImageSpec Spec { get; private set; }

        public ImageLoadOptions Options { get; set; }

        public ILoadCallbackRouter Callback { get; set; }

        public bool IsLoading(Guid id)
        {
            return this.Spec.Id == id;
        }

        public void ReportException(Exception exception)
        {
            Callback.OnLoadError(Spec.Id, exception);
        }

        public void ReportImageReady(Image image)
        {
            Callback.OnImageReady(Spec.Id, image);
        }
    }
}
