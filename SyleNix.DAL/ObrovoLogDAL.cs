using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    /// <summary>
    /// ObrovoLog data access; all operations come from BaseDAL.
    /// </summary>
    public class ObrovoLogDAL : BaseDAL<ObrovoLog>, IObrovoLogDAL
    {
    }
}
