/*
 * Base for commands that run a container's sync actions with progress reporting. Execute selects
 * the allowed actions, sets the progress maximum to their count, and passes them to InnerExecute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.Command;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Sync
{
	public abstract class SyncCommandBase : MonitorableCommandBase<SyncResult>
	{
		protected SyncActionContainer actions;

		public SyncCommandBase(SyncActionContainer actions, string initialStatus)
		{
			Check.Require.IsNotNull(actions, "actions");
			Check.Require.IsNotNullOrEmpty(initialStatus, "initialStatus");

			// The maximum is set again in Execute to the actions allowed to run.
			this.monitorable = new Monitorable(actions.Count, initialStatus);
			this.actions = actions;
		}

		public override SyncResult Execute(ICommandContext context)
		{
			IList<ISyncAction> allowedActions = actions.GetAllowedActionsSorted(AllowDestructiveActions);
			this.monitorable.SetMaximum(allowedActions.Count);
			return InnerExecute(allowedActions, context);
		}

		protected abstract SyncResult InnerExecute(IList<ISyncAction> actions, ICommandContext context);

		/// <summary>
		/// Read in Execute, so it must be set before that call; while it is false, destructive
		/// actions are skipped. Example: five actions, two of them destructive, with the flag false
		/// gives three actions to run.
		/// </summary>
		public bool AllowDestructiveActions { get; set; }
	}
}
