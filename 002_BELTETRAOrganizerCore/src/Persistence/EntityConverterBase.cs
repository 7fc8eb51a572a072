/*
 * Converts between entities and models through one AutoMapper mapper shared by every converter
 * instance. Subclasses declare each type pair with MapTwoWay before converting it. CreateModel
 * first checks this instance's model cache, and custom mapping steps run only on models that were
 * not already found there. CreateEntity and the Update methods go straight through the mapper.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Persistence
{
	public class EntityConverterBase : IEntityConverterBase
	{
		private ModelCache modelCache;
		private IList<ICustomMapping> customMappingSteps;

		public EntityConverterBase()
		{
			modelCache = new ModelCache ();
			customMappingSteps = new List<ICustomMapping> ();
		}

		protected void AddCustomMappingStep(ICustomMapping mappingStep)
		{
			customMappingSteps.Add (mappingStep);
		}

		protected ModelCache ModelCache
		{
			get
			{
				return modelCache;
			}
		}

		protected IList<ICustomMapping> CustomMappingSteps
		{
			get
			{
				return customMappingSteps;
			}
		}

		/// <summary>
		/// Keyed by the entity and model types, this holds the configuration action for every pair
		/// declared so far.
		/// </summary>
		private static readonly Dictionary<Tuple<Type, Type>, Action<IMapperConfigurationExpression>> maps = new Dictionary<Tuple<Type, Type>, Action<IMapperConfigurationExpression>>();
		/// <summary>
		/// Assigned only in MapTwoWay, so no conversion can run before at least one pair has been
		/// declared.
		/// </summary>
		private static IMapper Mapper { get; set; }

		/// <summary>
		/// The maps are kept for all converters, so these maps affect every converter.
		/// </summary>
		protected virtual void MapTwoWay<TEntity, TModel> () 
			where TEntity : Entity
			where TModel : ModelBase
		{
			lock (maps)
			{
				var pair = Tuple.Create(typeof(TEntity), typeof(TModel));
				if (maps.ContainsKey(pair))
					return;
				maps[pair] = c => { c.CreateMap <TModel, TEntity>(); c.CreateMap <TEntity, TModel>(); };
				// Rebuilds the whole configuration from every stored pair, so the shared mapper is
				// replaced by one that knows all pairs declared so far.
				Mapper = new MapperConfiguration(c => { foreach (var map in maps.Values) map(c); }).CreateMapper();
			}
		}

		public virtual void Register<TEntity, TModel> (TEntity entity, TModel model)
			where TEntity : Entity
			where TModel : ModelBase
		{
			// Stores the pair in the model cache that CreateModel checks first.
			modelCache.AddToCache (entity, model);
		}

		public TModel CreateModel<TEntity, TModel> (TEntity entity)
			where TEntity : Entity
			where TModel : ModelBase
		{
			if (entity == null)
			{
				// A null entity gives null, so nulls in an entity list become nulls in the model
				// list.
				return default(TModel);
			}

			TModel cachedModel = modelCache.GetFromCacheOrDefault<TModel> (entity);

			// A cached model is returned as it is, and the custom mapping steps are not run again
			// on it.
			if (cachedModel != null)
			{
				return cachedModel;
			}

			TModel model = modelCache.GetOrCreate<TModel> (entity, () => Mapper.Map<TEntity, TModel> (entity));

			// apply custom mappings
			foreach (ICustomMapping mappingStep in customMappingSteps)
			{
				// Steps run in the order they were added, and only the steps that report they
				// apply to this entity and model type pair run.
				if (mappingStep.Applies (typeof(TEntity), typeof(TModel)))
				{
					mappingStep.Perform (entity, model);
				}
			}

			return model;
		}

		public IEnumerable<TModel> CreateModel<TEntity, TModel> (IEnumerable<TEntity> entities)
			where TEntity : Entity
			where TModel : ModelBase
		{
			var models = new List<TModel> ();

			foreach (TEntity entity in entities)
			{
				models.Add( CreateModel<TEntity, TModel> (entity));
			}

			return models;
		}

		public IList<TModel> CreateModel<TEntity, TModel> (IList<TEntity> entities)
			where TEntity : Entity
			where TModel : ModelBase
		{
			IList<TModel> models = new List<TModel> ();

			foreach (TEntity entity in entities)
			{
				models.Add (CreateModel<TEntity, TModel> (entity));
			}

			return models;
		}

		public TEntity CreateEntity<TModel, TEntity> (TModel model)
			where TModel : ModelBase
			where TEntity : Entity
		{
			// Builds a new entity, and unlike CreateModel it neither reads nor fills the model
			// cache.
			return Mapper.Map<TModel, TEntity> (model);
		}

		public void UpdateEntity<TModel, TEntity> (TModel model, TEntity entity)
			where TModel : ModelBase
			where TEntity : Entity
		{
			// Copies the model's values onto the existing entity object instead of creating a new
			// one.
			Mapper.Map<TModel, TEntity> (model, entity);
		}

		public void UpdateModel<TEntity, TModel>(TEntity entity, TModel model)
			where TEntity : Entity
			where TModel : ModelBase
		{
			Mapper.Map<TEntity, TModel> (entity, model);
		}
	}
}
