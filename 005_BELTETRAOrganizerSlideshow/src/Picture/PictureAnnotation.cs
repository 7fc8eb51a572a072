/*
 * Builds the text lines of an info annotation for one picture: the picture's name, then its notes
 * split at line breaks. The base receives an empty array, and GetLines rebuilds the lines from the
 * picture's current name and notes on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Slideshow.Model;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow.Picture
{
    public class PictureAnnotation : InfoAnnotation
    {
        private IPicture picture;

        public PictureAnnotation(IPicture picture)
            : base(new string[0])
        {
            this.picture = picture;
        }

        protected override string[] GetLines()
        {
            IList<string> lines = new List<string>();
            lines.Add(picture.Name);
            if (picture.HasNotes)
            {
                bool first = true;
                // Splits only on Environment.NewLine and drops empty entries. On Windows, notes
                // "a\r\n\r\nb" give "Notes: a" and "b", and empty notes add nothing after the
                // name.
                foreach (string note in picture.Notes.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Only the first non-empty note line carries the Notes label.
                    if (first)
                    {
                        lines.Add(Texts.Notes + ": " + note);
                        first = false;
                    }
                    else
                    {
                        lines.Add(note);
                    }
                }
            }
            return lines.ToArray();
        }

        protected override IDrawable InternalClone()
        {
            // The clone shares the same picture object.
            return new PictureAnnotation(picture);
        }
    }
}
