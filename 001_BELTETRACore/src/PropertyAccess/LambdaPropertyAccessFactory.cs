using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Builds compiled property accessors from property paths.
    /// </summary>
    class LambdaPropertyAccessFactory
    {
        /// <summary>
        /// Creates an expression that gets a value from a property access.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="propertyPath">Property path.</param>
        /// <param name="parameter">Parameter containing value from which to build expression.</param>
        /// <returns>Expression to get value referenced by propertyPath from parameter.</returns>        
        public static Expression CreateGetExpression<TModel>(PropertyPath<TModel> propertyPath, ParameterExpression parameter)
        {
            // The full path depth returns the value at the end of the path.
            return CreateGetExpression(propertyPath, propertyPath.Length, parameter);
        }

        /// <summary>
        /// Creates an expression that gets a value from a property access for a specified path length.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="propertyPath">Property path.</param>
        /// <param name="depth">Depth of path to access.</param>
        /// <param name="parameter">Parameter containing value from which to build expression.</param>
        /// <returns>Expression to get value referenced by propertyPath from parameter.</returns>
        public static Expression CreateGetExpression<TModel>(PropertyPath<TModel> propertyPath, int depth, ParameterExpression parameter)
        {
            if (!propertyPath.CanRead)
            {
                throw new ApplicationException("The path " + propertyPath.Path + " is not readable.");
            }

            // Depth 0 returns the parameter itself; depth Length returns the final value.
            if (depth < 0 || depth > propertyPath.Length)
            {
                throw new ArgumentOutOfRangeException("depth");
            }

            Expression expression = parameter;

            for (int i = 0; i < depth; i++)
            {
                // Expression.Property resolves by name again; a null intermediate value at run
                // time throws a NullReferenceException.
                expression = Expression.Property(expression, propertyPath.PathParts[i]);
            }

            return expression;
        }

        /// <summary>
        /// Creates a property get action.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TValue">Value type.</typeparam>
        /// <param name="propertyPath">Property path.</param>
        /// <returns>Fast property get action.</returns>
        public static Func<TModel, TValue> CreateGetFunc<TModel, TValue>(PropertyPath<TModel> propertyPath)
        {
            ParameterExpression paramExp = Expression.Parameter(typeof(TModel), "obj");

            Expression exp = CreateGetExpression(propertyPath, paramExp);

            // TValue must match the final property type exactly, or Expression.Lambda throws.
            return Expression.Lambda<Func<TModel, TValue>>(exp, paramExp).Compile();
        }

        /// <summary>
        /// Creates an expression that sets a value from a property access.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="propertyPath">Property path.</param>
        /// <param name="parameter">Parameter containing value from which to build expression.</param>
        /// <param name="valueParameter">Parameter containing the value to set.</param>
        /// <returns>Expression to set value referenced by propertyPath from parameter.</returns>        
        public static Expression CreateSetExpression<TModel>(PropertyPath<TModel> propertyPath, ParameterExpression parameter, ParameterExpression valueParameter)
        {
            if (!propertyPath.CanWrite)
            {
                throw new ApplicationException("The path " + propertyPath.Path + " is not writable.");
            }

            // Reads up to the owner of the last property, then calls its setter on that owner.
            Expression exp = CreateGetExpression(propertyPath, propertyPath.Length - 1, parameter);

            // GetSetMethod() finds only a public setter, which the CanWrite check already
            // requires.
            return Expression.Call(exp, propertyPath.PropertyInfos.Last().GetSetMethod(), valueParameter);
        }

        /// <summary>
        /// Creates a property set action.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <typeparam name="TValue">Value type.</typeparam>
        /// <param name="propertyPath">Property path.</param>
        /// <returns>Fast property set action.</returns>
        public static Action<TModel, TValue> CreateSetAction<TModel, TValue>(PropertyPath<TModel> propertyPath)
        {
            ParameterExpression paramExp = Expression.Parameter(typeof(TModel), "obj");

            ParameterExpression valueParamExp = Expression.Parameter(typeof(TValue), "val");

            Expression exp = CreateSetExpression(propertyPath, paramExp, valueParamExp);
            
            // Compiling is expensive, so the returned delegate is meant to be kept and reused.
            return Expression.Lambda<Action<TModel, TValue>>(exp, paramExp, valueParamExp).Compile();
        }

        /// <summary>
        /// Creates an expression that builds a condition that checks whether or not a value in the path citation s not null.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="accessExpression">Expression accessing the current value.</param>
        /// <param name="path">Property path.</param>
        /// <param name="index">Current index in the path.</param>
        /// <param name="depth">Depth of path to check.</param>
        /// <returns>Condition expression.</returns>
        public static Expression CreateConditionExpression<TModel>(Expression accessExpression, PropertyPath<TModel> path, int index, int depth)
        {
            // Stops at depth.
            if (index == depth)
            {
                return Expression.Constant(true);
            }

            // Each level accesses one more segment of the path from the previous access.
            accessExpression = Expression.Property(accessExpression, path.PathParts[index]);

            // A property that cannot be null cannot break the chain, but the links after it can.
            if (!GenericsHelper.IsNullable(path.PropertyInfos.ElementAt<PropertyInfo>(index).PropertyType))
            {
                return CreateConditionExpression(accessExpression, path, index + 1, depth);
            }

            // Yields false at the first null link and otherwise checks the remaining links; for
            // "A.B" it checks A, then A.B.
            return Expression.Condition(Expression.Equal(accessExpression, Expression.Constant(null)), Expression.Constant(false), CreateConditionExpression(accessExpression, path, index + 1, depth));
        }

        /// <summary>
        /// Creates a function that checks whether or not a specified path links to a not null value.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="propertyPath">Path to check.</param>
        /// <returns>Function to check whether value is not null.</returns>
        public static Func<TModel, bool> CreateHasValueFunc<TModel>(PropertyPath<TModel> propertyPath)
        {
            return CreateHasValueFunc(propertyPath, propertyPath.Length);
        }

        /// <summary>
        /// Creates a function that checks whether or not a specified path links to a not null value at the last linkage.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="propertyPath">Path to check.</param>
        /// <returns>Function to check whether value is not null.</returns>
        public static Func<TModel, bool> CreateHasNoMissingLinkFunc<TModel>(PropertyPath<TModel> propertyPath)
        {
            // Checks every link except the final value, so a null end value still counts as no
            // missing link.
            return CreateHasValueFunc(propertyPath, propertyPath.Length - 1);
        }

        private static Func<TModel, bool> CreateHasValueFunc<TModel>(PropertyPath<TModel> propertyPath, int depth)
        {
            ParameterExpression paramExp = Expression.Parameter(typeof(TModel), "obj");
            Expression exp = CreateConditionExpression(paramExp, propertyPath, 0, depth);
            return Expression.Lambda<Func<TModel, bool>>(exp, paramExp).Compile();
        }
    }
}
