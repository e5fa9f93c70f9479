/*
 * FireaLert data access; every operation is inherited from BaseDAL<FireaLert>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;

namespace SyleNix.DAL
{
    public class FireaLertDAL : BaseDAL<FireaLert>, IFireaLertDAL
    {
    }
}
