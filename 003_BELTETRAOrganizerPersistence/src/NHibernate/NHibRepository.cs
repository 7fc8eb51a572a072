/*
 * Generic repository that stores models by converting them to NHibernate entities and back through
 * a shared converter. Reads query the session's LINQ provider for the entity type and hand the
 * results to the converter. Create checks for a duplicate id, saves the entity, then registers the
 * entity-model pair with the converter. Save merges a freshly converted entity, while Refresh
 * reloads the stored entity and copies its values onto the existing model. All work runs on the
 * session passed in, so that session's lifetime and transactions belong to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Persistence;

using global::NHibernate;
using global::NHibernate.Linq;

namespace BELTETRA.Organizer.Persistence.NHibernate
{
	public class NHibRepository<TModel, TEntity> : IRepository<TModel>
		where TModel : ModelBase
		where TEntity : Entity
	{
		#region Fields

		private ISession session;
		private IEntityConverterBase entityConverter;

		#endregion


		#region .ctor

		public NHibRepository(ISession session, IEntityConverterBase entityConverter)
		{
			Require.IsNotNull(session, "session");
			Require.IsNotNull(entityConverter, "entityConverter");
			this.session = session;
			this.entityConverter = entityConverter;
		}

		#endregion


		#region Convert

		protected virtual TModel CreateModel(TEntity entity)
		{
			return entityConverter.CreateModel<TEntity, TModel>(entity);
		}

		protected virtual IEnumerable<TModel> CreateModel(IEnumerable<TEntity> entities)
		{
			return entityConverter.CreateModel<TEntity, TModel>(entities); 
		}

		protected virtual IList<TModel> CreateModel(IList<TEntity> entities)
		{
			return entityConverter.CreateModel<TEntity, TModel>(entities);
		}

		protected virtual TEntity CreateEntity(TModel model)
		{
			return entityConverter.CreateEntity<TModel, TEntity>(model);
		}

		#endregion
		
		
		#region Properties

		protected ISession Session
		{
			get { return session; }
		}

		protected IEntityConverterBase EntityConverter
		{
			get { return entityConverter; }
		}

		protected IQueryable<TEntity> Entities
		{
		  get { return session.Query<TEntity>(); }
		}

		#endregion


		#region Get
	
		protected IQueryable<T> GetEntities<T>() where T : Entity
		{
			return session.Query<T>();
		}

		protected IQueryable<TSubEntity> GetSubEntities<TSubEntity>() where TSubEntity : TEntity
		{
			return session.Query<TSubEntity>();
		}
		
		public virtual TModel GetById(Guid id)
		{
			return entityConverter.CreateModel<TEntity, TModel>(GetEntityById(id));
		}

		protected virtual TEntity GetEntityById(Guid id)
		{
			// First() throws InvalidOperationException when no row has the id, so GetById, Refresh
			// and DeleteById fail on an unknown id rather than returning null.
			return session.Query<TEntity>().Where(e => e.Id == id).First();
		}

		public virtual IList<TModel> GetAll()
		{
			return entityConverter.CreateModel<TEntity, TModel>(session.Query<TEntity>().ToList());
		}

		public virtual TModel GetFirst()
		{
			// Also throws on an empty table instead of returning null.
			return entityConverter.CreateModel<TEntity, TModel>(session.Query<TEntity>().First());
		}

		#endregion


		#region Create / Delete / Save

		public virtual void Create(TModel model)
		{
			// Exists runs its own query first, so a duplicate id raises PersistenceException
			// before anything is saved.
			if (Exists(model.Id))
			{
				throw new PersistenceException("An object with this id already exists.");
			}
			TEntity entity = entityConverter.CreateEntity<TModel, TEntity>(model);
			session.Save(entity);
			// Reached only if Save did not throw, so a failed save leaves no entity-model pair
			// registered.
			entityConverter.Register<TEntity, TModel>(entity, model);
		}

		public virtual void Delete(TModel model)
		{
			DeleteById(model.Id);
		}

		public virtual void Delete(TEntity entity)
		{
			session.Delete(entity);
		}

		public virtual void Save(TModel model)
		{
			// Merge copies the converted entity's state onto the session's persistent instance,
			// loading it if needed, instead of attaching the new object.
			session.Merge(entityConverter.CreateEntity<TModel, TEntity>(model));
		}

		public virtual void Refresh(TModel model)
		{
			TEntity entity = GetEntityById(model.Id);
			// Re-reads the row from the database and discards unflushed changes to this entity
			// before its values are copied onto the caller's model.
			session.Refresh(entity);
			EntityConverter.UpdateModel<TEntity, TModel>(entity, model); 
		}

		#endregion


		public virtual bool Exists(Guid id)
		{
			// Any() becomes an existence query, so no entity is loaded.
			return session.Query<TEntity>().Where(e => e.Id == id).Any();
		}

		public virtual void DeleteById(Guid id)
		{
			Delete(GetEntityById(id));
		}

		public virtual int GetTotalCount()
		{
			return session.Query<TEntity>().Count(); 
		}
	}
}
