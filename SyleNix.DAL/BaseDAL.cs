/*
 * Generic data access over an Entity Framework DbContext for entities derived from BaseEntity,
 * matched by their integer Id. Add, Delete and the single-entity Update only stage changes in the
 * context shared through DbContextFactory. Nothing is written until SaveChanges is called. The
 * bulk Update writes at once through Z.EntityFramework.Plus. GetModels and GetModelsByPage open
 * and dispose their own SyleNixEntities, so they cannot see changes that are staged but not yet
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SyleNix.Model;
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using System.Data.Entity;
using System.Collections;

using System.Data.Entity.Migrations;
using Z.EntityFramework.Plus;

namespace SyleNix.DAL
{
    public class BaseDAL<T> where T:BaseEntity,new ()
    {
        //EF上下文
        private DbContext dbContext = DbContextFactory.Create();
        #region 保存
        /// <summary>
        /// 将指定的实体标记为“添加”，以便将其插入到数据库中。
        /// </summary>
        /// <param name="t"></param>
        public void Add(T t)
        {
            // Only marks the entity as added; the insert happens in SaveChanges.
            dbContext.Set<T>().Add(t);

        } 
        #endregion

        #region 删除
        public void Delete(int id)
        {
            // If no row has this id, there is nothing to remove.
            T t = dbContext.Set<T>().FirstOrDefault(x => x.Id == id);
            if (t != null)
            {
                // Marks the row for deletion; it is removed only when SaveChanges runs.
                dbContext.Set<T>().Remove(t);
            }
        }
        #endregion

        #region 修改
        public void Update(T t)
        {
            //修改 两个参数 1个集合 1个对象
            dbContext.Set<T>().AddOrUpdate(t);//如果在上下文的EF底层 集合中找到对象 就执行修改 ，如果没有找到就执行添加
        }

        /// <summary>
        /// 使用指定对象，批量更新
        /// </summary>
        /// <param name="where"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Update(Expression<Func<T,bool>> where,Expression<Func<T,T>> entity)
        {
            // Runs one UPDATE statement on the database straight away, without loading the
            // entities, and returns how many rows it changed.
            int result = dbContext.Set<T>().Where(where).Update(entity);

            // If no row matches the filter, the count is 0 and the method returns false.
            return result > 0;
        }
        #endregion

        #region 根据指定Id查询实体
        public T GetOne(int id)
        {
            // Returns null when no row has this id.
            return dbContext.Set<T>().FirstOrDefault(x => x.Id == id);

        }
        #endregion

        //查询
        public List<T> GetModels(Expression<Func<T, bool>> whereLambda)
        {
            using (DbContext dc = new SyleNixEntities())
            {
                return dc.Set<T>().Where(whereLambda).ToList();
            }
        }

        public List<T> GetModelsByPage<type>(int pageSize, int pageIndex, Boolean isAsc, Expression<Func<T, type>> OrderByLambda, Expression<Func<T, Boolean>> WhereLambda, out int num)
        {   //Lambda并不是要写在Where的后面  需要放在Where中间去Where((预留的参数) =>自己要写的代码) type是不确定的类型可能是int也可能是string是一个扩展性非常好的方法
            using (DbContext db = new SyleNixEntities())
            {
                //区分是升序还是降序
                //做到可扩展是升序是降序都会用到条件 WhereLambda(在前面加一些筛选条件)
                if (isAsc)
                {
                    //升序时的查询
                    var list = db.Set<T>().Where(WhereLambda);//在把WhereLambda传进去
                    // Counts all matching rows before paging, so num is the grand total that
                    // callers use to work out the number of pages.
                    num = list.Count();//将判断写入一起 做到不必每次单独写
                    // pageIndex starts at 1. With pageSize 10 and pageIndex 3, the query skips 20
                    // rows and returns rows 21 to 30.
                    return list.OrderBy(OrderByLambda).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
                }
                else
                {
                    //降序时的查询
                    var list = db.Set<T>().Where(WhereLambda);//在把WhereLambda传进去
                    num = list.Count();//将判断写入一起 做到不必每次单独写
                    return list.OrderByDescending(OrderByLambda).Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();

                }
            }
        }

        public int GetNums(Expression<Func<T, bool>> WhereLambda)
        {//写where为的是传入查询条件 例如按姓名查询 
            return dbContext.Set<T>().Where(WhereLambda).Count();

        }

        public IEnumerable<T> SqlQuery(string sql)
        {
            // The query runs only when the result is enumerated, and it runs on the shared
            // context.
            return dbContext.Database.SqlQuery<T>(sql);
        }

        public bool SaveChanges()
        {
            // Returns false when no changes were pending, because zero entries were written.
            return dbContext.SaveChanges() > 0;
        }
    }
}
