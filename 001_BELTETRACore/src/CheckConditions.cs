using System;
using System.Collections.Generic;
using System.Linq;

namespace BELTETRA.Core
{
    /// <summary>
    /// Class for declarative checking of assertions at runtime.
    /// </summary>
    /// <typeparam name="TException">Exception type to throw.</typeparam>
    public class CheckConditions<TException> where TException : CheckException
    {
        /// <summary>
        /// Checks whether an object is not null.
        /// </summary>
        /// <param name="obj">Object to check.</param>
        /// <param name="name">Name of the object.</param>
        /// <exception cref="TException">Thrown the object is null.</exception>
        public void IsNotNull(object obj, string name)
        {
            // The name is the subject of the message, e.g. "path can't be null."
            if (obj == null)
                throw CreateException(name + " can't be null.");
        }

        /// <summary>
        /// Checks whether an object is not null.
        /// </summary>
        /// <param name="obj">Object to check.</param>
        /// <param name="name">Name of the object.</param>
        /// <param name="text">Additional text to include in exception.</param>
        /// <exception cref="TException">Thrown the object is null.</exception>
        public void IsNotNull(object obj, string name, string text)
        {
            if (obj == null)
                throw CreateException(name + " can't be null. \n" + text);
        }

        /// <summary>
        /// Checks whether a string value is not null or empty.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="name">Name of check.</param>
        /// <exception cref="TException">Thrown if the value is null or emty.</exception>
        public void IsNotNullOrEmpty(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
                throw CreateException(name + " can't be null or empty.");
        }

        /// <summary>
        /// Checks whether a string value is not null or empty.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="name">Name of check.</param>
        /// <param name="text">Additional text to include in exception.</param>
        /// <exception cref="TException">Thrown if the value is null or emty.</exception>
        public void IsNotNullOrEmpty(string value, string name, string text)
        {
            if (string.IsNullOrEmpty(value))
                throw CreateException(name + " can't be null or empty.\n" + text);
        }

        /// <summary>
        /// Checks whether a collection is not null or empty.
        /// </summary>
        /// <typeparam name="TType">Object type in collection.</typeparam>
        /// <param name="value">Collections.</param>
        /// <param name="name">Name of check.</param>
        /// <exception cref="TException">Thrown if the value is null or emty.</exception>
        public void CollectionNotNullOrEmpty<TType>(IEnumerable<TType> value, string name)
        {
            // Count() enumerates the whole sequence; a lazily evaluated source is run once here
            // and again by the caller.
            if (value == null || value.Count() == 0)
                throw CreateException("The collection " + name + " can't be null or empty.");
        }

        /// <summary>
        /// Checks whether a value is true.
        /// </summary>
        /// <param name="condition">Condition to test.</param>
        /// <param name="text">Additional text to include in exception.</param>
        /// <exception cref="TException">Thrown if the condition is false.</exception>
        public void IsTrue(bool condition, string text)
        {
            if (!condition)
                throw CreateException(text);
        }

        /// <summary>
        /// Checks whether a value is false.
        /// </summary>
        /// <param name="condition">Condition to test.</param>
        /// <param name="text">Additional text to include in exception.</param>      
        /// <exception cref="TException">Thrown if the condition is true.</exception>
        public void IsFalse(bool condition, string text)
        {
            IsTrue(!condition, text);
        }

        /// <summary>
        /// Checks whether two objects are equal.
        /// </summary>
        /// <param name="objA">First object.</param>
        /// <param name="objB">Second object.</param>        
        /// <exception cref="TException">Thrown if object are not equal.</exception>
        public void AreEqual(object objA, object objB)
        {
            // object.Equals treats two nulls as equal and uses the first argument's Equals
            // otherwise.
            IsTrue(object.Equals(objA, objB), "Object A (" + objA + ") should equal Object B (" + objB + ")");
        }

        /// <summary>
        /// Fails unconditionally.
        /// </summary>
        /// <param name="text">Additional text to include in exception.</param>
        /// <exception cref="TException">Always thrown.</exception>
        public void Fail(string text)
        {
            throw CreateException(text);
        }

        /// <summary>
        /// Checks whether an iterator contains a specified object.
        /// </summary>
        /// <typeparam name="TType">Object type in enumerable.</typeparam>
        /// <param name="enumerable">Enumerable to search.</param>
        /// <param name="obj">Object to look for.</param>
        public void Contains<TType>(IEnumerable<TType> enumerable, TType obj)
        {
            // Uses the default equality comparer of TType.
            IsTrue(enumerable.Contains(obj), "Enumerable does not contain the item");
        }

        /// <summary>
        /// Checks whether an iterator does not contain a specified object.
        /// </summary>
        /// <typeparam name="TType">Object type in enumerable.</typeparam>
        /// <param name="enumerable">Enumerable to search.</param>
        /// <param name="obj">Object to look for.</param>
        public void DoesNotContain<TType>(IEnumerable<TType> enumerable, TType obj)
        {
            IsFalse(enumerable.Contains(obj), "Enumerable does contain the item");
        }

        /// <summary>
        /// Checks whether the specified file exists.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public void FileExists(string path)
        {
            // File.Exists returns false for a directory path, for invalid paths and when access is
            // denied, so these also fail.
            IsTrue(System.IO.File.Exists(path), string.Format("The file '{0}' does not exist.", path));
        }

        /// <summary>
        /// Checks whether the specified file does not exist.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public void FileDoesNotExist(string path)
        {
            IsFalse(System.IO.File.Exists(path), string.Format("The file '{0}' does exist.", path));
        }

        /// <summary>
        /// Checks whether the specified directory exists.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public void DirectoryExists(string path)
        {
            // Directory.Exists returns false for a file path and when access is denied.
            IsTrue(System.IO.Directory.Exists(path), string.Format("The directory '{0}' does not exist.", path));
        }

        /// <summary>
        /// Checks whether the specified directory does not exist.
        /// </summary>
        /// <param name="path">Path to file.</param>
        public void DirectoryDoesNotExist(string path)
        {
            IsFalse(System.IO.Directory.Exists(path), string.Format("The directory '{0}' does exist.", path));
        }

        /// <summary>
        /// Checks whether the specified index would lead to an out bounds exception in a list.
        /// </summary>
        /// <typeparam name="T">Type of objects in the list.</typeparam>
        /// <param name="list">List.</param>
        /// <param name="index">Index</param>
        public void IsIndexInBounds<T>(IList<T> list, int index)
        {
            // The message shows Count as the upper bound, one past the last valid index; for a
            // list of 3 and index 3 it reads "3 vs. [0-3]".
            IsTrue(index >= 0 && index < list.Count, string.Format("Index is out of bounds {0} vs. [0-{1}].", index, list.Count));
        }

        private TException CreateException(string text)
        {
            // TException must have a public constructor taking a single string, otherwise
            // Activator throws a MissingMethodException instead of the intended exception.
            return (TException)Activator.CreateInstance(typeof(TException), new object[] { text });
        }
    }
}
