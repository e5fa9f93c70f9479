/*
 * Shared base that gives each entity an integer Id marked as the primary key.
 */
using System.ComponentModel.DataAnnotations;

namespace SyleNix.Model.Entity
{
    public abstract class BaseEntity
    {
        [Key]
        public int Id { get; set; }
    }
}
