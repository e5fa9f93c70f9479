using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to MethaneLogDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IMethaneLogDAL : IBaseDAL<MethaneLog>
    {
    }
}
