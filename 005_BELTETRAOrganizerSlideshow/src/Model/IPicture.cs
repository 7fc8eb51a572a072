/*
 * Describes a cloneable picture: where its file is, its name and file info, and editable notes.
 */
using System.IO;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Slideshow.Model
{
    public interface IPicture : ICloneable<IPicture>
    {
        string Location { get; }
        string Name { get; }
        FileInfo FileInfo { get; }
        string Notes { get; set; }
        bool HasNotes { get; }
    }
}
