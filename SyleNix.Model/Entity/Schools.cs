/*
 * Minimal school record holding only a name besides its Id.
 */
namespace SyleNix.Model.Entity
{
    public class Schools : BaseEntity
    {
        public string Name { get; set; }
    }
}
