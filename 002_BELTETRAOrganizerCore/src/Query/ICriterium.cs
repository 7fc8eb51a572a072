/*
 * A filter on entities that is either applied to an IQueryable directly or returned as a boolean
 * predicate expression.
 */
using System;
using System.Linq.Expressions;
using System.Linq;

namespace BELTETRA.Organizer.Core.Query
{
    public interface ICriterium<TEntity>
    {
        IQueryable<TEntity> ApplyTo(IQueryable<TEntity> entities);
        Expression<Func<TEntity, bool>> GetExpression();
    }
}
