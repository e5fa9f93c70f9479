/*
 * Returns live values for configured points. It loads every Points record, optionally narrows them
 * to the requested Ids, and reads each point's current value through ModbusTool using its Address
 * and Type. Each value goes back with its unit and limits, and exceptions are left to the
 * WebApiExceptionFilter attribute.
 */
namespace SyleNix.WebApi.Controllers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Http;
    using Common;
    using Model.Entity;
    using Model.Request;
    using Model.Response;
    using SyleNix.BLLContainer;
    using SyleNix.IBLL;
    using SyleNix.WebApi.Filter;

    [WebApiExceptionFilter]
    public class PksInfoController : ApiController
    {
        private IPointsService pointsService = Container.Resolve<IPointsService>();

        /// <summary>
        /// 获取点位实时值
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<RealValueRes>> GetRealValue(RealValueReq request)
        {
            var result = new ResultModel<List<RealValueRes>>();
            List<RealValueRes> resList = new List<RealValueRes>();
            // The Id filter runs in memory after all points are loaded; null Ids return every
            // point, and an empty list returns none.
            List<Points> points = pointsService.GetModels(x => true);
            if (request.Ids != null)
            {
                points = points.FindAll(x => request.Ids.Contains(x.Id));
            }
            
            foreach (var item in points)
            {
                RealValueRes resval = new RealValueRes
                {
                    Id = item.Id,
                    Value = System.Math.Round(ModbusTool.ReadFloat2(item.Address, item.Type.Value), 2),
                    Unit = item.Unit,
                    LimitMax = System.Convert.ToDouble(item.LimitMax),
                    LimitMin = System.Convert.ToDouble(item.LimitMin),
                };
                resList.Add(resval);
            }

            result.data = resList;
            return result;
        }

    }
}
