using System;
using System.Runtime.CompilerServices;

namespace _3rdParty {
    /// <summary>
    /// A strongly typed weak reference class
    /// </summary>
    /// <typeparam name="T">The reference type</typeparam>
    public class WeakReference<T> : WeakReference where T : class  {

        /// <summary>
        /// Creates a new instance of WeakReference.
        /// </summary>
        /// <param name="target">The target to refer to.</param>
        public WeakReference(T target):base(target) {
        }


        /// <summary>
        /// With trackResurrection true, the target can still be reached after finalization until it
        /// is actually collected.
        /// </summary>
        public WeakReference(T target, bool trackResurrection)
            : base(target, trackResurrection) {
		}

        /// <summary>
        /// Gets or sets the target of the reference
        /// </summary>
        public new T Target {
            // Returns null once the target has been collected, so callers must check the result
            // before using it.
            get { return (T)base.Target; }
            set { base.Target = value; }
        }

        /// <summary>
        /// Implicitly converts an object to a <see cref="WeakReference{T}"/>
        /// </summary>
        public static implicit operator WeakReference<T>(T target) {
            // Each conversion creates a new weak reference, so converting the same object twice
            // gives two separate wrappers.
            return new WeakReference<T>(target);
        }

        /// <summary>
        /// Implicitly converts a weak reference to its target
        /// </summary>
        /// <param name="reference">The weak reference to convert</param>
        /// <returns>The target of the reference, perhaps null</returns>
        public static implicit operator T(WeakReference<T> reference) {
            // A null reference throws NullReferenceException here instead of converting to null.
            return reference.Target;
        }
    }
}
