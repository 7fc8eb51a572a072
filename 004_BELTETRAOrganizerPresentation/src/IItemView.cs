/*
 * Contract for a single-item view that takes a mode and an item.
 */
namespace BELTETRA.Organizer.Presentation
{
    public interface IItemView<TItem> : IView
    {
        void SetMode(IViewMode mode);

        void SetItem(TItem item);

        void UpdateItem(TItem item);

        void Clear();
    }
}
