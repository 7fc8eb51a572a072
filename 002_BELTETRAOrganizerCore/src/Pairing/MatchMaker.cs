/*
 * Pairs the items of two lists using an equality test supplied by the caller. Items that find no
 * partner are collected as remainders, unless the factories create empty partners for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Pairing
{
	public class MatchMaker<T> where T : class
	{
		private Func<T> createLeft;
		private Func<T> createRight;

		public MatchMaker() { }

		public MatchMaker(Func<T> createLeft, Func<T> createRight)
		{
			this.createLeft = createLeft;
			this.createRight = createRight;
		}

		/// <summary>
		/// Removes each matched item from the right list passed in, so the caller's list ends up
		/// holding only unmatched items. Each right item pairs with at most one left item, the
		/// first left item that matches it. When createRight is set, an unmatched left item is
		/// paired with a newly created item instead of becoming a remainder.
		/// </summary>
		public PairingResult<T> Match(IList<T> left, IList<T> right, Func<T, T, bool> equals)
		{
			var pairingResult = new PairingResult<T> ();

			foreach (T leftItem in left)
			{
				T rightItem = GetRight (right.Where (r => equals (leftItem, r)).FirstOrDefault ());
				if (rightItem == null)
				{
					pairingResult.AddLeftRemainder (leftItem);
				}
				else
				{
					pairingResult.AddPair (new Pair<T> (leftItem, rightItem));

					right.Remove (rightItem);
				}
			}

			foreach (T rightItem in right)
			{
				// When createLeft is set, each leftover right item is paired with a newly created
				// left item, so RightRemainders stays empty.
				if (createLeft == null)
				{
					pairingResult.AddRightRemainder (rightItem);
				}
				else
				{
					pairingResult.AddPair (new Pair<T> (createLeft (), rightItem));
				}
			}

			return pairingResult;
		}

		private T GetRight(T right)
		{
			return Get (right, createRight);
		}

		private T Get(T item, Func<T> createEmpty)
		{
			if (item == null && createEmpty != null)
			{
				return createEmpty ();
			}

			return item;
		}
	}
}
