/*
 * Adds create, edit and delete request events to the item list view.
 */
using System;

namespace BELTETRA.Organizer.Presentation
{
    public interface IEventItemListView<TItem> : IItemListView<TItem>
    {
        event EventHandler RequestCreate;

        event EventHandler RequestEdit;

        event EventHandler RequestDelete;    
    }
}
