/*
 * Result-returning command that also exposes a monitorable for progress reporting.
 */
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Command
{
	public interface IMonitorableCommand<TResult> : ICommand<TResult>
	{
		IMonitorable Monitorable { get; }
	}
}
