/*
 * Keyed cache contract with lookup, insertion, replacement and eviction; instances are disposable.
 */
using System;

namespace BELTETRA.Organizer.Core.Caching
{
	public interface ICache<TKey, TValue> : IDisposable
	{
		void Evict(TKey key);
		bool Contains(TKey key);
		TValue GetOrDefault(TKey key);
		TValue Get(TKey key);
		void Add(TKey key, TValue value);
		void Replace(TKey key, TValue value); 
	}
}
