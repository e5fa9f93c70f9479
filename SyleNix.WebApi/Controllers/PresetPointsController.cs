/*
 * Manages preset points: a paged, filtered listing plus add, delete and update actions that
 * forward straight to the service. `GetAll` first pages the points. It then loads every infrared
 * and methane record and, in memory, attaches a device name to each point by matching `DeviceId`.
 * `DeviceType` decides which table is searched. Failures become code 201 with the exception text,
 * and only `GetAll` also logs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Http;
using SyleNix.BLLContainer;
using SyleNix.Common;
using SyleNix.IBLL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.WebApi.Controllers
{
    public class PresetPointsController : ApiController
    {
        IPresetPointsService presetPointsService = Container.Resolve<IPresetPointsService>();
        IInfraredService infraredService = Container.Resolve<IInfraredService>();
        IMethaneService methaneService = Container.Resolve<IMethaneService>();

        [HttpPost]
        public ResultModel<List<PresetPointsRes>> GetAll(PresetPointsQuery request)
        {
            int totalCount;
            var result = new ResultModel<List<PresetPointsRes>>();
            var list = new List<PresetPoints>();
            var resp = new List<PresetPointsRes>();
            int current = request.Current > 0 ? request.Current : 1;//当前页
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;//页大小
            // Sorting is by the string `PointNo`, so the order is textual rather than numeric.
            Expression<Func<PresetPoints, string>> order = u => u.PointNo;
            bool isAsc = true;


            Expression<Func<PresetPoints, bool>> where = c => true;
            // Site 91 keeps only device ids 5 and 10. Any other site value, including an unset
            // one, keeps every device except those two.
            if (request.Site == 91)
            {
                where = where.And(c => c.DeviceId == 5 || c.DeviceId == 10);
            }
            else
            {
                where = where.And(c => c.DeviceId != 5 && c.DeviceId != 10);
            }

            // `Contains` gives a substring match, so "A1" also matches "XA12".
            if (request.PointNo != null)
            {
                where = where.And(c => c.PointNo.Contains(request.PointNo));
            }
            if (request.PointName != null)
            {
                where = where.And(c => c.PointName.Contains(request.PointName));
            }
            if (request.DeviceId != null)
            {
                where = where.And(c => c.DeviceId == request.DeviceId);
            }
            if (request.DeviceType != null)
            {
                where = where.And(c => c.DeviceType == request.DeviceType);
            }
            

            try
            {

                list = presetPointsService.GetModelsByPage(pageSize, current, isAsc, order, where, out totalCount).ToList();
                // Both tables are read in full on every call. Names are then looked up in memory,
                // not joined in the query.
                var infraredResult = infraredService.GetModels(x => true).ToList();
                var methaneResult = methaneService.GetModels(x => true).ToList();

                foreach (var item in list)
                {
                    var model = new PresetPointsRes
                    {
                        Id = item.Id,
                        DeviceId = (int)item.DeviceId,
                        PointNo = item.PointNo,
                        PointName = item.PointName,
                        LimitMax = item.LimitMax,
                        Axis3D = item.Axis3D,
                        DeviceType = (int)item.DeviceType

                    };
                    // `DeviceType` 1 looks up the infrared name, and every other type looks up the
                    // methane name. No matching id leaves `DeviceName` null through `?.`.
                    if (model.DeviceType == 1)
                    {
                        model.DeviceName = infraredResult.Where(x => x.Id == model.DeviceId).FirstOrDefault()?.InfraredName;
                    }
                    else
                    {
                        model.DeviceName = methaneResult.Where(x => x.Id == model.DeviceId).FirstOrDefault()?.MethaneName;
                    }
                    resp.Add(model);

                }

            }
            catch (Exception ex)
            {
                result.code = 201;
                result.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = resp;
            // `totalCount` covers all pages that match the filter, while `resp` holds only the
            // current page.
            result.total = totalCount;
            return result;
        }


        [HttpPost]
        public ResultModel Add(PresetPoints model)
        {

            var result = new ResultModel();
            try
            {
                presetPointsService.Add(model);
            }
            catch (Exception ex)
            {
                // The add error is returned to the caller but not logged.
                result.code = 201;
                result.msg = ex.ToString();
            }

            return result;
        }

        [HttpPost]
        public ResultModel Delete(QueryByID request)
        {
            var result = new ResultModel();
            try
            {
                presetPointsService.Delete(request.Id);
            }
            catch (Exception ex)
            {
                // The delete error is returned to the caller but not logged.
                result.code = 201;
                result.msg = ex.ToString();
            }

            return result;
        }

        [HttpPost]
        public ResultModel Update(PresetPoints model)
        {

            var result = new ResultModel();
            try
            {
                presetPointsService.Update(model);
            }
            catch (Exception ex)
            {
                // The update error is returned to the caller but not logged.
                result.code = 201;
                result.msg = ex.ToString();
            }

            return result;
        }

    }
}
