/*
 * Holds the item being shown and passes it to the view's SetItem each time CurrentItem is
 * assigned. Subclasses can call UpdateView to push the current item again after changing it in
 * place.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Presentation
{
    /// <summary>
    /// Presenter of one item shown in an item view.
    /// </summary>
    public abstract class ItemPresenter<TView, TItem> : Presenter<TView> where TView : Form, IItemView<TItem>
    {
        private TItem currentItem;

        protected ItemPresenter()
        {
        }

        protected ItemPresenter(TView view)
            : base(view)
        {
        }

        public virtual TItem CurrentItem
        {
            get { return currentItem; }
            set
            {
                currentItem = value;
                UpdateView();
            }
        }

        protected void UpdateView()
        {
            View.SetItem(currentItem);
        }
    }
}
