using SyleNix.Model.Entity;

namespace SyleNix.IDAL
{
    /// <summary>
    /// The DAL container maps this to FireaLertDAL; no members beyond IBaseDAL.
    /// </summary>
    public interface IFireaLertDAL : IBaseDAL<FireaLert>
    {
    }
}
