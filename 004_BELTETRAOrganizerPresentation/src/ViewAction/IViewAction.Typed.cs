/*
 * A menu action tied to a context value, with a name, icon, menu path and shortcut keys; whether
 * it is enabled and what it runs both depend on the context.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BELTETRA.Organizer.Presentation.ViewAction
{
    public interface IViewAction<TContext>
    {
        string Name { get; }

        Image Icon { get; }

        bool IsEnabled(TContext context);

        void Execute(TContext context);

        string MenuPath { get; }

        Keys ShortcutKeys { get; }
    }
}
