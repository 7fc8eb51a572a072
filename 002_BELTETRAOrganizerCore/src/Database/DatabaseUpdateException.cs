using System;

namespace BELTETRA.Organizer.Core.Database
{
    /// <summary>
    /// Thrown when a database schema can't be brought up to date.
    /// </summary>
    [Serializable]
    public class DatabaseUpdateException : OrganizerException
    {
        public DatabaseUpdateException(string message)
            : base(message)
        {
        }

        public DatabaseUpdateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
