/*
 * Base for filters that expose a predicate expression and apply it through Queryable.Where, so a
 * query provider can translate the expression tree.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace BELTETRA.Organizer.Core.Query
{
	public abstract class Criterium<TEntity> : ICriterium<TEntity>
	{
		public abstract Expression<Func<TEntity, bool>> GetExpression();

		public virtual IQueryable<TEntity> ApplyTo(IQueryable<TEntity> entities)
		{
			return entities.Where(GetExpression());
		}
	}
}
