/*
 * Contract for a list view of items: callers set, add, update, remove or clear items, read the
 * selection, and hear when it changes.
 */
using System;
using System.Collections.Generic;

namespace BELTETRA.Organizer.Presentation
{
    public interface IItemListView<TItem> : IView
    {
        IList<TItem> SelectedItems { get;  }

        TItem SelectedItem { get; }

        void SetItems(IList<TItem> items);

        void AddItem(TItem item);

        void UpdateItem(TItem item);

        void RemoveItem(TItem item);

        void Clear();

        event EventHandler SelectedItemChanged;
    }
}
