using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to ObrovoPointDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IObrovoPointDAL : IBaseDAL<ObrovoPoint>
    {
    }
}
