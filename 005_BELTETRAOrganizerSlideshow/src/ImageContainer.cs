/*
 * Holds a slideshow's images together with a Guid for each image, stored in two parallel lists
 * that Add and RemoveAt keep aligned by position. There are two kinds of lookup: GetAt and
 * RemoveAt use list position, while GetByIndex and RemoveByIndex search by each image's own Index
 * property. ImageFactory builds the images, decorating each with a shadow, a picture annotation
 * and an index annotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Model;
using BELTETRA.Organizer.Slideshow.Picture;

namespace BELTETRA.Organizer.Slideshow
{
    public class ImageContainer
    {
        private IList<IndexAwareImage> images;
        /// <summary>
        /// ids[i] belongs to images[i]; every Add draws a new Guid, so the same image added twice
        /// gets two ids.
        /// </summary>
        private IList<Guid> ids;

        public ImageContainer()
        {
            images = new List<IndexAwareImage>();
            ids = new List<Guid>();
        }

        public IndexAwareImage GetAt(int index)
        {
            return images[index];
        }

        public IndexAwareImage GetByIndex(int index)
        {
            // First throws InvalidOperationException when no image has that Index.
            return images.Where(i => i.Index == index).First();
        }

        public void Add(IndexAwareImage image)
        {
            // Both lists change under the instance lock that the readiness queries also take.
            lock (this)
            {
                images.Add(image);
                ids.Add(Guid.NewGuid());
            }
        }

        public bool AllReady
        {
            get
            {
                lock (this)
                {
                    return images.All(i => i.IsReady());
                }
            }
        }

        public int ReadyCount
        {
            get
            {
                lock (this)
                {
                    return images.Count(i => i.IsReady());
                }
            }
        }

        public int Count
        {
            get
            {
                return images.Count;
            }
        }

        public IEnumerable<IndexAwareImage> OrderedByIndex()
        {
            // Sorted by the Index property regardless of insertion order; the query is lazy and
            // runs outside the lock.
            return images.OrderBy(i => i.Index);
        }

        public Guid IdOf(IndexAwareImage image)
        {
            lock (this)
            {
                // IndexOf returns -1 for an unknown image, and ids[-1] then throws
                // ArgumentOutOfRangeException.
                return ids[images.IndexOf(image)];
            }
        }

        public void RemoveAt(int index)
        {
            lock (this)
            {
                images.RemoveAt(index);
                ids.RemoveAt(index);
            }
        }

        public void RemoveByIndex(int index)
        {
            lock (this)
            {
                var image = images.Where(i => i.Index == index).First();
                // RemoveAt takes the same lock again; Monitor locks are re-entrant, so this does
                // not deadlock.
                RemoveAt(images.IndexOf(image));
            }
        }

        public void Remove(IndexAwareImage image)
        {
            RemoveAt(images.IndexOf(image));
        }

    }

    public class ImageFactory
    {
        public IndexAwareImage CreateImage(IPicture picture)
        {
            var image = new IndexAwareImage(picture.FileInfo);
            // Decorations are drawn in the order added, so the index annotation ends up on top.
            image.AddDecoration(new Shadow());
            image.AddDecoration(new PictureAnnotation(picture));
            image.AddDecoration(new IndexAnnotation(image));
            return image;
        }
    }
}
