/*
 * Compares a source container with a target container using a chosen strategy, and returns the
 * sync actions that are needed. A new controller performs the comparison on each call. Only the
 * controller's status descriptions are forwarded to this command's monitorable, not its progress
 * counts.
 */
using BELTETRA.Core;
using BELTETRA.Organizer.Core.Command;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Sync
{
	public class AnalyzeSyncCmd : MonitorableCommandBase<SyncActionContainer>
	{
		private ISyncContainer sourceContainer;
		private ISyncContainer targetContainer;
		private ICompareStrategy compareStrategy;

		public AnalyzeSyncCmd(ISyncContainer sourceContainer, ISyncContainer targetContainer, ICompareStrategy compareStrategy)
			: base("Analyzing...")
		{
			this.sourceContainer = sourceContainer;
			this.targetContainer = targetContainer;
			this.compareStrategy = compareStrategy;
		}

		public override string Description
		{
			get
			{
				return "Analyzing sync";
			}
		}

		public override SyncActionContainer Execute(ICommandContext context)
		{
			SyncController controller = new SyncController(this.compareStrategy);
			// Subscribed before Synchronize runs, so every status raised during the run reaches
			// this command.
			controller.Monitorable.ProgressUpdated += new ProgressUpdateEventHandler(Monitorable_ProgressUpdated);

			return controller.Synchronize(context, this.sourceContainer, this.targetContainer);
		}

		private void Monitorable_ProgressUpdated(IMonitorable monitoredObject, IProgressStatus status)
		{
			monitorable.SetStatusDescription(status.StatusDescription);
		}
	}
}
