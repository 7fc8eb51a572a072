/*
 * Progress contract: observers read ProgressStatus or subscribe to ProgressUpdated and Completed.
 * Both delegates pass the monitored object together with its IProgressStatus.
 */
namespace BELTETRA.Organizer.Core.ProgressMonitoring
{
    public delegate void ProgressUpdateEventHandler(IMonitorable monitoredObject, IProgressStatus status);
    public delegate void ProgressCompleteEventHandler(IMonitorable monitoredObject, IProgressStatus status);

    public interface IMonitorable
    {
        IProgressStatus ProgressStatus { get; }
        event ProgressUpdateEventHandler ProgressUpdated;
        event ProgressCompleteEventHandler Completed;
        void Finish();
    }
}
