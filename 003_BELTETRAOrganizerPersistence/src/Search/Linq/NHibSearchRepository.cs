/*
 * Read-only LINQ search over NHibernate entities of one type. Queries are composed here but not
 * executed: each criterium wraps the query built so far, so the database is hit only when the
 * caller enumerates the returned IQueryable, which needs the session to still be open at that
 * point.
 */
using System.Collections.Generic;
using System.Linq;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Persistence;
using BELTETRA.Organizer.Core.Query;
using global::NHibernate;
using global::NHibernate.Linq;


namespace BELTETRA.Organizer.Persistence.Search.Linq
{
    public class NHibSearchRepository<TEntity> : ISearchRepository<TEntity> where TEntity : class
    {
        protected ISession session;


        public NHibSearchRepository(ISession session)
        {
            Require.IsNotNull(session, "session");
            this.session = session;
        }

        /// <summary>
        /// Get all items of this repository
        /// </summary>
        public virtual IQueryable<TEntity> GetAll()
        {
            return session.Query<TEntity>(); 
        }


        public virtual IQueryable<TSubEntity> GetSubEntities<TSubEntity>() where TSubEntity : TEntity
        {
            return session.Query<TSubEntity>();
        }


        /// <summary>
        /// Search within this repository with a criterium
        /// </summary>
        public virtual IQueryable<TEntity> SearchByCriterium(ICriterium<TEntity> criterium)
        {
            // A single criterium takes the same path as a list holding one item.
            return SearchByCriteria(new List<ICriterium<TEntity>>() { criterium });
        }

        /// <summary>
        /// Search within this repository with a search query
        /// </summary>
        public virtual IQueryable<TEntity> SearchByCriteria(IEnumerable<ICriterium<TEntity>> criteria)
        {
            IQueryable<TEntity> result = session.Query<TEntity>();

            foreach (ICriterium<TEntity> crit in criteria)
            {
                // Criteria are applied in sequence order; an empty sequence leaves the unfiltered
                // query over all entities.
                result = crit.ApplyTo(result);
            }

            return result;
        }
    }
}
