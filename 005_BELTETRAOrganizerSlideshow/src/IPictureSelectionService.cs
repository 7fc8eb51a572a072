/*
 * Returns a list of selected pictures from a single call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public interface IPictureSelectionService
    {
        IList<IPicture> Select();
    }
}
