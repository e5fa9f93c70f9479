/*
 * Serves infrared log records over HTTP. GetAll returns a filtered, paged list inside a
 * ResultModel. Download writes the matching records into an .xls workbook and streams it back as
 * an attachment. Each action builds a LINQ predicate in the same way: it starts from a date-window
 * comparison, appends clauses for alert level, site and device through And, and passes the result
 * to the service resolved from the container. GetAll gets its total from a second service call on
 * the same predicate. Download loads every match without paging and returns null if the workbook
 * cannot be built.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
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
    public class InfraredLogController : ApiController
    {
        /// <summary>
        /// Resolved from the container when the controller instance is created; both actions query
        /// through this one service.
        /// </summary>
        private IInfraredLogService infraredLogService = BLLContainer.Container.Resolve<IInfraredLogService>();

        [HttpPost]
        public ResultModel<List<InfraredLog>> GetAll(Model.Request.InfraredLogQuery request)
        {
            int total;
            ResultModel<List<InfraredLog>> ret = new ResultModel<List<InfraredLog>>();
            List<Model.Entity.InfraredLog> data = new List<Model.Entity.InfraredLog>();
            // Non-positive paging values fall back to page 1 and 1000 rows, so Current 0 with
            // PageSize -5 asks for page 1 of 1000.
            int page = (request.Current > 0) ? request.Current : 1;
            int pageSize = (request.PageSize > 0) ? request.PageSize : 1000;
            Expression<Func<Model.Entity.InfraredLog, int>> order = (c) => c.Id;
            Boolean isAsc = true;
            // With no usable range the window spans every representable date, and the strict
            // comparisons then exclude only values exactly at those extremes.
            DateTime? startTime = DateTime.MinValue;
            DateTime? endTime = DateTime.MaxValue;
            // The range is applied only with exactly two entries. Both must match the pattern
            // exactly; otherwise ParseExact throws here, before the try block, so the failure
            // leaves the action instead of producing code 201.
            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            }
            // Both bounds are exclusive, so a record stamped exactly at the start or end time is
            // not returned.
            Expression<Func<Model.Entity.InfraredLog, bool>> exp_query = (w => w.Dt > startTime && w.Dt < endTime);

            // Site 91 keeps only names containing the literal, and any other Site value keeps only
            // names without it, so the two result sets never overlap.
            if (request.Site == 91)
            {
                exp_query = exp_query.And(c => c.InfraredName.Contains("泾阳"));
            }
            else
            {
                exp_query = exp_query.And(c => !c.InfraredName.Contains("泾阳"));
            }
            // IsAlert works as a minimum: a request value of 1 keeps rows whose IsAlert is 1 or
            // higher.
            if (request.IsAlert != null)
            {
                exp_query = exp_query.And(c => c.IsAlert >= request.IsAlert);
            }
            // Device ids 3 and 4 each narrow by one character in the name; any other id adds no
            // name clause.
            if (request.DeviceId == 3)
            {
                exp_query = exp_query.And(c => c.InfraredName.Contains("南"));
            }
            if (request.DeviceId == 4)
            {
                exp_query = exp_query.And(c => c.InfraredName.Contains("北"));
            }
            try
            {

                data = infraredLogService.GetModelsByPage<int>(pageSize, page, isAsc, order, exp_query, out total).ToList();

            }
            catch (Exception ex)
            {
                // On failure the response carries code 201, the full exception text and an empty
                // data list, and the error is also logged.
                ret.code = 201;
                ret.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return ret;
            }

            ret.data = data;

            // This is a separate service call on the same predicate, independent of the page size
            // and number used above.
            ret.total = infraredLogService.GetNums(exp_query);


            return ret;
        }

        [HttpGet]
        public HttpResponseMessage Download([FromUri]Model.Request.DownQuery request)
        {
            List<Model.Entity.InfraredLog> dbdata = new List<Model.Entity.InfraredLog>();

            DateTime nowtime = System.DateTime.Now;
            // Without a range the export defaults to the start and end of the current day as
            // computed by TimeTool.
            DateTime? startTime = TimeTool.GetTimeStartByType("Today", nowtime);
            DateTime? endTime = TimeTool.GetTimeEndByType("Today", nowtime);

            if (request.DateRange != null)
            {
                // The range arrives as one comma-separated string and only its first two parts are
                // parsed; a string without a comma throws on the index, before the try block.
                startTime = DateTime.ParseExact(request.DateRange.Split(',')[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange.Split(',')[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            }
            Expression<Func<Model.Entity.InfraredLog, bool>> exp_query = (w => w.Dt > startTime && w.Dt < endTime);

            if (request.IsAlert != null)
            {
                exp_query = exp_query.And(c => c.IsAlert >= request.IsAlert);
            }
            if (request.DeviceId == 3)
            {
                exp_query = exp_query.And(c => c.InfraredName.Contains("南"));
            }
            if (request.DeviceId == 4)
            {
                exp_query = exp_query.And(c => c.InfraredName.Contains("北"));
            }
            try
            {
                // Unlike GetAll, there is no Site filter and no paging, so every matching row is
                // loaded into memory.
                dbdata = infraredLogService.GetModels(exp_query).ToList();
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("sheet");
                // Width is measured in 1/256 of a character, so 5120 makes column 6 about 20
                // characters wide.
                sheet.SetColumnWidth(6, 5120);
                IRow headerRow = sheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("设备名称");
                headerRow.CreateCell(1, CellType.String).SetCellValue("检测位置");
                headerRow.CreateCell(2, CellType.String).SetCellValue("检测值");
                headerRow.CreateCell(3, CellType.String).SetCellValue("阈值");
                headerRow.CreateCell(4, CellType.String).SetCellValue("是否报警");
                headerRow.CreateCell(5, CellType.String).SetCellValue("检测时间");
                headerRow.CreateCell(6, CellType.String).SetCellValue("图片");
                headerRow.CreateCell(7, CellType.String).SetCellValue("备注");

                int rowIndex = 1;
                foreach (var item in dbdata)
                {
                    // The header occupies row 0, so at most 65535 data rows are written. A further
                    // record would need row 65536 and ends the loop, keeping the sheet within the
                    // 65536-row .xls limit.
                    if (rowIndex > ushort.MaxValue)
                    {
                        break;
                    }

                    IRow rowTemp = sheet.CreateRow(rowIndex++);
                    // Height is measured in twips, so 1200 gives rows 60 points tall.
                    rowTemp.Height = 1200;
                    rowTemp.CreateCell(0, CellType.String).SetCellValue(item.InfraredName);
                    rowTemp.CreateCell(1, CellType.String).SetCellValue(item.InfraredPoint);
                    rowTemp.CreateCell(2, CellType.String).SetCellValue(item.Val);
                    rowTemp.CreateCell(3, CellType.String).SetCellValue(item.LimitMax);
                    // An IsAlert of 1 writes the first label; any other value, including 0 or 2,
                    // writes the second.
                    rowTemp.CreateCell(4, CellType.String).SetCellValue(item.IsAlert == 1 ? "正常" : "报警");
                    rowTemp.CreateCell(5, CellType.String).SetCellValue(item.Dt.ToString());

                    rowTemp.CreateCell(7, CellType.String).SetCellValue(item.Remark);


                }
                string fileName = "红外双视记录表.xls";
                MemoryStream ms = new MemoryStream();
                workbook.Write(ms);
                // The stream is rewound after Write so that StreamContent sends the workbook from
                // its first byte.
                ms.Seek(0, SeekOrigin.Begin);

                var result = new HttpResponseMessage(HttpStatusCode.OK);
                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel");
                // The file name is URL-encoded so its non-ASCII characters can be carried in the
                // header.
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = HttpUtility.UrlEncode(Path.GetFileName(fileName))
                };
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
            }
            // Reached only after a logged failure, so the caller gets null rather than a file.
            return null;
        }
    }
}
