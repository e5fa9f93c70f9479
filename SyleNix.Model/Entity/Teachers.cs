/*
 * Teacher record whose SchoolID is a plain int with no navigation property.
 */
namespace SyleNix.Model.Entity
{
    public class Teachers : BaseEntity
    {
        public string Name { get; set; }
        public int SchoolID { get; set; }
    }
}
