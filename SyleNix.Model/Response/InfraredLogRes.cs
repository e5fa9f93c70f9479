/*
 * Infrared log response shape; both times are strings and IsAlert is a non-nullable int, so a null
 * alert flag on the entity needs a value when mapped.
 */
namespace SyleNix.Model.Response
{
    public class InfraredLogRes
    {
        public string InfraredName { get; set; }
        public string InfraredPoint { get; set; }
        public string Val { get; set; }
        public int IsAlert { get; set; }
        public string LimitMax { get; set; }
        public string Dt { get; set; }
        public string StartTime { get; set; }
        public string ImgUrl { get; set; }
    }
}
