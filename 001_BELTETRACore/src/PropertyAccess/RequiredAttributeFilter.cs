/*
 * Filters out every property that lacks TAttribute, counting inherited attributes, so
 * TypePropertyCollector.GetPropertyInfos(filters) keeps only properties marked with that
 * attribute.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    public class RequiredAttributeFilter<TAttribute> : IPropertyFilter
        where TAttribute : Attribute
    {
        public bool IsFiltered(PropertyInfo property)
        {
            return property.GetCustomAttributes(typeof(TAttribute), true).Count() == 0;
        }

        public string Description
        {
            get {
                return "Required Attribute Filter (" + typeof(TAttribute).Name + ")";
            }
        }
    }
}
