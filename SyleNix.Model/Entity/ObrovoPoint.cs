/*
 * Named point record with two 3D axis values stored as strings, an area and a nullable integer
 * type.
 */
namespace SyleNix.Model.Entity
{
    public class ObrovoPoint : BaseEntity
    {
        public string PointNumber { get; set; }
        public string PointName { get; set; }

        public string A_Axis3D { get; set; }

        public string B_Axis3D { get; set; }

        public string Area { get; set; }
        public int? Type { get; set; }
    }
}
