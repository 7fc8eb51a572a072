using System;
using System.Collections.Generic;

namespace BELTETRA.Organizer.Presentation.ViewAction
{
    /// <summary>
    /// An action on the items of a list view.
    /// </summary>
    public interface IListViewAction<TItem> : IViewAction<IList<TItem>>
    {
    }

    /// <summary>
    /// Carries the list view action that was requested.
    /// </summary>
    public class ListViewActionEventArgs<TItem> : EventArgs
    {
        public ListViewActionEventArgs(IListViewAction<TItem> action)
        {
            Action = action;
        }

        public IListViewAction<TItem> Action { get; private set; }
    }
}
