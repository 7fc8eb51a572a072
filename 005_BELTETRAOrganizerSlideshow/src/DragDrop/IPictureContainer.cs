/*
 * Exposes the pictures a container holds, as a list, together with their count.
 */
using System.Collections.Generic;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow.DragDrop
{
    public interface IPictureContainer
    {
        IList<IPicture> Pictures { get; }
        int PictureCount { get; }
    }
}
