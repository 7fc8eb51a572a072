namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Untyped view of a cache of property paths.
    /// </summary>
    internal interface IPropertyPathCache
    {
        bool Contains(string propertyPath);
    }
}
