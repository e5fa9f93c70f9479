/*
 * Response envelope: the base sets code 200 and a success message, and the generic form adds a
 * data payload, a total that starts at 1 and a role list.
 */
using System.Collections.Generic;

namespace SyleNix.Model.Response
{
    /// <summary>
    /// 通一返回结果类
    /// </summary>
    public class ResultModel
    {
        public string msg { get; set; }

        public int code { get; set; }

        public ResultModel()
        {
            code = 200;
            msg = "操作成功";
        }
    }

    /// <summary>
    /// 通一返回结果类
    /// </summary>

    public class ResultModel<T> : ResultModel
    {
        public T data { get; set; }
        public int total { get; set; }
        public List<string> role { get; set; }

        public ResultModel()
        {
            code = 200;
            msg = "操作成功";
            // Total starts at 1, so a paged reply has to overwrite it with the real count or it
            // reports one row.
            total = 1;
        }
    }
}
