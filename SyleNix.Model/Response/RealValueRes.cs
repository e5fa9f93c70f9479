/*
 * Numeric reading reply: the value and both limits are doubles, unlike the string limits stored in
 * the entities.
 */
namespace SyleNix.Model.Response
{
    public class RealValueRes
    {
        public int Id { get; set; }
        public double Value { get; set; }
        public string Unit { get; set; }
        public double LimitMax { get; set; }
        public double LimitMin { get; set; }
    }
}
