using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to PointsDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IPointsDAL : IBaseDAL<Points>
    {
    }
}
