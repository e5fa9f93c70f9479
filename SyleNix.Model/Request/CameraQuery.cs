/*
 * Paged camera filter by code, name, IP and area strings.
 */
namespace SyleNix.Model.Request
{
    public class CameraQuery : BaseQuery
    {
        public string CameraCode { get; set; }
        public string CameraName { get; set; }
        public string CameraIp { get; set; }
        public string Area { get; set; }
    }
}
