/*
 * Needs sync whenever the sizes differ, in either direction; equal sizes with different content
 * give false.
 */
namespace BELTETRA.Organizer.Core.Sync
{
	public class SizeCompareStrategy : ICompareStrategy
	{
		public bool NeedsSynchronization(ISyncItem sourceItem, ISyncItem targetItem)
		{
			return sourceItem.Size != targetItem.Size;
		}

		public string Name
		{
			get { return "Size"; }
		}

		public string Description
		{
			get { return "Compares item sizes."; }
		}
	}
}
