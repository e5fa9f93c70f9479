/*
 * Paged filter carrying a single point string.
 */
namespace SyleNix.Model.Request
{
    public class CheckCameraQuery : BaseQuery
    {
        public string Point { get; set; }
    }
}
