/*
 * Gives each command a progress monitorable that is created on construction, optionally with a
 * starting status. The monitorable is exposed read-only, and subclasses update it through the
 * protected field. Subclasses supply the description and the work, and InvokeEvents does nothing
 * unless overridden.
 */
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Command
{
    /// <summary>
    /// Base of commands that report their progress through a monitorable.
    /// </summary>
    public abstract class MonitorableCommandBase<TResult> : IMonitorableCommand<TResult>
    {
        protected Monitorable monitorable;

        protected MonitorableCommandBase()
        {
            monitorable = new Monitorable();
        }

        protected MonitorableCommandBase(string initialStatus)
        {
            monitorable = new Monitorable(initialStatus);
        }

        public IMonitorable Monitorable
        {
            get { return monitorable; }
        }

        public abstract string Description { get; }

        public abstract TResult Execute(ICommandContext context);

        public virtual void InvokeEvents()
        {
        }
    }
}
