/*
 * Holds a named, described, ordered list of pictures. Pictures hands out a copy of the list, so
 * changes go through Add, Move, Replace and Clear. Clone and Adapt copy the name and description
 * and clone each picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public class Slideshow : BELTETRA.Core.ICloneable<Slideshow>
    {
        private IList<IPicture> pictures;

        public Slideshow()
        {
            pictures = new List<IPicture>();
            Name = "New Slideshow";
        }

        public Slideshow(string name, string description) : this()
        {
            Name = name;
            Description = description;
        }

        public IPicture this[int index]
        {
            get { return pictures[index]; }
        }

        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public int Count
        {
            get { return pictures.Count; }
        }

        public IList<IPicture> Pictures
        {
            get { return new List<IPicture>(pictures); }
        }

        public void Replace(int position, IPicture newItem)
        {
            pictures[position] = newItem;
        }

        /// <summary>
        /// The picture is removed before it is inserted, so newPosition counts in the shortened
        /// list: moving A to 2 in [A, B, C] gives [B, C, A]. A picture not in the list is simply
        /// inserted.
        /// </summary>
        public void Move(IPicture picture, int newPosition)
        {
            pictures.Remove(picture);
            pictures.Insert(newPosition, picture);
        }

        public void Move(int oldPosition, int newPosition)
        {
            Move(pictures[oldPosition], newPosition);
        }

        public void Add(IPicture picture)
        {
            // A picture the list already contains, by its equality, is skipped, so adding the same
            // one twice keeps a single entry.
            if (!pictures.Contains(picture))
                pictures.Add(picture);
        }

        public void Add(IList<IPicture> pictures)
        {
            foreach (var picture in pictures)
                Add(picture);
        }

        public Slideshow Clone()
        {
            var clone = new Slideshow();
            clone.Adapt(this);

            return clone;
        }

        public void Clear()
        {
            pictures.Clear();
        }

        public void Adapt(Slideshow pictureCollection)
        {
            // The list is cleared first, so earlier pictures are replaced rather than merged, and
            // the clones bypass Add's duplicate check.
            Clear();
            Name = pictureCollection.Name;
            Description = pictureCollection.Description;
            foreach(var picture in pictureCollection.Pictures)
                pictures.Add(picture.Clone());
        }
    }
}
