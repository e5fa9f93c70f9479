namespace SyleNix.Model.Request
{
    public class ObrovoPointQuery : BaseQuery
    {
        /// <summary>
        /// Matched against ObrovoPoint.Type.
        /// </summary>
        public int? Type { get; set; }
    }
}
