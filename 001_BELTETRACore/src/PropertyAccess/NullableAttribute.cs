using System;
using System.Linq;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{   
    /// <summary>
    /// Indicates that the value of the property marked with this attribute is allowed to be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NullableAttribute : Attribute
    {
        /// <summary>
        /// Gets the text that should be displayed when the value is null.
        /// </summary>
        public string NullText
        {
            get { return nullText; }
        }

        /// <summary>
        /// Creates a new instance of the NullableAttribute.
        /// </summary>
        /// <param name="nullText">The text that should be displayed when the value is null.</param>
        public NullableAttribute(string nullText)
        {
            this.nullText = nullText;
        }

        /// <summary>
        /// Indicates whether the specified property is nullable or not.
        /// </summary>
        /// <param name="propertyInfo">The property to investigate.</param>
        /// <returns>True if the property is nullable, false otherwise.</returns>
        public static bool IsNullable(PropertyInfo propertyInfo)
        {
            // Inherit is true, so an attribute on an overridden base property also counts.
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(NullableAttribute), true);
            return attributes.Count() > 0;
        }

        /// <summary>
        /// Indicates whether the specified property is nullable or not.
        /// </summary>
        /// <typeparam name="TModel">The type of the model.</typeparam>
        /// <param name="property">The property to investigate.</param>
        /// <returns>True if the property is nullable, false otherwise.</returns>
        public static bool IsNullable<TModel>(string property)
        {
            // Looks up non-public properties too; an unknown name yields a null PropertyInfo and
            // GetCustomAttributes on it then throws a NullReferenceException.
            return IsNullable(GetProperty<TModel>(property));
        }

        /// <summary>
        /// Gets null value.
        /// </summary>
        /// <typeparam name="TModel">Model type.</typeparam>
        /// <param name="property">Property name.</param>
        /// <returns>Null value.</returns>
        public static string GetNullValue<TModel>(string property)
        {
            return GetNullValue(GetProperty<TModel>(property));
        }
        
        /// <summary>
        /// Gets the null value for the specified property.
        /// </summary>
        /// <param name="propertyInfo">The property to investigate.</param>
        /// <returns>Null value, or null if sth. went wrong.</returns>
        public static string GetNullValue(PropertyInfo propertyInfo)
        {
            // AttributeUsage does not allow multiple, so at most one attribute is found and the
            // first is taken.
            object[] attributes = propertyInfo.GetCustomAttributes(typeof(NullableAttribute), true);
            // Null means no attribute; a property marked with a null text also yields null.
            if (attributes.Count() == 0)
                return null;
            return ((NullableAttribute)attributes[0]).NullText;
        }

        private static PropertyInfo GetProperty<TModel>(string property)
        {
            // Only direct or inherited instance properties by exact, case-sensitive name; static
            // properties are not found.
            return typeof(TModel).GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private string nullText;
    }
}
