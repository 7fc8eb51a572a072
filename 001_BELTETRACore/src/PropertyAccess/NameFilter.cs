using System;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Fitlers by property name.
    /// </summary>
    public class NameFilter : IPropertyFilter
    {
        /// <summary>
        /// Creates a new name filter instance.
        /// </summary>
        public NameFilter(string propertyName)
        {
            this.propertyName = propertyName;
        }

        #region IPropertyFilter implementation

        /// <summary>
        /// Indicates whether a property should be filtered.
        /// </summary>
        /// <param name="property">Property info.</param>
        /// <returns>True if property is filtered.</returns>
        public bool IsFiltered(PropertyInfo property)
        {
            // Exact, case-sensitive match; the named property is the one removed, not kept.
            return property.Name.Equals(propertyName);                      
        }

        /// <summary>
        /// Description for filter.
        /// </summary>
        public string Description
        {
            get
            {
                // Shown to users describing which properties are excluded.
                return "Name Filter (" + propertyName + ")";
            }
        }

        #endregion

        private string propertyName;
    }        
}
