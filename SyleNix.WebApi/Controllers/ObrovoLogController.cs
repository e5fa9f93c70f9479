/*
 * Serves ObrovoLog records through GetAll and Download, filtering only by time window and alert
 * level. GetAll returns the paged list with code 200 and takes its total from the paging call
 * itself. Download exports every match to an .xls sheet and tries to embed each record's image in
 * column 5; when embedding fails for a row, it writes the image path there as text instead. Any
 * failure outside that per-row image step makes the whole export return null.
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
    public class ObrovoLogController : ApiController
    {
        private IObrovoLogService obrovoLogService = BLLContainer.Container.Resolve<IObrovoLogService>();

        [HttpPost]
        public ResultModel<List<ObrovoLog>> GetAll(Model.Request.ObrovoLogQuery request)
        {
            int total;
            ResultModel<List<ObrovoLog>> ret = new ResultModel<List<ObrovoLog>>();
            List<Model.Entity.ObrovoLog> data = new List<Model.Entity.ObrovoLog>();
            int page = (request.Current > 0) ? request.Current : 1;
            // Non-positive values fall back to defaults, so Current 3 with PageSize 0 asks for the
            // third page of 1000 rows.
            int pageSize = (request.PageSize > 0) ? request.PageSize : 1000;
            Expression<Func<Model.Entity.ObrovoLog, int>> order = (c) => c.Id;
            Boolean isAsc = true;
            DateTime? startTime = DateTime.MinValue;
            DateTime? endTime = DateTime.MaxValue;
            // Without exactly two entries the window covers all dates. With two, both must match
            // the pattern exactly, or ParseExact throws before the try block.
            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            }
            // Both bounds are exclusive.
            Expression<Func<Model.Entity.ObrovoLog, bool>> exp_query = (w => w.Dt > startTime && w.Dt < endTime);

            if (request.IsAlert != null)
            {
                // IsAlert is a minimum: a request value of 2 keeps rows with IsAlert 2 or above.
                exp_query = exp_query.And(c => c.IsAlert >= request.IsAlert);
            }
            try
            {

                data = obrovoLogService.GetModelsByPage<int>(pageSize, page, isAsc, order, exp_query, out total).ToList();

            }
            catch (Exception ex)
            {
                ret.code = 201;
                ret.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return ret;
            }

            ret.data = data;

            // The total comes from the paging call's out parameter, so no second count query is
            // made.
            ret.total = total;

            ret.code = 200;
            return ret;
        }
        [HttpGet]
        public HttpResponseMessage Download([FromUri]Model.Request.DownQuery request)
        {
            List<Model.Entity.ObrovoLog> dbdata = new List<Model.Entity.ObrovoLog>();

            DateTime nowtime = System.DateTime.Now;
            DateTime? startTime = TimeTool.GetTimeStartByType("Today", nowtime);
            // When no range is given, the export defaults to today's bounds from TimeTool.
            DateTime? endTime = TimeTool.GetTimeEndByType("Today", nowtime);

            if (request.DateRange != null)
            {
                // The first two comma-separated parts become the bounds; a string with no comma
                // throws on the index, before the try block.
                startTime = DateTime.ParseExact(request.DateRange.Split(',')[0], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange.Split(',')[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
            }
            Expression<Func<Model.Entity.ObrovoLog, bool>> exp_query = (w => w.Dt > startTime && w.Dt < endTime);

            if (request.IsAlert != null)
            {
                exp_query = exp_query.And(c => c.IsAlert >= request.IsAlert);
            }
            try
            {
                dbdata = obrovoLogService.GetModels(exp_query).ToList();
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("sheet");
                // At 1/256 of a character per unit, 5120 makes column 6 about 20 characters wide.
                sheet.SetColumnWidth(6, 5120);
                IRow headerRow = sheet.CreateRow(0);
                headerRow.CreateCell(0, CellType.String).SetCellValue("检测区域");
                headerRow.CreateCell(1, CellType.String).SetCellValue("检测类型");
                headerRow.CreateCell(2, CellType.String).SetCellValue("检测值");
                headerRow.CreateCell(3, CellType.String).SetCellValue("是否报警");
                headerRow.CreateCell(4, CellType.String).SetCellValue("检测时间");
                headerRow.CreateCell(5, CellType.String).SetCellValue("图片");
                headerRow.CreateCell(6, CellType.String).SetCellValue("备注");

                int rowIndex = 1;
                foreach (var item in dbdata)
                {
                    // Row 0 is the header, so the loop stops after 65535 data rows, within the
                    // 65536-row .xls limit.
                    if (rowIndex > ushort.MaxValue)
                    {
                        break;
                    }

                    IRow rowTemp = sheet.CreateRow(rowIndex++);
                    // 1200 twips is 60 points, which gives the embedded image room in the row.
                    rowTemp.Height = 1200;
                    rowTemp.CreateCell(0, CellType.String).SetCellValue(item.Area);
                    rowTemp.CreateCell(1, CellType.String).SetCellValue(item.CheckType);
                    rowTemp.CreateCell(2, CellType.String).SetCellValue(item.CheckResult);
                    // A value of 1 writes the first label and any other value writes the second.
                    rowTemp.CreateCell(3, CellType.String).SetCellValue(item.IsAlert == 1 ? "正常" : "报警");
                    rowTemp.CreateCell(4, CellType.String).SetCellValue(item.Dt.ToString());

                    rowTemp.CreateCell(6, CellType.String).SetCellValue(item.Remark);


                    // A failure while reading or adding the image is caught for this row alone, so
                    // one bad path does not abort the export.
                    try
                    {
                        var model = ImageTool.GetFileData_local(item.ImgUrl);
                        // The bytes are registered with the JPEG picture type, and the returned
                        // index ties the anchor below to this picture.
                        var index = workbook.AddPicture(model, PictureType.JPEG);
                        var patriarch = sheet.CreateDrawingPatriarch();
                        // rowIndex has already been incremented, so rowIndex - 1 is the current
                        // row. For the first record the anchor spans rows 1 to 2 and columns 5 to
                        // 6, filling the image cell.
                        var anchor = new HSSFClientAnchor(
                             dx1: 0, dy1: 0, dx2: 0, dy2: 0,
                             col1: 5, row1: rowIndex - 1,
                             col2: 6, row2: rowIndex);
                        //当单元格比较小时，图片显示不全（因为图片是默认大小的）
                        // col2为图片的x右边界（通过列）、row2为图片的下边界
                        //row2需要+1 （让其下边界超过当前行，这样才能显示整行）
                        patriarch.CreatePicture(anchor, index);
                    }
                    catch
                    {
                        // The fallback puts the image path, as plain text, into the cell the
                        // picture would have covered.
                        rowTemp.CreateCell(5, CellType.String).SetCellValue(item.ImgUrl);
                    }

                }
                string fileName = "防爆机器人巡检记录表.xls";
                MemoryStream ms = new MemoryStream();
                workbook.Write(ms);
                // The stream is rewound so the response sends the workbook from its start.
                ms.Seek(0, SeekOrigin.Begin);

                var result = new HttpResponseMessage(HttpStatusCode.OK);
                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel");
                // URL-encoding lets the non-ASCII file name be carried in the header.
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
