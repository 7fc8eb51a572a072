/*
 * Holds a predicate body and its parameter, and extends the body with And and Or. GetExpression
 * wraps the current body in a lambda over the stored parameter.
 */
using System;
using System.Linq.Expressions;
using _3rdParty;

namespace BELTETRA.Organizer.Core.Query
{
	public class ExpressionCriterium<TEntity> : Criterium<TEntity>
	{
		private ParameterExpression parameter;
		private Expression expression;

		public ExpressionCriterium(Expression<Func<TEntity, bool>> expression)
		{
			this.parameter = expression.Parameters[0];
			this.expression = expression.Body;
		}

		/// <summary>
		/// Each added lambda has its own parameter, so its body is passed through ReplaceParameter
		/// with the stored parameter before being combined.
		/// </summary>
		private Expression ReplaceParameter(Expression<Func<TEntity, bool>> lambdaExpression)
		{
			return lambdaExpression.Body.ReplaceParameter(lambdaExpression.Parameters[0], parameter);
		}

		public void Or(Expression<Func<TEntity, bool>> expression)
		{
			// Bodies combine left to right: starting from a, calling Or(b) and then And(c) gives
			// (a || b) && c.
			this.expression = Expression.OrElse(this.expression, ReplaceParameter(expression));
		}

		public void And(Expression<Func<TEntity, bool>> expression)
		{
			this.expression = Expression.AndAlso(this.expression, ReplaceParameter(expression));
		}

		public override Expression<Func<TEntity, bool>> GetExpression()
		{
			return Expression.Lambda<Func<TEntity, bool>>(expression, parameter);
		}
	}
}
