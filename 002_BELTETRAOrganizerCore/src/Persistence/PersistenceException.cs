using System;

namespace BELTETRA.Organizer.Core.Persistence
{
    /// <summary>
    /// Thrown when an entity can't be stored as asked.
    /// </summary>
    [Serializable]
    public class PersistenceException : OrganizerException
    {
        public PersistenceException(string message)
            : base(message)
        {
        }
    }
}
