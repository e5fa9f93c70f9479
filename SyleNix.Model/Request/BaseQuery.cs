/*
 * Paging base: Current starts at 1, while PageSize stays 0 unless set.
 */
namespace SyleNix.Model.Request
{
    public class BaseQuery
    {
        public BaseQuery()
        {
            Current = 1;
        }
        public int Current { get; set; }
        public int PageSize { get; set; }
        public int? Site { get; set; }
    }
}
