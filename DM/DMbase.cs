using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Infrastructure;
namespace DM
{
    public class DMbase
    {
        protected System.Data.Entity.DbContext db;//不用在进行封装了

        public DMbase(System.Data.Entity.DbContext db)
        {
            this.db = db;
        }

        /// <summary>
        /// 基本方法-通过条件查找数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public virtual T FindOne<T>(T entity, Func<T, bool> expression) where T : class, new()
        {
            // The condition is a Func, not an Expression, so it is applied in memory to rows read
            // from the table rather than translated to SQL. Returns null when nothing matches.
            return db.Set<T>().FirstOrDefault(expression);
        }

        /// <summary>
        /// 基本方法-加载所有数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <returns></returns>
        /// virtual表示虚方法，可以在子类被重写
        public virtual IQueryable<T> FindAll<T>(T entity) where T : class, new()
        {
            // No query runs until the result is enumerated, and that must happen while the context
            // is alive.
            return db.Set<T>();
        }

        /// <summary>
        /// 基本方法-插入数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entities"></param>
        /// params 表示不定参数
        public virtual void Insert<T>(params T[] entities) where T : class, new()
        {
            // Null or empty input does nothing. Added entities are only tracked until Commit.
            if (entities != null && entities.Length > 0)
            {
                System.Data.Entity.DbSet<T> db_set = db.Set<T>();
                foreach (T en in entities)
                {
                    db_set.Add(en);
                }
            }
        }

        /// <summary>
        /// 基本方法-删除数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entities"></param>
        public virtual void Delete<T>(params T[] entities) where T : class, new()
        {
            if (entities != null && entities.Length > 0)
            {
                System.Data.Entity.DbSet<T> db_set = db.Set<T>();
                foreach (T en in entities)
                {
                    // An entity that this context does not track yet is attached first, so Remove accepts it.
                    if (db.Entry(en).State == System.Data.Entity.EntityState.Detached) db_set.Attach(en);
                    db_set.Remove(en);
                }
            }
        }

        /// <summary>
        /// 基本方法-保存到数据库
        /// </summary>
        public void Commit()
        {
            // Writes every pending add, remove and tracked edit in one call.
            db.SaveChanges();
        }
    }
}
