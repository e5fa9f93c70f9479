/*
 * Request carrying only an integer Id, which is 0 when not set.
 */
namespace SyleNix.Model.Request
{
    public class QueryByID
    {
        public int Id { get; set; }
    }
}
