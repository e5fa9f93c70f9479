using System;
using System.Linq.Expressions;

namespace SyleNix.Common
{
    /// <summary>
    /// 查询条件拼接
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// 以“并且”连接两个条件；右侧条件的参数换成左侧的参数，EF 才能翻译
        /// </summary>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right)
        {
            var parameter = left.Parameters[0];
            // Each lambda has its own parameter object, even when the names match. For example, x
            // => x.Id > 5 And y => y.Age < 9 gives x => x.Id > 5 && x.Age < 9.
            var body = new ParameterRebinder(right.Parameters[0], parameter).Visit(right.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(left.Body, body), parameter);
        }

        private class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Matches by reference, so only the right lambda's own parameter is replaced and
                // any other parameter is left as is.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
