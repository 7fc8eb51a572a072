namespace BELTETRA.Organizer.Exif 
{
    using System;
    using BELTETRA.Organizer.Core;

    /// <summary>
    /// Marked serializable so the exception can be binary-serialized, for example across
    /// application domains; any field added later must be serializable or marked NonSerialized.
    /// </summary>
    [Serializable]
    public class ExifReaderException : OrganizerException 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExifReaderException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExifReaderException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExifReaderException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ExifReaderException(string message, Exception innerException) 
            : base(message, innerException)
        {
        }
    }
}
