using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SyleNix.IDAL;

namespace SyleNix.BLL
{
  public  abstract class BaseService<T> where T : class, new()
    {
        
        public IBaseDAL<T> Dal;
        public abstract void SetDal();

        public BaseService()
        {
            SetDal();
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool Add(T t)
        {
            Dal.Add(t);
            return Dal.SaveChanges();
        }

        /// <summary>
        /// 根据id删除一条记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            Dal.Delete(id);
            return Dal.SaveChanges();
        }

        /// <summary>
        /// 根据一个对象修改一条记录
        /// </summary>
        public bool Update(T t)
        {
            Dal.Update(t);
            return Dal.SaveChanges();
        }

        /// <summary>
        /// 按条件修改
        /// </summary>
        /// <param name="where"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(Expression<Func<T, bool>> where, Expression<Func<T, T>> entity)
        {
            Dal.Update(where, entity);
            return Dal.SaveChanges();
        }

        /// <summary>
        /// 根据条表达式查找一组记录
        /// </summary>
        /// <param name="whereLambda"></param>
        /// <returns></returns>
        public List<T> GetModels(Expression<Func<T, bool>> whereLambda)
        {
            return Dal.GetModels(whereLambda);
        }

        /// <summary>
        /// 根据id查找
        /// </summary>
        public T GetOne(int id)
        {
            return Dal.GetOne(id);
        }

        /// <summary>
        /// 查询满足条件的个数
        /// </summary>
        /// <param name="whereLambda"></param>
        /// <returns></returns>
        public int GetNums(Expression<Func<T, bool>> whereLambda)
        {
            return Dal.GetNums(whereLambda);
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <typeparam name="type">排序字段类型</typeparam>
        /// <param name="pageSize">每页个数</param>
        /// <param name="pageIndex">第几页</param>
        /// <param name="isAsc">是否是升序 </param>
        /// <param name="OrderByLambda">排序字段</param>
        /// <param name="WhereLambda">查询条件</param>
        /// <param name="num">满足条件的总个数</param>
        /// <returns></returns>
        public List<T> GetModelsByPage<type>(int pageSize, int pageIndex, bool isAsc,
        Expression<Func<T, type>> OrderByLambda, Expression<Func<T, bool>> WhereLambda, out int num)
        {
            return Dal.GetModelsByPage<type>(pageSize, pageIndex, isAsc, OrderByLambda, WhereLambda, out num);
        }

        /// <summary>
        /// 执行sql语句 实体中的字段要与查询的结果集中的名一致，不然会报错
        /// 例如：select id,arrivalname as ArrivalName,arrivalnum as ArrivalNum from tb_Arrival
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public IEnumerable<T> SqlQuery(string sql)
        {
            return Dal.SqlQuery(sql);
        }
    }
}
