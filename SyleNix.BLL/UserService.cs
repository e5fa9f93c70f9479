/*
 * Verifies login credentials and, on success, returns the user name plus the role's
 * comma-separated permissions. Check reads users through UserDAL, matches the name, compares an
 * MD5 hash of the given password, then looks up the role through RoleDAL. Both DAL objects come
 * from Container, and Dal points at UserDAL for the inherited operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyleNix.Common;
using SyleNix.DALContainer;
using SyleNix.IBLL;
using SyleNix.IDAL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.BLL
{
    public class UserService : BaseService<User>, IUserService
    {
        private IUserDAL UserDAL = Container.Resolve<IUserDAL>();
        private IRoleDAL RoleDAL = Container.Resolve<IRoleDAL>();
        public override void SetDal()
        {
            Dal = UserDAL;
        }

        /// <summary>
        /// 校验登录
        /// </summary>
        /// <param name="req">请求参数</param>
        /// <returns></returns>
        public ResultModel<string> Check(LoginReq req)
        {
            ResultModel<string> result =new ResultModel<string>();
            List<User> list = UserDAL.GetModels(x => true);
            List<User> ulist = new List<User>();
            foreach (User item in list)
            {
                // Exact, case-sensitive string match, applied in memory to the full user list.
                if (item.UserName==req.LoginName)
                {
                    ulist.Add(item);
                }
            }
            if (ulist.Count>0)
            {
                // When several users share the name, only the first one is checked.
                User user = ulist.First<User>();
                // The stored PassWord must equal the hash string exactly, including letter case.
                if (Md5Tool.MD5Encrypt(req.LoginPwd) == user.PassWord)
                {

                    Role role = RoleDAL.GetModels(x => x.Id == user.RoleId).FirstOrDefault();
                    if (role != null)
                    {
                        // A Power of "view,edit" gives ["view","edit"]; with no matching role,
                        // result.role is left untouched.
                        result.role = new List<string>(role.Power.Split(','));
                    }
                    result.data = user.UserName;

                }
                else
                {
                    // Both failures use code 201; on success, code keeps whatever value
                    // ResultModel starts with.
                    result.code = 201;
                    result.msg = "登录密码错误";
                }
            }
            else
            {
                result.code = 201;
                result.msg = "暂无该用户";
            }
            return result;
        }
    }
}
