/*
 * CheckCamera data access; every operation is inherited from BaseDAL<CheckCamera>.
 */
using SyleNix.Model.Entity;
using SyleNix.IDAL;
using SyleNix.Model;
using System.Data.Entity;

namespace SyleNix.DAL
{
    public class CheckCameraDAL : BaseDAL<CheckCamera>, ICheckCameraDAL
    {
    }
}
