namespace BELTETRA.Organizer.Core.Command
{
    /// <summary>
    /// Outcome of a submitted command.
    /// </summary>
    public class CommandResult
    {
    }

    /// <summary>
    /// Outcome of a submitted command with a result value.
    /// </summary>
    public class CommandResult<TResult> : CommandResult
    {
    }
}
