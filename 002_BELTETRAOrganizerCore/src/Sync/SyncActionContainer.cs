/*
 * Collects sync actions and selects which of them may run, optionally dropping destructive ones
 * and sorting the rest by SortOrder. The analysis result lists each selected action's description
 * as a success entry without executing anything.
 */
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Sync
{
	public class SyncActionContainer : ISyncActionCollector
	{
		private IList<ISyncAction> actions;

		public SyncActionContainer()
		{
			actions = new List<ISyncAction>();
		}

		public bool ContainsDestructiveActions
		{
			get
			{
				return Actions.Any(a => a.IsDestructive);
			}
		}

		public int Count
		{
			get
			{
				return actions.Count;
			}
		}

		public IList<ISyncAction> Actions
		{
			get
			{
				// Returns the live list, so changes made through it affect Count and the later
				// selection.
				return actions;
			}
		}

		public void AddAction(ISyncAction action)
		{
			Check.Require.IsNotNull(action, "action");
			actions.Add(action);
		}

		public SyncResult CreateAnalysisResult(bool allowDestructiveActions)
		{
			SyncResult result = new SyncResult();
			foreach (ISyncAction action in GetAllowedActionsSorted(allowDestructiveActions))
			{
				result.Add(new SyncActionResult(SyncActionResultType.Success, action.Category, action.Description));
			}

			return result;
		}

		public IList<ISyncAction> GetAllowedActionsSorted(bool allowDestructiveActions)
		{
			// Works on a copy, so the returned list is unaffected by later AddAction calls.
			// OrderBy is stable, so actions with equal SortOrder keep their insertion order.
			IEnumerable<ISyncAction> allAllowedActions = new List<ISyncAction>(actions);

			if (!allowDestructiveActions)
			{
				allAllowedActions = allAllowedActions.Where(a => !a.IsDestructive);
			}

			return allAllowedActions.OrderBy(a => a.SortOrder).ToList();
		}
	}
}
