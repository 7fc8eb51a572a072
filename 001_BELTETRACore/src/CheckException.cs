using System;

namespace BELTETRA.Core
{
    /// <summary>
    /// Base of the exceptions thrown by failed checks.
    /// </summary>
    [Serializable]
    public abstract class CheckException : Exception
    {
        protected CheckException(string message) : base(message) { }
    }

    /// <summary>
    /// Thrown when a precondition does not hold.
    /// </summary>
    [Serializable]
    public class PreConditionException : CheckException
    {
        public PreConditionException(string message) : base(message) { }
    }

    /// <summary>
    /// Thrown when a postcondition does not hold.
    /// </summary>
    [Serializable]
    public class PostConditionException : CheckException
    {
        public PostConditionException(string message) : base(message) { }
    }
}
