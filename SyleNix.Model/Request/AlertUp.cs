/*
 * Update request naming an alert by Id and Type, with remark text.
 */
namespace SyleNix.Model.Request
{
    public class AlertUp
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public string Remark { get; set; }
    }
}
