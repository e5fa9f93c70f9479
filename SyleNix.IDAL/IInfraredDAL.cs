using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// Mapped to InfraredDAL, whose operations all come from BaseDAL.
    /// </summary>
    public interface IInfraredDAL : IBaseDAL<Infrared>
    {
    }
}
