/*
 * Rebuilds an expression tree with each reference to one ParameterExpression swapped for another,
 * for example turning x => x.Name into y => y.Name when oldParameter is x and newParameter is y.
 * The Expression overload checks the node's runtime kind and hands it to a typed overload. Each
 * typed overload rebuilds its node through the matching Expression factory method and sends child
 * nodes back through that dispatcher, so the walk recurses to the leaves. The collection overloads
 * lazily map lists of arguments, parameters, bindings and initializers the same way, keeping null
 * entries in place.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Linq.Expressions;

namespace _3rdParty
{
    /// <summary>
    /// Every member is an extension method, so callers can write expr.ReplaceParameter(old, new) on
    /// any supported node, and the compile-time type of the receiver picks the overload.
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Entry point for a node whose static type is only Expression. Each branch casts before
        /// calling, so overload resolution picks the typed overload; without the cast the call
        /// would bind back to this method and recurse forever. It returns a new node, or the same
        /// instance for constants and for parameters that don't match.
        /// </summary>
        public static Expression ReplaceParameter(this Expression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            Expression result = null;

            // Used only to name the unsupported node kind in the exception message.
            var type = expression.GetType();

            if (expression is ParameterExpression)
            {
                result = ReplaceParameter((ParameterExpression)expression, oldParameter, newParameter);
            }
            else if (expression is MemberExpression)
            {
                result = ReplaceParameter((MemberExpression)expression, oldParameter, newParameter);
            }
            else if (expression is MethodCallExpression)
            {
                result = ReplaceParameter((MethodCallExpression)expression, oldParameter, newParameter);
            }
            else if (expression is NewExpression)
            {
                result = ReplaceParameter((NewExpression)expression, oldParameter, newParameter);
            }
            else if (expression is UnaryExpression)
            {
                result = ReplaceParameter((UnaryExpression)expression, oldParameter, newParameter);
            }
            else if (expression is ConstantExpression)
            {
                result = ReplaceParameter((ConstantExpression)expression, oldParameter, newParameter);
            }
            else if (expression is ConditionalExpression)
            {
                result = ReplaceParameter((ConditionalExpression)expression, oldParameter, newParameter);
            }
            else if (expression is LambdaExpression)
            {
                // A nested lambda is rebuilt as well, so the swap also reaches the bodies and
                // parameter lists of inner lambdas.
                result = ReplaceParameter((LambdaExpression)expression, oldParameter, newParameter);
            }
            else if (expression is MemberInitExpression)
            {
                result = ReplaceParameter((MemberInitExpression)expression, oldParameter, newParameter);
            }
            else if (expression is BinaryExpression)
            {
                result = ReplaceParameter((BinaryExpression)expression, oldParameter, newParameter);
            }
            else if (expression is InvocationExpression)
            {
                result = ReplaceParameter((InvocationExpression)expression, oldParameter, newParameter);
            }
            else
            {
                // Node kinds not listed above, such as blocks, type tests, list inits or new-array
                // expressions, end up here, so a tree containing any of them cannot be rewritten.
                throw new NotSupportedException(
                    "Expression type " + type.FullName + " not supported by this expression tree parser.");
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the lambda with its original delegate type, the replaced body and the replaced
        /// parameter list. If oldParameter is one of the lambda's own parameters, the new lambda
        /// declares newParameter in its place, so the signature and the body stay consistent.
        /// </summary>
        public static LambdaExpression ReplaceParameter(this LambdaExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.Lambda(
                expression.Type,
                ReplaceParameter(expression.Body, oldParameter, newParameter),
                expression.Parameters != null ? ReplaceParameter(expression.Parameters, oldParameter, newParameter) : null);
        }
        /// <summary>
        /// Keeps the operator kind, the lifting flag and any user-defined operator method; only the
        /// operands and the optional conversion lambda, which goes through the LambdaExpression
        /// overload, are rewritten.
        /// </summary>
        public static BinaryExpression ReplaceParameter(this BinaryExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.MakeBinary(
                expression.NodeType,
                expression.Left != null ? ReplaceParameter(expression.Left, oldParameter, newParameter) : null,
                expression.Right != null ? ReplaceParameter(expression.Right, oldParameter, newParameter) : null,
                expression.IsLiftedToNull,
                expression.Method,
                expression.Conversion != null ? ReplaceParameter(expression.Conversion, oldParameter, newParameter) : null
           );
        }
        /// <summary>
        /// The only place a substitution happens: a parameter equal to oldParameter becomes
        /// newParameter, and any other parameter, including one that merely shares its name and
        /// type, is returned unchanged.
        /// </summary>
        public static ParameterExpression ReplaceParameter(this ParameterExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            ParameterExpression result = null;

            if (expression.Equals(oldParameter))
            {
                result = newParameter;
            }
            else
            {
                result = expression;
            }

            return result;
        }
        /// <summary>
        /// A null target, as for a static field or property, stays null; the member itself is
        /// reused.
        /// </summary>
        public static MemberExpression ReplaceParameter(this MemberExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.MakeMemberAccess(
                    expression.Expression != null ? ReplaceParameter(expression.Expression, oldParameter, newParameter) : null,
                    expression.Member
            );
        }
        /// <summary>
        /// Rebuilds the constructor call first, then each binding through the MemberBinding
        /// overload.
        /// </summary>
        public static MemberInitExpression ReplaceParameter(this MemberInitExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.MemberInit(
                    expression.NewExpression != null ? ReplaceParameter(expression.NewExpression, oldParameter, newParameter) : null,
                    expression.Bindings != null ? ReplaceParameter(expression.Bindings, oldParameter, newParameter) : null
            );
        }
        /// <summary>
        /// Static calls have no instance, so a null Object passes through as null; the arguments
        /// are mapped lazily and materialized when Expression.Call enumerates them.
        /// </summary>
        public static MethodCallExpression ReplaceParameter(this MethodCallExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.Call(
                expression.Object != null ? ReplaceParameter(expression.Object, oldParameter, newParameter) : null,
                expression.Method,
                expression.Arguments != null ? ReplaceParameter(expression.Arguments, oldParameter, newParameter) : null

            );
        }
        public static NewExpression ReplaceParameter(this NewExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            // A value type's default construction has no constructor and no arguments to replace.
            if (expression.Constructor == null)
                return expression;
            // An ordinary construction has no members, and Expression.New rejects null members.
            if (expression.Members == null)
                return Expression.New(expression.Constructor, ReplaceParameter(expression.Arguments, oldParameter, newParameter));
            // Members are present when a construction maps its arguments to members, as anonymous
            // types do, and they are reused so each rebuilt argument stays paired with its member.
            return Expression.New(
                expression.Constructor,
                expression.Arguments != null ? ReplaceParameter(expression.Arguments, oldParameter, newParameter) : null,
                expression.Members
            );
        }
        /// <summary>
        /// Maps a parameter list lazily: nothing runs until the result is enumerated, a null list
        /// yields an empty sequence, and null items stay null at the same position.
        /// </summary>
        public static IEnumerable<ParameterExpression> ReplaceParameter(this ReadOnlyCollection<ParameterExpression> expressionArguments, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            if (expressionArguments != null)
            {
                foreach (var p in expressionArguments)
                {
                    if (p != null)
                    {
                        yield return ReplaceParameter(p, oldParameter, newParameter);
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }
        /// <summary>
        /// Same lazy mapping for general expressions; each item goes back through the dispatching
        /// overload.
        /// </summary>
        public static IEnumerable<Expression> ReplaceParameter(this ReadOnlyCollection<Expression> expressionArguments, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            if (expressionArguments != null)
            {
                foreach (var p in expressionArguments)
                {
                    if (p != null)
                    {
                        yield return ReplaceParameter(p, oldParameter, newParameter);
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }
        /// <summary>
        /// Each initializer keeps its Add method and only has its arguments rewritten.
        /// </summary>
        public static IEnumerable<ElementInit> ReplaceParameter(this ReadOnlyCollection<ElementInit> elementInits, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            if (elementInits != null)
            {
                foreach (var p in elementInits)
                {
                    if (p != null)
                    {
                        yield return Expression.ElementInit(p.AddMethod, ReplaceParameter(p.Arguments, oldParameter, newParameter));
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites bindings by kind, recursing into this same overload for nested member bindings
        /// such as Address = { City = x.City }.
        /// </summary>
        public static IEnumerable<MemberBinding> ReplaceParameter(this ReadOnlyCollection<MemberBinding> memberBindings, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            if (memberBindings != null)
            {
                foreach (var p in memberBindings)
                {
                    if (p != null)
                    {
                        // The three cases cover every MemberBindingType value, so each non-null
                        // binding yields exactly one result.
                        switch (p.BindingType)
                        {
                            case MemberBindingType.Assignment:
                                var assignment = (MemberAssignment)p;
                                yield return Expression.Bind(p.Member, ReplaceParameter(assignment.Expression, oldParameter, newParameter));
                                break;
                            case MemberBindingType.ListBinding:
                                var listBinding = (MemberListBinding)p;
                                yield return Expression.ListBind(p.Member, ReplaceParameter(listBinding.Initializers, oldParameter, newParameter));
                                break;
                            case MemberBindingType.MemberBinding:
                                var memberBinding = (MemberMemberBinding)p;
                                yield return Expression.MemberBind(p.Member, ReplaceParameter(memberBinding.Bindings, oldParameter, newParameter));
                                break;
                        }
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }
        /// <summary>
        /// Passes the original result type and operator method through, so conversions keep their
        /// target type; a null operand stays null.
        /// </summary>
        public static UnaryExpression ReplaceParameter(this UnaryExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.MakeUnary(
                   expression.NodeType,
                   expression.Operand != null ? ReplaceParameter(expression.Operand, oldParameter, newParameter) : null,
                   expression.Type,
                   expression.Method

            );
        }
        /// <summary>
        /// Constants contain no parameters, so the same instance is returned.
        /// </summary>
        public static ConstantExpression ReplaceParameter(this ConstantExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return expression;
        }
        /// <summary>
        /// The test and both branches are each rewritten on their own.
        /// </summary>
        public static ConditionalExpression ReplaceParameter(this ConditionalExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            return Expression.Condition(
                     expression.Test != null ? ReplaceParameter(expression.Test, oldParameter, newParameter) : null,
                     expression.IfTrue != null ? ReplaceParameter(expression.IfTrue, oldParameter, newParameter) : null,
                     expression.IfFalse != null ? ReplaceParameter(expression.IfFalse, oldParameter, newParameter) : null
            );
        }

        /// <summary>
        /// Unlike the other overloads, this one replaces the arguments eagerly into an array. It
        /// also rewrites the invoked expression, such as a lambda or a delegate-typed parameter, so
        /// invoking oldParameter itself becomes invoking newParameter.
        /// </summary>
        public static InvocationExpression ReplaceParameter(this InvocationExpression expression, ParameterExpression oldParameter, ParameterExpression newParameter)
        {
            var arguments = expression.Arguments.ToList().Select(a => ReplaceParameter(a, oldParameter, newParameter)).ToArray();

            return Expression.Invoke(ReplaceParameter(expression.Expression, oldParameter, newParameter), arguments);
        }
    }
}
