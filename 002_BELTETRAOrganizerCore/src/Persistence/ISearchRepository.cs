/*
 * Query access to entities as IQueryable, so results can still be composed before they run.
 * Criteria narrow the set, and GetSubEntities yields a query typed to a derived entity type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BELTETRA.Organizer.Core.Query;

namespace BELTETRA.Organizer.Core.Persistence
{
    public interface ISearchRepository<TEntity> where TEntity : class
    {
        IQueryable<TEntity> SearchByCriterium(ICriterium<TEntity> criterium);
        IQueryable<TEntity> SearchByCriteria(IEnumerable<ICriterium<TEntity>> criteria);
        IQueryable<TEntity> GetAll();
        IQueryable<TSubEntity> GetSubEntities<TSubEntity>() where TSubEntity : TEntity;
    }
}
