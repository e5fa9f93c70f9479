using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to PollingDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IPollingDAL : IBaseDAL<Polling>
    {
    }
}
