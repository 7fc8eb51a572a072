/*
 * Names the four slide moves; the presenter maps First and Last to the list ends.
 */
namespace BELTETRA.Organizer.Slideshow
{
    public enum MoveSlideType
    {
        Next,
        Previous,
        First,
        Last,
    }
}
