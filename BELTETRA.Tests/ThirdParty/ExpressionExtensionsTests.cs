/*
 * Tests ReplaceParameter by joining two string predicates into one lambda and compiling it, which
 * only works once every use of the second lambda's parameter points to the first's. The bodies mix
 * conditionals, conversions, closure calls, method calls, object construction and an anonymous
 * type to cover many kinds of expression nodes.
 */
using System;
using System.Linq.Expressions;
using _3rdParty;
using Xunit;

namespace BELTETRA.Tests.ThirdParty
{
    public class ExpressionExtensionsTests
    {
        // Joins two predicates over one parameter, as ExpressionCriterium's And does.
        private static Func<string, bool> And(Expression<Func<string, bool>> first, Expression<Func<string, bool>> second)
        {
            // Without the replacement the body would still use the second lambda's parameter,
            // which the new lambda doesn't declare, and Compile would fail.
            var body = Expression.AndAlso(first.Body, second.Body.ReplaceParameter(second.Parameters[0], first.Parameters[0]));
            return Expression.Lambda<Func<string, bool>>(body, first.Parameters).Compile();
        }

        [Fact]
        public void ReplaceParameterRebindsEveryReference()
        {
            Func<string, int> twice = n => n.Length * 2;
            // For "abc": length 3 > 2 gives -3 < 0, twice gives 6 and "bc" starts with "b", so it
            // holds; "acc" fails StartsWith, and "ab" takes the other branch, 2, which is not
            // below 0.
            var joined = And(s => s != null, t => (t.Length > 2 ? -t.Length : (int)(long)t.Length) < 0 && twice(t) == 6 && t.Substring(1).StartsWith("b"));
            Assert.True(joined("abc"));
            Assert.False(joined("acc"));
            Assert.False(joined("ab"));
            // AndAlso stops at the null check, so the second body never runs on null.
            Assert.False(joined(null));

            var other = Expression.Parameter(typeof(string), "other");
            Expression<Func<string, int>> lambda = s => s.Length;
            var replaced = (Expression<Func<string, int>>)lambda.ReplaceParameter(lambda.Parameters[0], other);
            Assert.Same(other, replaced.Parameters[0]);
            Assert.Equal(4, replaced.Compile()("abcd"));
            // A default-value node is a kind ReplaceParameter rejects with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => Expression.Default(typeof(int)).ReplaceParameter(other, other));
        }

        [Fact]
        public void ReplaceParameterKeepsObjectConstruction()
        {
            // For "ab", "xx".Length is 2 and the path is "/ab"; "abc" fails both.
            var joined = And(s => s != null, t => new string('x', t.Length).Length == 2 && new Uri("http://h/" + t).AbsolutePath == "/ab");
            Assert.True(joined("ab"));
            Assert.False(joined("abc"));
            Assert.True(And(s => s != null, t => new { L = t.Length }.L == 1)("a"));
        }
    }
}
