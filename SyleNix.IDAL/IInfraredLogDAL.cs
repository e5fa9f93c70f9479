using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// Mapped to InfraredLogDAL, whose operations all come from BaseDAL.
    /// </summary>
    public interface IInfraredLogDAL : IBaseDAL<InfraredLog>
    {
    }
}
