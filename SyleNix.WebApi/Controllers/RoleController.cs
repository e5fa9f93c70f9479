/*
 * Exposes role CRUD. A role's permissions are stored as one comma-joined string in `Role.Power`
 * and exchanged with callers as a list of strings in `RoleAdd`. `GetAll` splits the string, and
 * `Add` and `Update` join the list back. Only `GetAll` catches exceptions, turning them into code
 * 201. The other three actions let service errors propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Web;
using System.Web.Http;
using SyleNix.BLLContainer;
using SyleNix.Common;
using SyleNix.IBLL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.WebApi.Controllers
{
    public class RoleController : ApiController
    {
        IRoleService roleService = Container.Resolve<IRoleService>();

        [HttpPost]
        public ResultModel<List<RoleAdd>> GetAll(BaseQuery request)
        {
            int totalCount;
            var result = new ResultModel<List<RoleAdd>>();
            var roleList = new List<RoleAdd>();
            int current = request.Current > 0 ? request.Current : 1;//当前页
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;//页大小
            Expression<Func<Role, int>> order = u => u.Id;
            bool isAsc = true;

            Expression<Func<Role, bool>> where = c => true;
            try
            {
                var list = roleService.GetModelsByPage(pageSize, current, isAsc, order, where, out totalCount).ToList();
                // When the filter matches nothing, the response carries an empty list with total
                // 0.
                if (list != null && totalCount > 0)
                {
                    var newList = list.Select(m =>
                    {
                        RoleAdd model = new RoleAdd();
                        model.Id = m.Id;
                        // `Split` turns "read,write" into ["read","write"], and an empty string
                        // into [""]. A null `Power` throws inside the try, because `ToList` runs
                        // the projection there.
                        model.Power = new List<string>(m.Power.Split(','));
                        model.RoleCode = m.RoleCode;
                        model.RoleName = m.RoleName;
                        model.Remark = m.Remark;
                        return model;
                    });
                    roleList = newList.ToList();
                }

            }
            catch (Exception ex)
            {
                result.code = 201;
                // Unlike the other controllers, only `ex.Message` is returned here, not the full
                // `ToString()` text.
                result.msg = ex.Message;
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = roleList;
            result.total = totalCount;
            return result;
        }

        [HttpPost]
        public ResultModel Add(RoleAdd model)
        {
            // No `Id` is set, so the new role's id is left to the service. A null `Power` list
            // throws before anything is saved.
            var role = new Role
            {
                RoleCode = model.RoleCode,
                RoleName = model.RoleName,
                Remark = model.Remark,
                Power = string.Join(",", model.Power.ToArray())
            };
            var result = new ResultModel();
            roleService.Add(role);
            return result;
        }

        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            roleService.Delete(request.Id);
            return result;
        }


        [HttpPost]
        public ResultModel Update(RoleAdd model)
        {

            var result = new ResultModel();
            // `Id` is copied across so the service can find the existing role. `Power` is
            // re-joined the same way as in `Add`.
            var role = new Role
            {
                Id= model.Id,
                RoleCode = model.RoleCode,
                RoleName = model.RoleName,
                Remark = model.Remark,
                Power = string.Join(",", model.Power.ToArray())
            };
            roleService.Update(role);
            return result;
        }
    }
}
