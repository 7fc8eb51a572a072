/*
 * Base for one sync step. RunSyncCmd executes it and then reads Result, SortOrder sets its
 * position in the run, and IsDestructive lets it be filtered out.
 */
using BELTETRA.Organizer.Core.Command;

namespace BELTETRA.Organizer.Core.Sync
{
	public abstract class SyncAction : ISyncAction
	{
		public abstract string Category { get; }
		public abstract string Description { get; }
        public abstract string Result { get; }
		public abstract int SortOrder { get; }
		public abstract bool IsDestructive { get; }

		public abstract void Execute(ICommandContext context);
	}
}
