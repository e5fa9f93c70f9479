using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SyleNix.IBLL
{
    /// <summary>
    /// 业务基础接口，BaseService 的公开成员
    /// </summary>
    public interface IBaseService<T> where T : class, new()
    {
        bool Add(T t);
        /// <summary>
        /// Also false when no row has that id, since nothing gets saved.
        /// </summary>
        bool Delete(int id);
        bool Update(T t);
        bool Update(Expression<Func<T, bool>> where, Expression<Func<T, T>> entity);
        List<T> GetModels(Expression<Func<T, bool>> whereLambda);
        T GetOne(int id);
        int GetNums(Expression<Func<T, bool>> whereLambda);
        /// <summary>
        /// pageIndex starts at 1; num is the total match count before paging.
        /// </summary>
        List<T> GetModelsByPage<type>(int pageSize, int pageIndex, bool isAsc, Expression<Func<T, type>> OrderByLambda, Expression<Func<T, bool>> WhereLambda, out int num);
        IEnumerable<T> SqlQuery(string sql);
    }
}
