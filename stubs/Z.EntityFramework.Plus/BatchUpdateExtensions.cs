// Stand-in for Z.EntityFramework.Plus.EF6 (not served here): only the batch Update that BaseDAL calls.
// Unlike the package, it does not send one UPDATE statement: it loads the matching rows into the
// query's (tracking) context and applies the factory's member assignments to each, so the caller's
// SaveChanges writes them.
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class BatchUpdateExtensions
    {
        public static int Update<T>(this IQueryable<T> query, Expression<Func<T, T>> updateFactory) where T : class
        {
            var init = updateFactory.Body as MemberInitExpression;
            if (init == null)
            {
                throw new ArgumentException("The update factory must be a member initialisation: x => new T { ... }.", "updateFactory");
            }
            var setters = init.Bindings.Cast<MemberAssignment>()
                .Select(b => new
                {
                    Property = (System.Reflection.PropertyInfo)b.Member,
                    Value = Expression.Lambda<Func<T, object>>(Expression.Convert(b.Expression, typeof(object)), updateFactory.Parameters).Compile()
                })
                .ToList();
            var rows = query.ToList();
            foreach (T row in rows)
            {
                var values = setters.Select(s => s.Value(row)).ToList();
                for (int i = 0; i < setters.Count; i++)
                {
                    setters[i].Property.SetValue(row, values[i]);
                }
            }
            return rows.Count;
        }
    }
}
