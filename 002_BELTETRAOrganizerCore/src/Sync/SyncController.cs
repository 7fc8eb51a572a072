/*
 * Walks a source and a target container tree side by side and collects the actions that the target
 * containers and items return for bringing the target in line with the source. At each level,
 * items and subcontainers are paired by case-insensitive name. Item pairs go through CompareFile,
 * and container pairs go back through the recursive Synchronize. Every action lands in one
 * SyncActionContainer. The command context and that container live in fields for the length of a
 * run, so overlapping runs on one instance would share them. Progress text for each directory goes
 * to Monitorable.
 */
using System;
using BELTETRA.Organizer.Core.Command;
using BELTETRA.Organizer.Core.Pairing;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Core.Sync
{
	public class SyncController
	{
		public SyncController(ICompareStrategy compareStrategy)
		{
			monitorable = new Monitorable();
			this.compareStrategy = compareStrategy;
		
		}
		
		public IMonitorable Monitorable
		{
			get { return monitorable; }
		}

		/// <summary>
		/// Entry point: stores the context used to list children at every level, starts a fresh
		/// action container and recurses from the roots.
		/// </summary>
		public SyncActionContainer Synchronize(ICommandContext commandContext, ISyncContainer sourceContainer, ISyncContainer targetContainer)
		{
			this.commandContext = commandContext;
		
			// A new container on each call keeps actions from an earlier run out of this run's
			// result.
			container = new SyncActionContainer();
			// Null parent, because the roots have nothing above them; CompareDirectory passes it
			// to CreateInContainer when the target root is missing.
			Synchronize(sourceContainer, targetContainer, null);
			return container;
		}

		private void Synchronize(ISyncContainer sourceContainer, ISyncContainer targetContainer, ISyncContainer parentContainer)
		{
			// One status line per container pair visited, including pairs where either side is
			// missing.
			monitorable.SetStatusDescription("Processing directory: " + sourceContainer.FullName);
			
			CompareDirectory(sourceContainer, targetContainer, parentContainer);

			// Children are walked only when both sides exist, as read again after
			// CompareDirectory. A missing source means the whole target was scheduled for
			// deletion. A missing target means its creation was recorded, but its contents are not
			// walked.
			if (sourceContainer.Exists && targetContainer.Exists)
			{
				SynchronizeItemsInContainer(sourceContainer, targetContainer);
				SynchronizeSubdirectories(sourceContainer, targetContainer);
			}
		}

		private void SynchronizeItemsInContainer(ISyncContainer sourceContainer, ISyncContainer targetContainer)
		{
			// Empty-item factories for each side, handed to MatchMaker for pairing items found on
			// only one side; CompareFile tells real items from these through Exists.
			MatchMaker<ISyncItem> matchmaker = new MatchMaker<ISyncItem>(
				() => sourceContainer.GetEmptyItem(),
				() => targetContainer.GetEmptyItem()
				);

			PairingResult<ISyncItem> result = matchmaker.Match(
				sourceContainer.GetItems(commandContext),
				targetContainer.GetItems(commandContext),
				(l, r) => l.Name.ToLower() == r.Name.ToLower()
				);

			foreach (Pair<ISyncItem> pair in result.Pairs)
			{
				// targetContainer is passed so a missing target item can be created inside it.
				CompareFile(pair.Left, pair.Right, targetContainer);
			}
		}

		private void SynchronizeSubdirectories(ISyncContainer sourceContainer, ISyncContainer targetContainer)
		{
			MatchMaker<ISyncContainer> matchmaker = new MatchMaker<ISyncContainer>(
				() => sourceContainer.GetEmptyContainer(),
				() => targetContainer.GetEmptyContainer()
				);

			PairingResult<ISyncContainer> result = matchmaker.Match(
				sourceContainer.GetContainers(commandContext),
				targetContainer.GetContainers(commandContext),
				(l, r) => l.Name.ToLower() == r.Name.ToLower()
				);

			foreach (Pair<ISyncContainer> pair in result.Pairs)
			{
				// The current target container becomes the parent for the child pair and is used
				// if the child's target side must be created.
				Synchronize(pair.Left, pair.Right, targetContainer);
			}
		}

		/// <summary>
		/// Records at most one action per container pair: delete the target when the source is
		/// gone, create it from the source under parentContainer when the target is missing, and
		/// nothing when both exist. The source check comes first, so a pair missing on both sides
		/// still records the target's Delete action.
		/// </summary>
		protected void CompareDirectory(ISyncContainer sourceContainer, ISyncContainer targetContainer, ISyncContainer parentContainer)
		{
			if (!sourceContainer.Exists)
			{
				container.AddAction(targetContainer.Delete());
				return;
			}

			if (!targetContainer.Exists)
			{
				container.AddAction(targetContainer.CreateInContainer(sourceContainer, parentContainer));
			}
		}

		/// <summary>
		/// Same order as CompareDirectory, plus a third case: when both items exist, the compare
		/// strategy decides whether an update action is recorded. Example: the source exists and
		/// the target does not, so one create action is recorded and the strategy is not consulted.
		/// </summary>
		protected void CompareFile(ISyncItem sourceItem, ISyncItem targetItem, ISyncContainer targetContainer)
		{
			if (!sourceItem.Exists)
			{
				container.AddAction(targetItem.Delete());
				return;
			}

			if (!targetItem.Exists)
			{
				container.AddAction(targetItem.CreateInContainer(sourceItem, targetContainer));
				// Returning here keeps the strategy from being asked about an item that does not
				// exist yet.
				return;
			}

			if (NeedsSynchronization(sourceItem, targetItem))
			{
				container.AddAction(targetItem.UpdateWith(sourceItem));
			}
		}

		/// <summary>
		/// All content comparison is delegated to the injected strategy, so changing how items are
		/// compared means swapping the strategy, not editing this class.
		/// </summary>
		private bool NeedsSynchronization(ISyncItem sourceItem, ISyncItem targetItem)
		{
			return compareStrategy.NeedsSynchronization(sourceItem, targetItem);
		}

		private Monitorable monitorable;
		/// <summary>
		/// Injected once through the constructor and used for every item pair in every run.
		/// </summary>
		private ICompareStrategy compareStrategy;
		/// <summary>
		/// Set by the public Synchronize and read when listing children at every level of the
		/// recursion.
		/// </summary>
		private ICommandContext commandContext;
		/// <summary>
		/// Receives every action of the current run and is replaced at the start of each run.
		/// </summary>
		private SyncActionContainer container;
	}
}
