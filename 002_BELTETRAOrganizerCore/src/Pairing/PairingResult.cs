/*
 * Collects the result of a match: the pairs that were formed and the items from each side that
 * found no partner. All three lists start empty and are filled through the Add methods.
 */
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Pairing
{
	public class PairingResult<T> where T : class
	{
		public PairingResult()
		{
			Pairs = new List<Pair<T>> ();
			LeftRemainders = new List<T> ();
			RightRemainders = new List<T> ();
		}

		public IList<Pair<T>> Pairs { get; protected set; }

		public void AddPair(Pair<T> pair)
		{
			Pairs.Add (pair);
		}

		public IList<T> LeftRemainders {
			get;
			protected set;
		}

		public void AddLeftRemainder(T item)
		{
			LeftRemainders.Add (item);
		}

		public IList<T> RightRemainders {
			get;
			protected set;
		}

		public void AddRightRemainder(T item)
		{
			RightRemainders.Add (item);
		}
	}
}
