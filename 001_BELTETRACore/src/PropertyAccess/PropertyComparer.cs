/*
 * Compares two models by reading one named property through reflection and ordering the two values
 * with the default comparer of the property type. For descending order the sign of that result is
 * flipped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Orders models by the value of one property in the given direction.
    /// </summary>
    public class PropertyComparer<TModel, TProperty> : IComparer<TModel>
    {
        public PropertyComparer(string propertyName, ListSortDirection direction)
        {
            // The property is looked up once here and reused by every Compare call.
            property = typeof(TModel).GetProperty(propertyName);
            this.direction = direction;
        }

        public int Compare(TModel x, TModel y)
        {
            int result = Comparer<TProperty>.Default.Compare((TProperty)property.GetValue(x, null), (TProperty)property.GetValue(y, null));
            // Negation swaps the order, so a result of 1 for ascending becomes -1 for descending.
            return direction == ListSortDirection.Ascending ? result : -result;
        }

        private readonly PropertyInfo property;
        private readonly ListSortDirection direction;
    }
}
