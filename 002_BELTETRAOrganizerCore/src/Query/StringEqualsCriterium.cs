/*
 * Filter that compares a selected string property with a fixed text using the equality operator.
 * The selector's parameter becomes the predicate's parameter.
 */
using System;
using System.Linq.Expressions;

namespace BELTETRA.Organizer.Core.Query
{
    public class StringEqualsCriterium<TEntity> : Criterium<TEntity>
    {
        private Expression<Func<TEntity, bool>> expression;

        public StringEqualsCriterium(Expression<Func<TEntity, string>> expr, string searchText)
        {
            ParameterExpression paramExpr = expr.Parameters[0];
            Expression body = expr.Body;

            ConstantExpression constExpr = Expression.Constant(searchText);

            // A null search text produces a comparison with null.
            var equalsExpression = Expression.Equal(body, constExpr);

            this.expression = Expression.Lambda<Func<TEntity, bool>>(equalsExpression, paramExpr);
        }

        public override Expression<Func<TEntity, bool>> GetExpression()
        {
            return expression;
        }
    }
}
