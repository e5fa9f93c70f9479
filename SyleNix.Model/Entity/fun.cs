using System;

namespace SyleNix.Model.Entity
{
    /// <summary>
    /// Not registered as a DbSet in SyleNixEntities.
    /// </summary>
    [Serializable]
    public class fun : BaseEntity
    {
        public string FunCode { get; set; }

        public string FunName { get; set; }
    }
}
