/*
 * Filter that tests whether a selected string property contains a fixed text. It is built as a
 * call to string.Contains on the selector's body.
 */
using System;
using System.Linq.Expressions;

namespace BELTETRA.Organizer.Core.Query
{
	public class StringContainsCriterium<TEntity> : Criterium<TEntity>
	{
		private Expression<Func<TEntity, bool>> expression;

		public StringContainsCriterium(Expression<Func<TEntity, string>> expr, string searchText)
		{
			ParameterExpression paramExpr = expr.Parameters[0];
			Expression body = expr.Body;

			ConstantExpression constExpr = Expression.Constant(searchText);

			// Names the overload taking one string, since Mono's string has more than one Contains.
			MethodCallExpression containsExpression = Expression.Call(body, typeof(string).GetMethod("Contains", new[] { typeof(string) }), constExpr);

			// Reuses the selector's parameter, so the predicate takes the same entity that the
			// selector did.
			this.expression = Expression.Lambda<Func<TEntity, bool>>(containsExpression, paramExpr);
		}

		public override Expression<Func<TEntity, bool>> GetExpression()
		{
			return expression;
		}
	}
}
