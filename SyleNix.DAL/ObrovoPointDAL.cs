using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    /// <summary>
    /// ObrovoPoint data access; all operations come from BaseDAL.
    /// </summary>
    public class ObrovoPointDAL : BaseDAL<ObrovoPoint>, IObrovoPointDAL
    {
    }
}
