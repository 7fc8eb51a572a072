using System;

namespace BELTETRA.Organizer.Presentation
{
    /// <summary>
    /// Thrown when views and presenters do not fit together.
    /// </summary>
    [Serializable]
    public class PresentationException : Exception
    {
        public PresentationException(string message) : base(message) { }
    }
}
