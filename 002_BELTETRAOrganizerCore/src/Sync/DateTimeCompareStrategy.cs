/*
 * Needs sync only when the source changed strictly later than the target; an equal or newer target
 * time gives false.
 */
namespace BELTETRA.Organizer.Core.Sync
{
	public class DateTimeCompareStrategy : ICompareStrategy
	{
		public bool NeedsSynchronization(ISyncItem sourceItem, ISyncItem targetItem)
		{
			return sourceItem.LastChanged > targetItem.LastChanged;
		}

		public string Name
		{
			get { return "Date / Time"; }
		}

		public string Description
		{
			get { return "Compares the last write access to the items."; }
		}
	}
}
