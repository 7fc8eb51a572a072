/*
 * Builds one predicate by chaining criteria with And and Or into a single ExpressionCriterium.
 * Start replaces whatever has been built so far, and And or Or on an empty query simply starts it.
 */
using System.Linq;
using System.Linq.Expressions;

namespace BELTETRA.Organizer.Core.Query
{
	public class Query<TEntity>
	{
		private ExpressionCriterium<TEntity> expression;

		public Query()
		{
		}

		public Query(ICriterium<TEntity> criterium)
		{
			Start(criterium);
		}

		public void Start(ICriterium<TEntity> criterium)
		{
			expression = new ExpressionCriterium<TEntity>(criterium.GetExpression());
		}

		public void And(ICriterium<TEntity> criterium)
		{
			if (expression == null)
			{
				Start(criterium);
				return;
			}

			expression.And(criterium.GetExpression());
		}

		public void Or(ICriterium<TEntity> criterium)
		{
			if (expression == null)
			{
				Start(criterium);
				return;
			}

			expression.Or(criterium.GetExpression());
		}

		public ICriterium<TEntity> Criterium
		{
			get
			{
				return expression;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return expression == null;
			}
		}

		/// <summary>
		/// Criterium is null while IsEmpty is true, so this call needs a query that has been
		/// started.
		/// </summary>
		public IQueryable<TEntity> ApplyTo(IQueryable<TEntity> entities)
		{
			return Criterium.ApplyTo(entities);
		}
	}
}
