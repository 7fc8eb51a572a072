/*
 * Factory contract that produces the context commands execute against.
 */
namespace BELTETRA.Organizer.Core.Command
{
    public interface ICommandContextFactory
    {
        ICommandContext CreateContext();
    }
}
