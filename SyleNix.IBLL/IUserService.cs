using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.IBLL
{
    /// <summary>
    /// The service container maps this to UserService, which adds a login check.
    /// </summary>
    public interface IUserService : IBaseService<User>
    {
        /// <summary>
        /// 校验登录
        /// </summary>
        ResultModel<string> Check(LoginReq req);
    }
}
