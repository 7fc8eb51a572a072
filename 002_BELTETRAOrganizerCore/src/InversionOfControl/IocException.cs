namespace BELTETRA.Organizer.Core.InversionOfControl
{
    using System;
    using System.Security.Permissions;

    /// <summary>
    /// An exception thrown by the <see cref="Ioc"/> class.
    /// </summary>
    [Serializable]
    public class IocException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IocException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public IocException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IocException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the <paramref name="innerException"/> parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public IocException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
