/*
 * Runs each allowed action in order, records a success or error entry for each one, and advances
 * progress by one per action.
 */
using BELTETRA.Organizer.Core.Command;
using System.Collections.Generic;
using System;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Sync
{
	public class RunSyncCmd : SyncCommandBase
	{
		public RunSyncCmd(SyncActionContainer actions)
			: base(actions, "Synchronizing...")
		{
		}

		protected override SyncResult InnerExecute(IList<ISyncAction> actions, ICommandContext context)
		{
			SyncResult result = new SyncResult();

			foreach (ISyncAction action in actions)
			{
				this.monitorable.SetStatusDescription(action.Description);
				try
				{
					action.Execute(context);
                    result.Add(new SyncActionResult(SyncActionResultType.Success, action.Category, action.Result));
				}
				catch (Exception e)
				{
					result.Add(new SyncActionResult(SyncActionResultType.Error, action.Category, "Failed: " + action.Description + " | Reason: " + e.Message));
				}

				this.monitorable.IncreaseProgressByOne();
			}

			return result;
		}

		public override string Description
		{
			get
			{
				return "Synchronizing";
			}
		}
	}
}
