using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Collects properties of a type.
    /// </summary>
    public class TypePropertyCollector
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="type">Type to collect properties of.</param>
        public TypePropertyCollector(Type type)
        {
            this.type = type;
            propertyInfos = new List<PropertyInfo>();
            // Only public instance properties are collected; the list is fixed when the collector
            // is built.
            foreach (PropertyInfo info in this.type.GetProperties(BindingFlags.Instance
                | BindingFlags.Public | BindingFlags.FlattenHierarchy))
            {
                propertyInfos.Add(info);
            }
        }

        /// <summary>
        /// Gets the type the collector works with.
        /// </summary>
        public Type Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Gets a property info for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property to get info for.</param>
        /// <returns>Property info for the specified property, null if not found.</returns>
        public PropertyInfo this[string propertyName]
        {
            get
            {
                // The first property with the exact, case-sensitive name is returned; a name
                // hidden with new may appear twice.
                return propertyInfos.Where(p => p.Name == propertyName).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets all property info.
        /// </summary>
        /// <returns>Property info.</returns>
        public IEnumerable<PropertyInfo> GetPropertyInfos()
        {
            return propertyInfos;
        }

        /// <summary>
        /// Gets all property names.
        /// </summary>
        /// <returns>Property names.</returns>
        public IEnumerable<string> GetPropertyNames()
        {
            return GetPropertyInfos().Select(p => p.Name);
        }

        /// <summary>
        /// Gets property infos according to filter.
        /// </summary>
        /// <param name="filters">Filters to apply.</param>
        /// <returns>Property info.</returns>
        public IEnumerable<PropertyInfo> GetPropertyInfos(IEnumerable<IPropertyFilter> filters)
        {
            // Filters run lazily each time the result is enumerated.
            return propertyInfos.Where(p => !IsFiltered(p, filters));
        }

        /// <summary>
        /// Gets property names according to filter.
        /// </summary>
        /// <param name="filters">Filters to apply.</param>
        /// <returns>Property names.</returns>
        public IEnumerable<string> GetPropertyNames(IEnumerable<IPropertyFilter> filters)
        {
            return GetPropertyInfos(filters).Select(p => p.Name);
        }

        /// <summary>
        /// Indicates whether a property is filtered.
        /// </summary>
        /// <param name="propertyInfo">Property info.</param>
        /// <param name="filters">Filters to apply.</param>
        /// <returns>True if filtered, otherwise false.</returns>
        protected bool IsFiltered(PropertyInfo propertyInfo, IEnumerable<IPropertyFilter> filters)
        {
            // Filters combine with OR: a property is excluded when any filter matches it, and an
            // empty filter set keeps all properties.
            foreach (IPropertyFilter filter in filters)
                if (filter.IsFiltered(propertyInfo))
                    return true;
            return false;
        }

        private Type type;
        private IList<PropertyInfo> propertyInfos;
    }
}
