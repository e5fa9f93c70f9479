using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to PollingSetDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IPollingSetDAL : IBaseDAL<PollingSet>
    {
    }
}
