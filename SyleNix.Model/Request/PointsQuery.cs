/*
 * Paged points filter by parameter text and an optional polling flag.
 */
namespace SyleNix.Model.Request
{
    public class PointsQuery : BaseQuery
    {
        public string Parameter { get; set; }

        public int? IsPolling { get; set; }
    }
}
