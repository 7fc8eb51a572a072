/*
 * Command without a result that exposes a monitorable for progress reporting.
 */
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Command
{
	public interface IMonitorableCommand : ICommand
	{
		IMonitorable Monitorable { get; }
	}
}
