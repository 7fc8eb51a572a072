/*
 * Keeps model objects per entity, in one weak-reference cache for each runtime entity type, keyed
 * by the entity's Id. A type's cache is created lazily on the first lookup for that type, and
 * every cache gets the same eviction interval. Dispose disposes each cache and then empties the
 * map.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.Caching;
using BELTETRA.Organizer.Core.Threading;

namespace BELTETRA.Organizer.Core.Persistence
{
	public class ModelCache : IDisposable
	{
		/// <summary>
		/// Keyed by the entity's runtime type, so equal Ids on two different entity types never
		/// collide.
		/// </summary>
		private ConcurrentDictionary<Type, WeakReferenceCache<Guid, Object>> cache;
		private int evictIntervalInMilliseconds = 10000; // 10 seconds

		public ModelCache()
		{
			this.cache = new ConcurrentDictionary<Type, WeakReferenceCache<Guid, object>>();
		}

		public ModelCache(int evictIntervalInMilliseconds)
			: this()
		{
			this.evictIntervalInMilliseconds = evictIntervalInMilliseconds;
		}

		public int CachedObjects
		{
			get
			{
				return cache.Values.Sum(c => c.Count);
			}
		}

		public bool IsCached(Entity entity)
		{
			return GetCache(entity).Contains(entity.Id);
		}

		public void AddToCache<TModel>(Entity entity, TModel model)
		{
			GetCache(entity).Add(entity.Id, model);
		}

		public TModel GetOrCreate<TModel>(Entity entity, Func<object> createFunc)
		{
			// If the object cached under this Id has another type, this cast throws;
			// GetFromCacheOrDefault uses as and returns null instead.
			return (TModel)GetCache(entity).GetOrCreate(entity.Id, createFunc);
		}

		public TModel GetFromCacheOrDefault<TModel>(Entity entity) where TModel : ModelBase
		{
			return GetCache(entity).GetOrDefault(entity.Id) as TModel;
		}

		public void Dispose()
		{
			foreach (WeakReferenceCache<Guid, object> c in cache.Values)
			{
				c.Dispose();
			}
			cache.Clear();
		}

		private WeakReferenceCache<Guid, object> GetCache(Entity entity)
		{
			return cache.GetOrAdd(entity.GetType(), () => CreateCache());
		}

		private WeakReferenceCache<Guid, object> CreateCache()
		{
			return new WeakReferenceCache<Guid, object>(this.evictIntervalInMilliseconds);
		}
	}
}
