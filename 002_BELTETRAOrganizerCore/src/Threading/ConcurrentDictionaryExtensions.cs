/*
 * Convenience wrappers over ConcurrentDictionary that drop out parameters and update delegates,
 * plus a bulk removal that selects entries by a predicate on their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

namespace BELTETRA.Organizer.Core.Threading
{
	public static class ConcurrentDictionaryExtensions
	{
		/// <summary>
		/// Discards the removed value and returns false when the key was absent.
		/// </summary>
		public static bool TryRemove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			return dictionary.TryRemove(key, out value);
		}

		/// <summary>
		/// A missing key yields default(TValue), so for reference types a missing key and a stored
		/// null look the same to the caller.
		/// </summary>
		public static TValue GetOrDefault<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue result;

			if (dictionary.TryGetValue(key, out result))
			{
				return result;
			}

			return default(TValue);
		}

		public static TValue AddOrUpdate<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			// The update delegate ignores the old value, so the call always ends up storing value,
			// whether it inserts or overwrites.
			return dictionary.AddOrUpdate(key, value, (k, v) => value);
		}

		public static TValue GetOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueFactory)
		{
			// The factory ignores the key. Under contention ConcurrentDictionary may run it more
			// than once, but only one result is kept and returned.
			return dictionary.GetOrAdd(key, k => valueFactory());
		}

		public static int RemoveConditional<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, Predicate<TValue> condition)
		{
			// Matching keys are copied to a list first, so removals don't run while the dictionary
			// is being enumerated.
			List<TKey> keys = dictionary.Where(p => condition(p.Value)).Select(p => p.Key).ToList();
			foreach (var key in keys)
			{
				dictionary.TryRemove(key);
			}
			// Reports how many keys matched, which can exceed the number actually removed if
			// another thread removed one of them in between.
			return keys.Count;
		}
	}
}
