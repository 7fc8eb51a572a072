using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq.Expressions;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Creates property path in form of strings or objects
    /// </summary>
    public class PropertyPathFactory
    {
        /// <summary>
        /// One cache per model type; the value is a PropertyPathCache&lt;TModel&gt; of the matching
        /// type, which the casts in Create rely on.
        /// </summary>
        private Dictionary<Type, IPropertyPathCache> cache;

        /// <summary>
        /// Creates and new instance of the factor
        /// </summary>
        public PropertyPathFactory()
        {
            cache = new Dictionary<Type, IPropertyPathCache>();
            // Caching is on by default; turning it off makes Create build a new, freshly validated
            // path on every call.
            IsCached = true;
        }

        /// <summary>
        /// Indicates whether the path should be cached.
        /// </summary>
        public bool IsCached
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the type to use for the factory
        /// </summary>
        /// <typeparam name="TModel">Targettype to work with</typeparam>
        /// <returns>Factory object is fluent interface</returns>
        public PropertyPathExpressionFactory<TModel> For<TModel>()
        {
            return new PropertyPathExpressionFactory<TModel>(this);
        }

        /// <summary>
        /// Creates an instance of proper property path.
        /// </summary>
        /// <param name="modelType">Model type</param>
        /// <param name="propertyPath">Path</param>
        /// <returns>Property path object</returns>
        public PropertyPath Create(Type modelType, string propertyPath)
        {
            // Goes through reflection and always builds a new path, bypassing the cache.
            return (PropertyPath)GenericsHelper.CreateGeneric(typeof(PropertyPath<>), modelType, propertyPath);
        }

        /// <summary>
        /// Creates an instance of propper property path.
        /// </summary>
        /// <typeparam name="TModel">Model type</typeparam>
        /// <param name="propertyPath">Path</param>
        /// <returns>Propery path object</returns>
        public PropertyPath<TModel> Create<TModel>(string propertyPath)
        {
            if (!IsCached)
            {
                return new PropertyPath<TModel>(propertyPath);
            }

            Type type = typeof(TModel);

            if (!cache.ContainsKey(type))
            {
                // Not synchronized; concurrent first calls for one type can race on this
                // dictionary.
                cache[type] = new PropertyPathCache<TModel>();
            }

            // Keyed by the exact path string, so "A.B" and "A. B" are cached separately.
            if (!cache[type].Contains(propertyPath))
            {                
                ((PropertyPathCache<TModel>)cache[type]).SetPath(new PropertyPath<TModel>(propertyPath));
            }

            // Repeated calls with the same string return the same instance, so mutations such as
            // Alias are shared by all callers.
            return ((PropertyPathCache<TModel>)cache[type]).GetPath(propertyPath);
        }

        /// <summary>
        /// Checks whether a property path is valid for a type.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="path">Path to check.</param>
        /// <returns>True if path is valid for model type.</returns>
        public static bool IsValid<TModel>(string path)
        {
            return IsValid(typeof(TModel), path);
        }

        /// <summary>
        /// Checks whether a property path is valid for a type.
        /// </summary>
        /// <param name="type">Model type.</param>
        /// <param name="path">Path to check.</param>
        /// <returns>True if path is valid for model type.</returns>
        public static bool IsValid(Type type, string path)
        {
            Type currentType = type;
            // An empty path splits into one empty name, which finds no property and so returns
            // false.
            string[] paths = path.Split('.');
            for (int i = 0; i < paths.Length; i++)
            {
                // Only public instance properties are found, matching the lookup used by
                // PropertyPath.
                PropertyInfo pi = currentType.GetProperty(paths[i]);
                if (pi == null)
                    return false;
                currentType = pi.PropertyType;
            }
            return true;
        }

        /// <summary>
        /// Gets the target type for the specified path.
        /// </summary>
        /// <param name="type">Model type.</param>
        /// <param name="path">Path to test.</param>
        /// <returns>Target type.</returns>
        public static Type TargetType(Type type, string path)
        {
            Type currentType = type;
            string[] paths = path.Split('.');
            for (int i = 0; i < paths.Length; i++)
            {
                PropertyInfo pi = currentType.GetProperty(paths[i]);
                // Throws on the first unknown segment instead of returning false as IsValid does.
                Check.Require.IsNotNull(pi, "The path '" + path + "' is invalid.");
                currentType = pi.PropertyType;
            }
            return currentType;
        }
    }
}
