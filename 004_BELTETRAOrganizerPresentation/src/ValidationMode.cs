/*
 * Sets how ViewEventRegister handles an unmatched view event: Strict and Default throw, None skips
 * it.
 */
namespace BELTETRA.Organizer.Presentation
{
    public enum ValidationMode
    {
        Default,
        Strict,
        None
    }
}
