/*
 * Filter that tests whether a selected string property ends with a fixed text; for example, ".txt"
 * matches "a.txt".
 */
using System;
using System.Linq.Expressions;

namespace BELTETRA.Organizer.Core.Query
{
	public class StringEndsWithCriterium<TEntity> : Criterium<TEntity>
	{
		private Expression<Func<TEntity, bool>> expression;

		public StringEndsWithCriterium(Expression<Func<TEntity, string>> expr, string endsWith)
		{
			ParameterExpression paramExpr = expr.Parameters[0];
			Expression body = expr.Body;

			ConstantExpression stringExpr = Expression.Constant(endsWith);

			// This is the overload taking one string. Run in memory, it compares using the current
			// culture, while a query provider may translate it in its own way.
			var endsWithMethod = typeof(string).GetMethod("EndsWith", new[] { typeof(string) });
			var endswithExpression = Expression.Call(body, endsWithMethod, new Expression[] { stringExpr });

            this.expression = Expression.Lambda<Func<TEntity, bool>>(endswithExpression, paramExpr);
		}

		public override Expression<Func<TEntity, bool>> GetExpression()
		{
			return expression;
		}
	}
}
