/*
 * Paged user filter by user code and user name.
 */
namespace SyleNix.Model.Request
{
    public class UserQuery : BaseQuery
    {
        public string UserCode { get; set; }
        public string UserName { get; set; }
    }
}
