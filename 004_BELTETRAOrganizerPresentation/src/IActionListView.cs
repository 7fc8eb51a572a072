/*
 * Contract for a view that shows a list of action items, takes a set of list-view actions, and
 * raises events asking to run an action, run the default one, or toggle action state.
 */
using System;
using System.Collections.Generic;

using BELTETRA.Organizer.Presentation.ViewAction;

namespace BELTETRA.Organizer.Presentation
{
    public interface IActionListView<TItem> : IView
    {
        /// <summary>
        /// Returns a handler whose SetEnabled receives a list of items.
        /// </summary>
        IActionStateHandler<TItem> SetupActions(IList<IListViewAction<TItem>> actions);
        
        IList<TItem> ActionItems { get; } 

        event EventHandler RequestToggleActionState;

        event EventHandler<ListViewActionEventArgs<TItem>> RequestAction;

        event EventHandler RequestDefaultAction;
    }
}
