using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Decides whether a property is left out of a collection.
    /// </summary>
    public interface IPropertyFilter
    {
        bool IsFiltered(PropertyInfo property);

        string Description { get; }
    }
}
