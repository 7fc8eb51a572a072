using System;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Filters properties by their type.
    /// </summary>
    /// <typeparam name="TType">Type to filter by.</typeparam>
    public class TypeFilter<TType> : IPropertyFilter
    {
        #region IPropertyFilter implementation

        /// <summary>
        /// Indicates whether property should be filtered.
        /// </summary>
        /// <param name="property">Property info.</param>
        /// <returns>True if property is filtered, otherwise false.</returns>
        public bool IsFiltered(PropertyInfo property)
        {
            // A property counts as filtered when its type equals TType, derives from it,
            // implements it as an interface, or is a closed form of TType when TType is an open
            // generic definition.
            return GenericsHelper.IsOfType(typeof(TType), property.PropertyType);
        }

        /// <summary>
        /// Description for filter.
        /// </summary>
        public string Description
        {
            get
            {
                // Uses the short type name, so two generic closings of one definition read alike.
                return "Type Filter (" + typeof(TType).Name + ")";
            }
        }

        #endregion
    }
}
