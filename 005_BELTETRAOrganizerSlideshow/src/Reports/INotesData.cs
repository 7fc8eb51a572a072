namespace BELTETRA.Organizer.Slideshow.Reports
{
    /// <summary>
    /// One row of the notes report: a picture's number and its notes.
    /// </summary>
    public interface INotesData
    {
        int Position { get; }

        string Text { get; }
    }
}
