using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace BELTETRA.Core.PropertyAccess
{
    /// <summary>
    /// Represents a verified property path that is based on strings.
    /// </summary>
    public abstract class PropertyPath
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="type">Model type.</param>
        /// <param name="path">Property path.</param>
        protected PropertyPath(Type type, string path)
        {
            // Validated before anything else, because the path is split into names below.
            Check.Require.IsNotNullOrEmpty(path, "path");

            this.path = path;

            // Must run before the last PropertyInfo is read below; it throws if any segment is
            // missing.
            InitializePath(type);

            // The null text comes from the NullableAttribute on the final property only.
            nullValue = NullableAttribute.GetNullValue(propertyInfos.Last());
            
        }

        private void InitializePath(Type type)
        {
            Type currentType = type;
            // Length re-splits the path on every access; a path "A.B.C" gives three entries.
            propertyInfos = new PropertyInfo[Length];
            for (int i = 0; i < Length; i++)
            {
                // Go for public items here.
                string pathPart = PathParts[i];

                // Only public instance properties, including inherited ones, are resolved.
                PropertyInfo pi = GetPropertyInfo(currentType, pathPart);
                
                if (pi == null)
                {
                    throw new ApplicationException("Property path '" + path + "' on type '" + type.Name + "' not found!");
                }

                propertyInfos[i] = pi;

                // The path is readable only if every segment has a getter, since each intermediate
                // value must be read to reach the next.
                canRead = canRead && pi.CanRead;

                currentType = pi.PropertyType;
            }
            PropertyInfo lastPI = propertyInfos.Last();
            
            // Writing needs the whole chain except the last readable and a public setter on the
            // last property; a private setter leaves canWrite false.
            canWrite = propertyInfos.Take(Length - 1).All(pi => pi.CanRead) && lastPI.CanWrite && lastPI.GetSetMethod(false) != null;

        }

        /// <summary>
        /// PropertyPath
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// Alias
        /// </summary>
        public string Alias
        {
            get
            {
                if (!string.IsNullOrEmpty(alias))
                    return alias;
                // Computed each time from the path until an explicit, non-empty alias is set.
                return CreateAlias(path);
            }
            set
            {
                alias = value;
            }
        }

        private string CreateAlias(string path)
        {
            // "Customer.FirstName" becomes "Customer > First Name": dots turn into " > " and a
            // space goes before each capital not already after one.
            string alias = path.Replace(".", " > ");

            for (int i = 1; i < alias.Length; i++)
            {
                if (char.IsUpper(alias[i]) && alias[i - 1] != ' ')
                {
                    alias = alias.Insert(i, " ");
                    // Skips the inserted space so the same capital is not examined again.
                    i++;
                }
            }
            return alias;
        }

        /// <summary>
        /// Path parts.
        /// </summary>
        public string[] PathParts
        {
            get
            {
                // A new array on every call, so changing it does not change the path.
                return path.Split('.');
            }
        }

        /// <summary>
        /// Length of the path
        /// </summary>
        public int Length
        {
            get
            {
                return PathParts.Length;
            }
        }

        /// <summary>
        /// Indicates whether path is readable.
        /// </summary>
        public bool CanRead
        {
            get
            {
                return canRead;
            }
        }

        /// <summary>
        /// Indicates whether path is writeable.
        /// </summary>
        public bool CanWrite
        {
            get
            {
                return canWrite;
            }
        }

        /// <summary>
        /// Gets target type of the path.
        /// </summary>
        public Type TargetType
        {
            get
            {
                return propertyInfos.Last().PropertyType;
            }
        }

        /// <summary>
        /// Property infos.
        /// </summary>
        public PropertyInfo[] PropertyInfos
        {
            get
            {
                return propertyInfos;
            }
        }

        /// <summary>
        /// Returns <see cref="PropertyInfo"/> for a specific length.
        /// </summary>
        public PropertyInfo GetPropertyInfo(int index)
        {
            // Negative indexes are not checked here and fail on the array access instead.
            if (index >= Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return propertyInfos[index];
        }

        /// <summary>
        /// Gets the text that should be displayed in case the value in path is null.
        /// </summary>
        public string NullValue
        {
            get
            {
                return nullValue;
            }
        }

        /// <summary>
        /// Indicates whether a nullable value has been specified for this path.
        /// </summary>
        public bool HasNullValue
        {
            get { return nullValue != null; }
        }

        private PropertyInfo GetPropertyInfo(Type currentType, string property)
        {
            // FlattenHierarchy only affects static members, so with Instance it adds nothing;
            // inherited public instance properties are found anyway.
            return currentType.GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
        }

        public override string ToString()
        {
            return path;
        }

        #region Fields
        
        protected string path;
        
        // Display Name / Alias for Path (Default if not set)
        protected string alias;
        
        protected PropertyInfo[] propertyInfos;
        
        protected bool canRead = true;
        protected bool canWrite;

        protected string nullValue;
        
        #endregion                
    }

    /// <summary>
    /// Represents a verified property path that is based on strings.
    /// </summary>
    public class PropertyPath<TModel> : PropertyPath
    {
        public PropertyPath(string path) : base(typeof(TModel), path)
        {
        }

        /// <summary>
        /// Checks whether the final type is of a certain type.
        /// </summary>
        private void CheckTypeMatch(Type sourceType, Type targetType, Type requiredType, string propertyPath)
        {
            if (!targetType.Equals(requiredType))
                throw new ArgumentException("The path '" + propertyPath + "' for the type '" + sourceType.Name + "' does not end at '" + requiredType.Name + "' as would be required.");
        }

        /// <summary>
        /// Attaches a new target to the property path. The existing target type must me the same as the source type of the appended path.
        /// </summary>
        public PropertyPath<TModel> Append<TTarget>(PropertyPath<TTarget> propertyPath)
        {
            // Appending requires this path to end exactly at TTarget; a subtype or base type is
            // rejected.
            CheckTypeMatch(typeof(TModel), TargetType, typeof(TTarget), path);
            return Append(propertyPath.Path);
        }

        /// <summary>
        /// Attaches a new target to the property path. The existing target type must me the same as the source type of the appended path.
        /// </summary>
        public PropertyPath<TModel> Append(string propertyPath)
        {
            // The combined path is validated again from TModel, so an invalid string throws here.
            return new PropertyPath<TModel>(path + "." + propertyPath);
        }

        /// <summary>
        /// Prepends a source type to the current property path. The source type must be a type to which the current property path starts.
        /// </summary>
        public PropertyPath<TNew> Prepend<TNew>(string propertyPath)
        {
            // Builds the longer path from TNew and validates it; nothing checks the prefix ends at
            // TModel beyond that validation.
            return new PropertyPath<TNew>(propertyPath + "." + path);
        }

        /// <summary>
        /// Prepends a source type to the current property path. The source type must be a type to which the current property path starts.
        /// </summary>
        public PropertyPath<TNew> Prepend<TNew>(PropertyPath<TNew> propertyPath)
        {
            // Prepending is the reverse append, so the given path must end at TModel.
            return propertyPath.Append(this);
        }

        /// <summary>
        /// Creates a property path based on a lambda expression.
        /// </summary>
        /// <param name="propertyMapping">The expression to use as property path.</param>
        /// <returns>The resulting path.</returns>
        public static PropertyPath<TModel> Create<TValue>(Expression<Func<TModel, TValue>> propertyMapping)
        {
            return new PropertyPath<TModel>(CreatePathString(propertyMapping));
        }        

        public static string CreatePathString<TValue>(Expression<Func<TModel, TValue>> propertyMapping)
        {
            return BuildPath(propertyMapping.Body);
        }

        private static string BuildPath(Expression expression)
        {
            // The lambda's parameter ends the recursion and contributes no segment.
            if (expression.NodeType == ExpressionType.Parameter)
            {
                return "";
            }
            else if(expression.NodeType == ExpressionType.MemberAccess)
            {
                MemberExpression me = expression as MemberExpression;

                // Walks inward first, so p => p.Street.Address yields "Street.Address".
                string path = BuildPath(me.Expression);

                if (path.Length > 0)
                    path += ".";

                return path + me.Member.Name;
            }
            // Method calls, casts and constants cannot be expressed as a dotted property path.
            throw new PostConditionException("Expression is of a type that is not allowed. Only property accesses are allowed (for example 'p=> p.Street.Address'\nExpression was: " + expression.ToString());
        }

        public static implicit operator PropertyPath<TModel>(string path)
        {
            // Implicit conversion validates the string and throws if the path does not exist on
            // TModel.
            return new PropertyPath<TModel>(path);
        }

        public static implicit operator string(PropertyPath<TModel> propertyPath)
        {
            return propertyPath.Path;
        }

        public override bool Equals(object obj)
        {
            // A non-matching object falls back to reference equality.
            if (!(obj is PropertyPath<TModel>))
            {
                return base.Equals(obj);
            }
            return path.Equals(((PropertyPath<TModel>)obj).path);
        }

        public override int GetHashCode()
        {
            // Matches Equals: two paths with the same text are equal and hash alike.
            return path.GetHashCode();
        }
    }    
}
