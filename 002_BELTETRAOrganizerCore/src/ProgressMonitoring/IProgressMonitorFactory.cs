/*
 * Builds a ProgressMonitor for a given IMonitorable.
 */
namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
    public interface IProgressMonitorFactory
    {
        ProgressMonitor CreateProgressMonitor(IMonitorable monitorable);
    }
}
