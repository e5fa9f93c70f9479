/*
 * Returns every row of the pollingnum table as Device objects. It runs raw SQL through DbHelperSQL
 * and maps columns onto properties by reflection.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Http;

using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;
using SyleNix.Common;
using SyleNix.BLLContainer;
using SyleNix.IBLL;
using System.Linq.Expressions;
using System.Data;
using System.Reflection;

namespace SyleNix.WebApi.Controllers
{
    public class DeviceController : ApiController
    {
        [HttpPost]
        public ResultModel<List<Device>> GetAll()
        {
            var result = new ResultModel<List<Device>>();
           
            string sql = "SELECT * FROM pollingnum";
           
            DataTable dt = DbHelperSQL.fsQuery(sql);
            List<Device> matchList = GetEntityFromDataTable<Device>(dt);
            result.data = matchList;
            return result;
        }

        /// <summary>
        /// Creates one T per row through its parameterless constructor and copies each column whose
        /// name matches a public property. An empty table yields an empty list.
        /// </summary>
        public static List<T> GetEntityFromDataTable<T>(DataTable sourceDT) where T : class
        {
            List<T> Tlist = new List<T>();
            var t = typeof(T);
            foreach (DataRow dr in sourceDT.Rows)
            {
                var o = Activator.CreateInstance(t);
                foreach (PropertyInfo propertyInfo in t.GetProperties())
                {
                    // A failure on a single property, such as a missing column or a value that
                    // does not convert, is swallowed. That property keeps its default and the row
                    // is still added.
                    try
                    {
                        propertyInfo.SetValue(o, dr[propertyInfo.Name], null);
                    }
                    catch (Exception)
                    {

                    }
                }
                Tlist.Add(o as T);
            }
            return Tlist;
        }
    }
}
