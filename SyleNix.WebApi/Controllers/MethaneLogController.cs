/*
 * Serves methane detection records over Web API as a paged JSON query and as an Excel (.xls)
 * export. Both actions build a LINQ filter from a strict Dt window plus optional alert and name
 * conditions joined with And. They hand that filter to the IMethaneLogService resolved from
 * Container. GetAll passes it with paging and Id ordering to GetModelsByPage and wraps the rows in
 * a ResultModel. Download fetches every matching row with GetModels, writes the rows into an NPOI
 * HSSF workbook with a picture per row, and streams the file back as an attachment.
 */
namespace SyleNix.WebApi.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Reflection;
    using System.Web;
    using System.Web.Http;
    using Common;
    using Model.Entity;
    using Model.Request;
    using Model.Response;
    using NPOI.HSSF.Util;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using SyleNix.BLLContainer;
    using SyleNix.IBLL;

    /// <summary>
    /// 甲烷检测数据
    /// </summary>
    public class MethaneLogController : ApiController
    {
        /// <summary>
        /// Resolved from the Container when the controller instance is created and used by both
        /// actions.
        /// </summary>
        private IMethaneLogService methaneLogService = Container.Resolve<IMethaneLogService>();

        /// <summary>
        /// 分页取得甲烷检测数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpPost]
        public ResultModel<List<MethaneLog>> GetAll(MethaneLogQuery request)
        {
            int count;
            var result = new ResultModel<List<MethaneLog>>();
            List<MethaneLog> list = new List<MethaneLog>();
            // Non-positive paging values fall back to defaults, e.g. Current 0 and PageSize -5
            // become page 1 with 1000 rows.
            int current = request.Current > 0 ? request.Current : 1;
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;
            Expression<Func<MethaneLog, int>> order = (c) => c.Id;
            bool isAsc = true;
            // Without a two-element DateRange the window spans the whole DateTime range, so the Dt
            // condition excludes almost nothing.
            DateTime? startTime = DateTime.MinValue;
            DateTime? endTime = DateTime.MaxValue;

            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                // Both ends must match yyyy-MM-dd HH:mm:ss exactly; a mismatch throws here, before
                // the try block, so it never becomes a code 201 result.
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }

            Expression<Func<MethaneLog, bool>> filter = w => w.Dt > startTime && w.Dt < endTime;
            // Site 91 keeps only names containing 泾阳; every other Site value excludes them, so one
            // of the two conditions is always applied.
            if (request.Site == 91)
            {
                filter = filter.And(c => c.MethaneName.Contains("泾阳"));
            }
            else
            {
                filter = filter.And(c => !c.MethaneName.Contains("泾阳"));
            }

            if (request.IsAlert != null)
            {
                // Keeps records whose IsAlert is at least the requested value, not only an exact
                // match.
                filter = filter.And(c => c.IsAlert >= request.IsAlert);
            }

            // DeviceId 8 and 9 each narrow by a character in MethaneName; any other value adds no
            // name condition.
            if (request.DeviceId == 8)
            {
                filter = filter.And(c => c.MethaneName.Contains("南"));
            }

            if (request.DeviceId == 9)
            {
                filter = filter.And(c => c.MethaneName.Contains("北"));
            }

            try
            {
                list = methaneLogService.GetModelsByPage(pageSize, current, isAsc, order, filter, out count).ToList();
            }
            catch (Exception ex)
            {
                result.code = 201;
                // msg carries the full exception text including the stack trace, and data stays
                // unset.
                result.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = list;
            result.total = count;
            result.code = 200;

            return result;
        }

        /// <summary>
        /// 导出甲烷检测数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [HttpGet]
        public HttpResponseMessage Download([FromUri] DownQuery request)
        {
            List<MethaneLog> list = new List<MethaneLog>();

            DateTime nowTime = DateTime.Now;

            // Unlike GetAll, the export defaults to the window TimeTool returns for Today around
            // the current time, and it applies no Site condition.
            DateTime? startTime = TimeTool.GetTimeStartByType("Today", nowTime);
            DateTime? endTime = TimeTool.GetTimeEndByType("Today", nowTime);
            if (request.DateRange != null)
            {
                // DateRange is one comma-separated string here; fewer than two parts throw,
                // outside the try block.
                startTime = DateTime.ParseExact(request.DateRange.Split(',')[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange.Split(',')[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }

            Expression<Func<MethaneLog, bool>> filter = w => w.Dt > startTime && w.Dt < endTime;

            if (request.IsAlert != null)
            {
                filter = filter.And(c => c.IsAlert >= request.IsAlert);
            }

            if (request.DeviceId == 8)
            {
                filter = filter.And(c => c.MethaneName.Contains("南"));
            }

            if (request.DeviceId == 9)
            {
                filter = filter.And(c => c.MethaneName.Contains("北"));
            }

            try
            {
                list = methaneLogService.GetModels(filter).ToList();

                //创建工作蒲
                HSSFWorkbook book = new HSSFWorkbook();

                //创建工作表
                ISheet sheet1 = book.CreateSheet("sheet");

                // Column 6 holds the pictures; the width is in 1/256 of a character, so 5120 is
                // about 20 characters.
                sheet1.SetColumnWidth(6, 5120);

                //创建行（行数从0开始）
                IRow row = sheet1.CreateRow(0);

                //创建格子
                row.CreateCell(0, CellType.String).SetCellValue("设备名称"); // 设备名称
                row.CreateCell(1, CellType.String).SetCellValue("检测位置"); // 检测位置
                row.CreateCell(2, CellType.String).SetCellValue("检测值");  // 检测值
                row.CreateCell(3, CellType.String).SetCellValue("阈值"); // 阈值
                row.CreateCell(4, CellType.String).SetCellValue("是否报警"); // 是否报警
                row.CreateCell(5, CellType.String).SetCellValue("检测时间"); // 检测时间
                row.CreateCell(6, CellType.String).SetCellValue("图片"); // 图片
                row.CreateCell(7, CellType.String).SetCellValue("备注"); // 备注
                int rowIndex = 1;
                foreach (var log in list)
                {
                    // The .xls format allows 65536 rows; with the header at row 0, data stops at
                    // index 65535 and later records are dropped.
                    if (rowIndex > ushort.MaxValue)
                    {
                        break;
                    }
                    row = sheet1.CreateRow(rowIndex++);
                    // Height is in twentieths of a point, so 1200 gives 60-point rows for the
                    // pictures.
                    row.Height = 20 * 60;

                    row.CreateCell(0, CellType.String).SetCellValue(log.MethaneName); // 设备名称
                    row.CreateCell(1, CellType.String).SetCellValue(log.MethanePoint); // 检测位置
                    row.CreateCell(2, CellType.String).SetCellValue(log.Val);  // 检测值
                    row.CreateCell(3, CellType.String).SetCellValue(log.LimitMax); // 阈值
                    // IsAlert 1 is written as 正常 and any other value as 报警.
                    row.CreateCell(4, CellType.String).SetCellValue(log.IsAlert == 1 ? "正常" : "报警"); // 是否报警
                    row.CreateCell(5, CellType.String).SetCellValue(log.Dt.ToString()); // 检测时间

                    row.CreateCell(7, CellType.String).SetCellValue(log.Remark); // 备注

                    try
                    {
                        // Any failure while loading or adding the picture goes to the catch, which
                        // writes the ImgUrl text into column 6 instead.
                        byte[] bytes = ImageTool.GetFileData_local(log.ImgUrl);
                        int pictureIdx = book.AddPicture(bytes, PictureType.JPEG);
                        IDrawing patriarch = sheet1.CreateDrawingPatriarch();
                        // rowIndex was already incremented, so the anchor spans columns 6 to 7 and
                        // rows rowIndex-1 to rowIndex; for the first record that is rows 1 to 2.
                        HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 0, 0, 6, rowIndex - 1, 7, rowIndex);
                        patriarch.CreatePicture(anchor, pictureIdx);
                    }
                    catch
                    {
                        row.CreateCell(6, CellType.String).SetCellValue(log.ImgUrl); // 图片
                    }

                }

                string filename = "激光甲烷巡检记录表.xls";
                var ms = new MemoryStream();
                book.Write(ms);
                // Write leaves the position at the end; rewinding lets StreamContent send the
                // whole workbook.
                ms.Seek(0, SeekOrigin.Begin);
                HttpResponseMessage result = new HttpResponseMessage(HttpStatusCode.OK);
                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel");
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = HttpUtility.UrlEncode(Path.GetFileName(filename))
                };
                return result;

            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
            }

            // Reached only after an exception has been logged, so the action returns null instead
            // of a file.
            return null;
        }
    }
}
