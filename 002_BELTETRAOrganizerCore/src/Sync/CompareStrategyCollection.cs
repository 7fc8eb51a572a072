/*
 * Yields new instances of the three strategies, in the order date, size, binary, each time the
 * sequence is enumerated.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Sync
{
	public class CompareStrategyCollection
	{
		public static IEnumerable<ICompareStrategy> GetAllCompareStrategies()
		{
			yield return new DateTimeCompareStrategy();
			yield return new SizeCompareStrategy();
			yield return new BinaryCompareStrategy();
		}
	}
}
