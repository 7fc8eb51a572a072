/*
 * Two-value fade direction, visible only inside this assembly.
 */
namespace BELTETRA.Organizer.Presentation
{
    internal enum FadeDirection
    {
        FadeIn, 
        FadeOut
    }
}
