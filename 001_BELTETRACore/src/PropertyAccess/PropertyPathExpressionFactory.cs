using System;
using System.Linq.Expressions;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Factory for creating property path instances.
    /// </summary>
    /// <typeparam name="TModel">Model type.</typeparam>
    public class PropertyPathExpressionFactory<TModel>
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public PropertyPathExpressionFactory()
        {            
        }

        /// <summary>
        /// Only PropertyPathFactory.For sets a factory; the public constructor leaves it null and
        /// disables caching.
        /// </summary>
        internal PropertyPathExpressionFactory(PropertyPathFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Creates a new property path based on a lambda expression.
        /// </summary>
        /// <param name="propertyMapping">Mapping to create path from.</param>
        /// <returns>Property path.</returns>
        public PropertyPath<TModel> Create<TValue>(Expression<Func<TModel, TValue>> propertyMapping)
        {
            if (factory == null)
            {
                // Without a factory a new path is built every time; with one, it goes through the
                // factory's cache when caching is on.
                return PropertyPath<TModel>.Create(propertyMapping);
            }
            else
            {
                return factory.Create<TModel>(PropertyPath<TModel>.CreatePathString<TValue>(propertyMapping));
            }
        }

        private PropertyPathFactory factory;
    }
}
