/*
 * Common base of the organizer's own exceptions, carrying a message and optionally the exception
 * that caused it.
 */
using System;

namespace BELTETRA.Organizer.Core
{
    /// <summary>
    /// Base of the organizer's own exceptions.
    /// </summary>
    [Serializable]
    public class OrganizerException : Exception
    {
        public OrganizerException(string message)
            : base(message)
        {
        }

        public OrganizerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
