/*
 * Maps keys to values held through weak references, so the values stay collectable while they are
 * cached. Every read goes through GetOrDefault, which gives null for a missing key and otherwise
 * returns the stored reference's Target. A timer started in the constructor periodically drops
 * entries whose references are no longer alive. Add and Replace both overwrite. GetOrCreate takes
 * a lock so that concurrent GetOrCreate calls do not both run the factory for a key, and Dispose
 * stops the timer before clearing.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace BELTETRA.Organizer.Core.Caching
{
    /// <summary>
    /// Cache that holds its values by weak references; entries whose values were collected are
    /// evicted periodically.
    /// </summary>
    public class WeakReferenceCache<TKey, TValue> : ICache<TKey, TValue> where TValue : class
    {
        private readonly ConcurrentDictionary<TKey, _3rdParty.WeakReference<TValue>> entries = new ConcurrentDictionary<TKey, _3rdParty.WeakReference<TValue>>();
        private readonly Timer evictTimer;

        public WeakReferenceCache(int evictIntervalInMilliseconds)
        {
            // The first eviction runs after one interval and then repeats at that interval on a
            // thread-pool thread.
            evictTimer = new Timer(state => EvictCollected(), null, evictIntervalInMilliseconds, evictIntervalInMilliseconds);
        }

        public int Count
        {
            // Counts every stored entry, including ones whose references are dead but not yet
            // evicted.
            get { return entries.Count; }
        }

        public bool Contains(TKey key)
        {
            // A key counts as present only while GetOrDefault yields a non-null value.
            return GetOrDefault(key) != null;
        }

        public void Add(TKey key, TValue value)
        {
            // The indexer inserts or overwrites, so adding a key twice keeps only the latest
            // value.
            entries[key] = new _3rdParty.WeakReference<TValue>(value);
        }

        public void Replace(TKey key, TValue value)
        {
            Add(key, value);
        }

        public void Evict(TKey key)
        {
            _3rdParty.WeakReference<TValue> reference;
            // Removing a key that is not stored does nothing.
            entries.TryRemove(key, out reference);
        }

        public TValue Get(TKey key)
        {
            TValue value = GetOrDefault(key);
            if (value == null)
                throw new OrganizerException("No value cached for key " + key);
            return value;
        }

        public TValue GetOrDefault(TKey key)
        {
            _3rdParty.WeakReference<TValue> reference;
            return entries.TryGetValue(key, out reference) ? reference.Target : null;
        }

        public TValue GetOrCreate(TKey key, Func<TValue> createFunc)
        {
            lock (entries)
            {
                TValue value = GetOrDefault(key);
                if (value == null)
                {
                    value = createFunc();
                    Add(key, value);
                }
                return value;
            }
        }

        private void EvictCollected()
        {
            // ToList takes a snapshot of the dead keys first, so removal happens after the
            // dictionary enumeration has finished.
            foreach (TKey key in entries.Where(e => !e.Value.IsAlive).Select(e => e.Key).ToList())
                Evict(key);
        }

        public void Dispose()
        {
            // Stops further evictions before the entries are dropped.
            evictTimer.Dispose();
            entries.Clear();
        }
    }
}
