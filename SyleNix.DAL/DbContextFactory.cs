/*
 * Hands out one SyleNixEntities context per logical call context. It creates the context and
 * stores it under the key "DbContext" on the first request, so later callers reuse that same
 * instance.
 */
using System.Runtime.Remoting.Messaging;
using System.Data.Entity;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class DbContextFactory
    {
        public static DbContext Create()
        {
            //确保整个线程内都只有一个上下文对象
            DbContext dbContext = CallContext.GetData("DbContext") as DbContext;
            if (dbContext==null)
            {
                dbContext = new SyleNixEntities();
                CallContext.SetData("DbContext", dbContext);

            }
            return dbContext;
        }
    }
}
