using System;

namespace BELTETRA.Core
{
    /// <summary>
    /// Extension methods to .net arrays.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Indicates whether array is equal to another array based on the Equals method of elements in the array.
        /// </summary>
        /// <param name="array">Array to test.</param>
        /// <param name="otherArray">Other array.</param>
        /// <returns>True if arrays are equal.</returns>
        public static bool IsEqualArray(this Array array, Array otherArray)
        {
            // A null or differently sized array is unequal; a null receiver throws a
            // NullReferenceException.
            if (otherArray == null || array.Length != otherArray.Length)
                return false;
            for (int i = 0; i < array.Length; i++)
                if (!object.Equals(array.GetValue(i), otherArray.GetValue(i)))
                    return false;
            return true;
        }
    }
}
