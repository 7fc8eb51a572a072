/*
 * Context-free counterpart of the typed action: the same metadata, with IsEnabled and Execute
 * taking no arguments.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Presentation.ViewAction
{
    public interface IViewAction
    {
        string Name { get; }

        bool IsEnabled();

        Image Icon { get; }

        void Execute();

        string MenuPath { get; }

        Keys ShortcutKeys { get; }
    }
}
