using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BELTETRA.Core
{
    /// <summary>
    /// Extension to a binding list that allows sorting.
    /// </summary>
    /// <typeparam name="TModel">Model type.</typeparam>
    public class SortableBindingList<TModel> : BindingList<TModel>
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="objects">Objects to support.</param>
        public SortableBindingList(IEnumerable<TModel> objects)
            : base(new List<TModel>(objects))
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="objects">Objects to support.</param>
        /// <param name="sortProperty">Property to sort by.</param>
        /// <param name="direction">Sort direction.</param>
        public SortableBindingList(IEnumerable<TModel> objects, PropertyDescriptor sortProperty, ListSortDirection direction)
            : this(new List<TModel>(objects))
        {
            // The initial sort settings are only stored, not applied, and IsSortedCore stays false
            // until ApplySortCore runs.
            this.sortProperty = sortProperty;
            this.direction = direction;
        }        

        /// <summary>
        /// Re-applies a sort.
        /// </summary>
        public void ReApplySortCore()
        {
            // Does nothing when no sort property has been set, because ApplySortCore returns on
            // null.
            ApplySortCore(SortPropertyCore, SortDirectionCore);
        }

        #region BindingList<T> implementation

        /// <summary>
        /// Applies a sort.
        /// </summary>
        /// <param name="prop">Property to sort by</param>
        /// <param name="direction">Sort direction.</param>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // A null property leaves the list and the current sort untouched.
            if (prop == null)
                return;

            sortProperty = prop;
            this.direction = direction;
                
            // The comparer is built by reflection from the descriptor's type and name, so prop
            // must name a property of TModel whose type matches PropertyType.
            IComparer<TModel> comparer = (IComparer<TModel>)GenericsHelper.CreateGeneric(typeof(PropertyAccess.PropertyComparer<,>), typeof(TModel), prop.PropertyType, prop.Name, direction);
            ((List<TModel>)Items).Sort(comparer);
            isSorted = true;
            // A single Reset tells bound controls to reread the whole list after the in-place
            // sort.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            return;
        }

        /// <summary>
        /// Gets whether the item list is sorted.
        /// </summary>
        protected override bool IsSortedCore
        {
            get
            {
                return isSorted;
            }
        }

        /// <summary>
        /// Gets the current sort direction.
        /// </summary>
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return direction;
            }
        }

        /// <summary>
        /// Gets the sort property descriptor.
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return sortProperty;
            }
        }

        /// <summary>
        /// Gets whether the list supports sorting.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// removes a sort from the list.
        /// </summary>
        protected override void RemoveSortCore()
        {
            // Only clears the flag; the items keep their sorted order and no change event is
            // raised.
            isSorted = false;
        }

        #endregion

        private bool isSorted;
        private ListSortDirection direction;
        private PropertyDescriptor sortProperty;
    }

    /// <summary>
    /// Extensions for SortableBindingList
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Creates a sortable binding list.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="objects">Objects.</param>
        /// <returns>Sortable binding list.</returns>
        public static SortableBindingList<TModel> ToSortableBindingList<TModel>(this IEnumerable<TModel> objects)
        {
            return new SortableBindingList<TModel>(objects);
        }
    }
}
