using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SyleNix.IDAL
{
    /// <summary>
    /// 数据访问基础接口，BaseDAL 的公开成员
    /// </summary>
    public interface IBaseDAL<T> where T : class, new()
    {
        /// <summary>
        /// Add, Delete and Update(T) only stage changes. Nothing is written until SaveChanges,
        /// which is true when rows were written.
        /// </summary>
        void Add(T t);
        void Delete(int id);
        void Update(T t);
        bool Update(Expression<Func<T, bool>> where, Expression<Func<T, T>> entity);
        T GetOne(int id);
        List<T> GetModels(Expression<Func<T, bool>> whereLambda);
        List<T> GetModelsByPage<type>(int pageSize, int pageIndex, bool isAsc, Expression<Func<T, type>> OrderByLambda, Expression<Func<T, bool>> WhereLambda, out int num);
        int GetNums(Expression<Func<T, bool>> WhereLambda);
        IEnumerable<T> SqlQuery(string sql);
        bool SaveChanges();
    }
}
