/*
 * A view mode supplies two strings: an action and its descriptive form.
 */
namespace BELTETRA.Organizer.Presentation
{
    public interface IViewMode
    {
        string DescriptiveAction { get; }

        string Action { get; }
    }
}
