using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// Not registered as a DbSet in SyleNixEntities.
    /// </summary>
    [Serializable]
    public class Pksinfo : BaseEntity
    {
        public DateTime CreateTime { get; set; }

        public string Point { get; set; }

        public string Val { get; set; }
    }
}
