using System;

namespace BELTETRA.Organizer.Core.Command
{
    /// <summary>
    /// Outcome of a submitted command.
    /// </summary>
    public class CommandResult
    {
        public bool Succeeded { get; set; }

        public Exception Exception { get; set; }
    }

    /// <summary>
    /// Outcome of a submitted command with its result value.
    /// </summary>
    public class CommandResult<TResult> : CommandResult
    {
        public TResult Result { get; set; }
    }
}
