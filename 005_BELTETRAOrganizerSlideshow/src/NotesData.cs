/*
 * Holds one row of the notes report: a picture's position and its notes text.
 */
using BELTETRA.Organizer.Slideshow.Reports;

namespace BELTETRA.Organizer.Slideshow
{
    class NotesData : INotesData
    {
        public NotesData(int position, string text)
        {
            Position = position;
            Text = text;
        }

        public int Position { get; set; }
        public string Text { get; set; }
    }
}
