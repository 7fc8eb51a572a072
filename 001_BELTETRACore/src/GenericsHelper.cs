using System;
using System.Reflection;

namespace BELTETRA.Core
{
    /// <summary>
    /// Helps with generics problems.
    /// </summary>
    public static class GenericsHelper
    {
        /// <summary>
        /// Creates a typed generic with one generic type.
        /// </summary>
        /// <param name="genericType">Generic type.</param>
        /// <param name="innerType">Inner type for generic.</param>
        /// <param name="args">Args to construct instance with.</param>
        /// <returns>Instance of typed generic.</returns>
        public static object CreateGeneric(Type genericType, Type innerType, params object[] args)
        {
            return CreateGeneric(genericType, new Type[] { innerType }, args);
        }

        /// <summary>
        /// Creates a typed generic with one generic type.
        /// </summary>
        /// <param name="genericType">Generic type.</param>
        /// <param name="innerType">Inner type for generic.</param>
        /// <param name="secondInnerType">Second inner type for generic.</param>
        /// <param name="args">Args to construct instance with.</param>
        /// <returns>Instance of typed generic.</returns>
        public static object CreateGeneric(Type genericType, Type innerType, Type secondInnerType, params object[] args)
        {
            return CreateGeneric(genericType, new Type[] { innerType, secondInnerType}, args);
        }

        /// <summary>
        /// Creates a typed generic with one generic type.
        /// </summary>
        /// <param name="genericType">Generic type.</param>
        /// <param name="innerTypes">Inner type for generic.</param>
        /// <param name="args">Args to construct instance with.</param>
        /// <returns>Instance of typed generic.</returns>
        public static object CreateGeneric(Type genericType, Type[] innerTypes, params object[] args)
        {
            // Activator picks the constructor matching args by their runtime types; a mismatch
            // throws a MissingMethodException.
            return Activator.CreateInstance(CreateGenericType(genericType, innerTypes), args);
        }

        /// <summary>
        /// Creates a generic type.
        /// </summary>
        /// <param name="genericType">Generic type to create.</param>
        /// <param name="innerType">Generic type param.</param>
        /// <param name="args">Default constructor args.</param>
        /// <returns>Generic type.</returns>
        public static Type CreateGenericType(Type genericType, Type innerType, params object[] args)
        {
            return CreateGenericType(genericType, new Type[] { innerType }, args);
        }

        /// <summary>
        /// Creates a generic type.
        /// </summary>
        /// <param name="genericType">Generic type to create.</param>
        /// <param name="innerType">Generic type param.</param>
        /// <param name="secondInnerType">Second generic type param.</param>
        /// <param name="args">Default constructor args.</param>
        /// <returns>Generic type.</returns>
        public static Type CreateGenericType(Type genericType, Type innerType, Type secondInnerType, params object[] args)
        {
            return CreateGenericType(genericType, new Type[] { innerType, secondInnerType }, args);
        }

        /// <summary>
        /// Creates a generic type.
        /// </summary>
        /// <param name="genericType">Generic type to create.</param>
        /// <param name="innerTypes">Generic type params.</param>
        /// <param name="args">Default constructor args.</param>
        /// <returns>Generic type.</returns>
        public static Type CreateGenericType(Type genericType, Type[] innerTypes, params object[] args)
        {
            // The args parameter is ignored here; only the type arguments are used.
            // MakeGenericType throws if genericType is not a generic definition or the count of
            // innerTypes differs from its parameter count.
            return genericType.MakeGenericType(innerTypes);
        }

        /// <summary>
        /// Indicates whether type implements an interface.
        /// </summary>
        /// <param name="interfaceType">Interface type.</param>
        /// <param name="type">Type to check.</param>
        /// <returns>True if type implements the interface.</returns>
        public static bool ImplementsInterface(Type interfaceType, Type type)
        {
            // Passing a class or struct as interfaceType is a caller error, not a false result.
            if (!interfaceType.IsInterface)
                throw new System.ApplicationException("Interface type must be an interface type");

            // Matches a type that is itself a closed form of an open generic interface, e.g.
            // IList<int> against IList<>.
            if (type.IsGenericType && type.GetGenericTypeDefinition().Equals(interfaceType))
                return true;
            
            // Recursing through IsOfType lets an open generic interface such as IEnumerable<>
            // match a closed interface the type implements.
            foreach (Type interf in type.GetInterfaces())            
                if (IsOfType(interfaceType, interf))
                    return true;
            return false;
        }

        /// <summary>
        /// Indicates whether type is of a parent type.
        /// </summary>
        /// <param name="parentType">Parent type.</param>
        /// <param name="type">Target type.</param>
        /// <returns>True if type is of parent type.</returns>
        public static bool IsOfType(this Type parentType, Type type)
        {
            // Both arguments are required; there is no "null is of no type" answer.
            if (parentType == null || type == null)
                throw new ArgumentNullException();

            // IsSubclassOf covers class inheritance only, so interfaces need the separate check
            // below.
            if (type.Equals(parentType) || type.IsSubclassOf(parentType))
                return true;

            if (parentType.IsInterface)
                return ImplementsInterface(parentType, type);

            // Only an exact closed form of an open generic class matches; a subclass of List<int>
            // does not match List<>.
            return parentType.IsGenericType && type.IsGenericType && type.GetGenericTypeDefinition().Equals(parentType);
        }

        /// <summary>
        /// Indiactes whether obj is type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="obj">Obj to test.</param>
        /// <returns>True if obj is of type.</returns>
        public static bool IsOfType(Type type, object obj)
        {
            // A null obj has no runtime type to test, so it throws instead of returning false.
            if (obj == null || type == null)
                throw new ArgumentNullException();

            Type objType = obj.GetType();

            return IsOfType(type, objType);
        }

        /// <summary>
        /// Indicates whether type is a nullable type.
        /// </summary>
        /// <param name="type">Type to test.</param>
        /// <returns>True if type is nullable.</returns>
        public static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// Indiciates whether type is nullable.
        /// </summary>
        /// <param name="type">Type to test.</param>
        /// <returns>True if nullable.</returns>
        public static bool IsNullable(Type type)
        {
            // Reference types and Nullable<T> can hold null; every other value type cannot.
            return type.IsClass || type.IsInterface || IsNullableType(type);
        }
    }
}
