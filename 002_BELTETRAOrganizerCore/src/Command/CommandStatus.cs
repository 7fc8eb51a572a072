/*
 * Two-state outcome of a command: it either succeeded or failed.
 */
namespace BELTETRA.Organizer.Core.Command
{
	public enum CommandStatus
	{
		Success,
		Failed
	}
}
