/*
 * Filter on a selected value with inclusive bounds, where either bound may be left out.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Core.Query
{
	public class ValueBetweenCriterium<TEntity, TValue> : Criterium<TEntity>
		where TValue : struct
	{
		private Expression<Func<TEntity, bool>> expression;

		public ValueBetweenCriterium(Expression<Func<TEntity, TValue>> expr, TValue? from, TValue? to)
		{
			// With neither bound there is nothing to compare, so construction fails here.
			Check.Require.IsTrue(from.HasValue || to.HasValue, "Either from or to needs a value.");

			ParameterExpression paramExpr = expr.Parameters[0];
			Expression body = expr.Body;

			ConstantExpression fromExpr = Expression.Constant(from);
			ConstantExpression toExpr = Expression.Constant(to);

			Expression comparisonExpression = null;
			// Example: from 5 and to 10 gives 5 <= x && x <= 10; only from 5 gives x >= 5; only to
			// 10 gives x <= 10.
			if (from.HasValue && to.HasValue)
			{
				comparisonExpression = Expression.AndAlso(Expression.GreaterThanOrEqual(body, fromExpr), Expression.LessThanOrEqual(body, toExpr));
			}
			else if (from.HasValue)
			{
				comparisonExpression = Expression.GreaterThanOrEqual(body, fromExpr);
			}
			else if (to.HasValue)
			{
				comparisonExpression = Expression.LessThanOrEqual(body, toExpr);
			}

			this.expression = Expression.Lambda<Func<TEntity, bool>>(comparisonExpression, paramExpr);
		}

		public override Expression<Func<TEntity, bool>> GetExpression()
		{
			return expression;
		}
	}
}
