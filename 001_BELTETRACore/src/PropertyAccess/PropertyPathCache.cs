/*
 * Holds PropertyPath<TModel> instances keyed by their exact path string, one cache per model type.
 * PropertyPathFactory.Create<TModel> calls Contains, then SetPath on a miss, then GetPath, so each
 * path string is built only once per factory.
 */
using System;
using System.Collections.Generic;

namespace BELTETRA.Core.PropertyAccess
{
    internal class PropertyPathCache<TModel> : IPropertyPathCache
    {
        public PropertyPathCache()
        {
            data = new Dictionary<string, PropertyPath<TModel>>();
        }

        public bool Contains(string propertyPath)
        {
            return data.ContainsKey(propertyPath);
        }

        public int Count
        {
            get
            {
                return data.Count;
            }
        }

        public PropertyPath<TModel> GetPath(string propertyPath)
        {
            if (!Contains(propertyPath))
            {
                throw new ArgumentException("No value stored for '" + propertyPath + "'");
            }

            return data[propertyPath];
        }

        /// <summary>
        /// Keys by propertyPath.Path, so storing another path with the same string replaces the
        /// earlier entry instead of throwing.
        /// </summary>
        public void SetPath(PropertyPath<TModel> propertyPath)
        {
            data[propertyPath.Path] = propertyPath;
        }

        private Dictionary<string, PropertyPath<TModel>> data;
    }
}
