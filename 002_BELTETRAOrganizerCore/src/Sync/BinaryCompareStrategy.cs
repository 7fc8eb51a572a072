/*
 * An item needs sync when the contents of the two items' streams differ. The using blocks dispose
 * both streams even if reading throws.
 */
using System.Data;
using System.IO;

namespace BELTETRA.Organizer.Core.Sync
{
	public class BinaryCompareStrategy : ICompareStrategy
	{
		public bool NeedsSynchronization(ISyncItem sourceItem, ISyncItem targetItem)
		{
			using (Stream sourceStream = sourceItem.GetStream())
			{
				using (Stream targetStream = targetItem.GetStream())
				{
					return !FileCompare.StreamEquals(sourceStream, targetStream);
				}
			}
		}

		public string Name
		{
			get { return "Binary"; }
		}

		public string Description
		{
			get { return "Compares the items bitwise."; }
		}
	}
}
