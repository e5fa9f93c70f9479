/*
 * Serves alert records in two ways: GetAll returns a filtered, paged result, and Download returns
 * a filtered set as an .xls workbook built with NPOI. Both actions build a predicate that bounds
 * Dt by a time window, then add optional camera filters. Camera code is matched by substring,
 * while id and name must match exactly. The service is resolved once per controller instance and
 * shared by both actions.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Web.Http;
using SyleNix.BLLContainer;
using SyleNix.Common;
using SyleNix.IBLL;
using SyleNix.Model.Entity;
using SyleNix.Model.Request;
using SyleNix.Model.Response;

namespace SyleNix.WebApi.Controllers
{
    public class FireaLertController : ApiController
    {
        IFireaLertService fireaLertService = Container.Resolve<IFireaLertService>();
        [HttpPost]
        public ResultModel<List<FireaLert>> GetAll(FireaLertQuery request)
        {
            var result = new ResultModel<List<FireaLert>>();
            var list = new List<FireaLert>();
            var current = request.Current > 0 ? request.Current : 1;
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            Expression<Func<FireaLert, int>> order = c => c.Id;
            bool isAsc = true;
            // Without a range, the window spans all representable dates. Because the comparisons
            // are strict, a record stamped exactly at either bound is excluded.
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            // The range is used only when exactly two strings are sent, each in yyyy-MM-dd
            // HH:mm:ss form. ParseExact throws on any other form, and that throw happens outside
            // the try below.
            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }
            Expression<Func<FireaLert, bool>> expression = w => w.Dt > startTime && w.Dt < endTime;
            if (request.CameraCode != null)
            {
                expression = expression.And(c => c.CameraCode.Contains(request.CameraCode));
            }
            if (request.CameraId!=null)
            {
                expression = expression.And(c => c.CameraId==request.CameraId);
            }
            if (request.CameraName != null)
            {
                expression = expression.And(c => c.CameraName ==request.CameraName);
            }
            int total;
            try
            {
                list = fireaLertService.GetModelsByPage(pageSize, current, isAsc, order, expression, out total).ToList();
            }
            catch (Exception ex)
            {
                // Errors come back as code 201 with the exception message and no data.
                result.code = 201;
                result.msg = ex.Message;
                LogHelper.WriteLog(System.Reflection.MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);

                return result;
            }
            result.data = list;
            // The total is recounted with the same predicate rather than taken from the out value.
            result.total = fireaLertService.GetNums(expression);
            return result;
        }
        [HttpGet]
        public HttpResponseMessage Download([FromUri]DownQuery request)
        {
            var matchList = new List<FireaLert>();
            var time = DateTime.Now;
            // With no DateRange, the window comes from TimeTool using the "Year" type around the
            // current time.
            var startTime = TimeTool.GetTimeStartByType("Year", time);

            var endTime = TimeTool.GetTimeEndByType("Year", time);
            if (request.DateRange!=null)
            {
                // DateRange arrives as one query-string value with the two timestamps separated by
                // a comma. Fewer than two parts makes the index throw, and this happens before the
                // try.
                startTime = DateTime.ParseExact(request.DateRange.Split(',')[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                 endTime =DateTime.ParseExact(request.DateRange.Split(',')[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }
            Expression<Func<FireaLert, bool>> expression = w => w.Dt >startTime && w.Dt < endTime;
            if (request.CameraCode != null)
            {
                expression = expression.And(c => c.CameraCode.Contains(request.CameraCode));
            }
            if (request.CameraId != null)
            {
                expression = expression.And(c => c.CameraId == request.CameraId);
            }
            if (request.CameraName != null)
            {
                expression = expression.And(c => c.CameraName == request.CameraName);
            }
            try
            {
                // Unlike GetAll, this reads every matching record without paging.
                matchList = fireaLertService.GetModels(expression).ToList();

                HSSFWorkbook book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet("sheet");
                // Column widths are in 1/256 of a character, so 256 * 20 makes column 6 twenty
                // characters wide.
                sheet.SetColumnWidth(6, 256 * 20);

                IRow headerRow = sheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("设备名称");
                headerRow.CreateCell(1, CellType.String).SetCellValue("是否报警");
                headerRow.CreateCell(2, CellType.String).SetCellValue("检测时间");
                headerRow.CreateCell(3, CellType.String).SetCellValue("图片");
                headerRow.CreateCell(4, CellType.String).SetCellValue("备注");
                int rowIndex = 1;
                foreach (var match in matchList)
                {
                    // Stops once the index passes 65535, the last row index an .xls sheet allows.
                    // With the header at row 0, at most 65535 data rows are written.
                    if (rowIndex > ushort.MaxValue)
                    {
                        break;
                    }

                    IRow row = sheet.CreateRow(rowIndex++);
                    // Row height is in twentieths of a point, so 60 * 20 gives 60-point rows.
                    row.Height = 60 * 20;
                    row.CreateCell(0, CellType.String).SetCellValue(match.CameraName);
                    // An IsAlert of 1 gets the first label, and any other value gets the second.
                    row.CreateCell(1, CellType.String).SetCellValue(match.IsAlert==1?"正常":"报警");
                   
                    row.CreateCell(2, CellType.String).SetCellValue(match.Dt.ToString());
                 
                    row.CreateCell(4, CellType.String).SetCellValue(match.Remark);
                
                }
                string fileName = "变频间记录表.xls";
                var ms = new System.IO.MemoryStream();
                book.Write(ms);
                // Rewinds the stream so the response is read from the start rather than from the
                // end position left by Write.
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                var result = new HttpResponseMessage(System.Net.HttpStatusCode.OK);

                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/vnd.ms-excel");
                // The file name is URL-encoded so the non-ASCII name survives in the
                // Content-Disposition header.
                result.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("attachment") { FileName = System.Web.HttpUtility.UrlEncode(System.IO.Path.GetFileName(fileName)) };
                return result;
            }
            catch (Exception ex)
            {

                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
            }
            // This is reached only after a logged exception, so a failed export returns null
            // instead of a workbook.
            return null;
        }
    }
}
