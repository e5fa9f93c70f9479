/*
 * Serves power-robot inspection records in three ways: a paged, filtered query, the latest batch,
 * and an .xls export. Each action starts from a base predicate and chains `And` clauses for each
 * filter the request supplies. It then passes that expression to the service held in the field.
 * The two query actions wrap data in a `ResultModel`: code 200 on success, or code 201 with the
 * exception text on failure. The export logs any failure and returns null instead of a file.
 */
using System;
using System.Collections.Generic;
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
    public class PowerRobotController : ApiController
    {
        /// <summary>
        /// Resolved from the container in the field initializer, once per controller instance, and
        /// shared by all three actions.
        /// </summary>
        IPowerRobotService powerRobotService = Container.Resolve<IPowerRobotService>();

        [HttpPost]
        public ResultModel<List<PowerRobot>> GetAll(PowerRobotQuery request)
        {
            int totalCount;
            var result = new ResultModel<List<PowerRobot>>();
            var list = new List<PowerRobot>();
            // A zero or negative page defaults to 1, and a zero or negative size defaults to 1000,
            // so an empty request reads page 1 of up to 1000 rows.
            int current = request.Current > 0 ? request.Current : 1;//当前页
            int pageSize = request.PageSize > 0 ? request.PageSize : 1000;//页大小
            Expression<Func<PowerRobot, int>> order = u => u.Id;
            bool isAsc = true;

            // These extreme bounds leave the time filter effectively open unless `DateRange` holds
            // exactly two entries. With any other count, including one, the range is ignored.
            var startTime = DateTime.MinValue;
            var endTime = DateTime.MaxValue;
            if (request.DateRange != null && request.DateRange.Count == 2)
            {
                // `ParseExact` throws `FormatException` on any text not shaped like "2000-01-31
                // 08:00:00". This runs before the try block, so a bad date is not turned into a
                // code 201 result.
                startTime = DateTime.ParseExact(request.DateRange[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }
           
            // Both comparisons are strict, so a record stamped exactly at `startTime` or `endTime`
            // is left out.
            Expression<Func<PowerRobot, bool>> where = w => w.Dt > startTime && w.Dt < endTime;
            if (request.RobotType != null)
            {
                where = where.And(c => c.RobotType == request.RobotType);
            }
            // This is a lower bound, not an equality: `IsAlert` = 1 matches stored values 1, 2 and
            // higher.
            if (request.IsAlert != null)
            {
                where = where.And(c => c.IsAlert >= request.IsAlert);
            }


            try
            {
                // `totalCount` is the service's count across all pages for this filter, not the
                // size of the returned page.
                list = powerRobotService.GetModelsByPage(pageSize, current, isAsc, order, where, out totalCount).ToList();

            }
            catch (Exception ex)
            {
                // Code 201 marks failure. `msg` carries `ex.ToString()`, which includes the stack
                // trace, while the log gets only the message.
                result.code = 201;
                result.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = list;
            result.total = totalCount;
            result.code = 200;

            return result;
        }

        /// <summary>
        /// Returns the records sharing the highest `Num`. `type` 1 or 2 limits them to that robot
        /// type, and any other value leaves all types in.
        /// </summary>
        [HttpPost]
        public ResultModel<List<PowerRobot>> LastRecord(int type)
        {
            var result = new ResultModel<List<PowerRobot>>();
            var list = new List<PowerRobot>();


            Expression<Func<PowerRobot, bool>> where = w => true;

            if (type == 1)
            {
                where = where.And(c => c.RobotType == 1);
            }
            if (type == 2)
            {
                where = where.And(c => c.RobotType == 2);
            }


            try
            {
                list = powerRobotService.GetModels(where);
                // `Max` over nullable values skips nulls. For `Num` values {3, 5, 5}, `maxNum` is
                // 5 and two records are kept. If every `Num` is null, `maxNum` is null and
                // `.Value` throws, which is reported as 201. An empty list never runs the lambda
                // and returns empty.
                var maxNum = list.Select(p => p.Num).Max();
                list = list.Where(p => p.Num == maxNum.Value).ToList();
            }
            catch (Exception ex)
            {
                result.code = 201;
                result.msg = ex.ToString();
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
                return result;
            }

            result.data = list;
            // Here `total` is just the number of returned records, since no paging is done.
            result.total = list.Count();
            result.code = 200;

            return result;
        }


        /// <summary>
        /// Builds an .xls sheet with one row per matching record and an embedded picture per row,
        /// then streams it back as a file download.
        /// </summary>
        [HttpGet]
        public HttpResponseMessage Download([FromUri]DownQuery request)
        {
            var list = new List<PowerRobot>();

            // Without a range, the export covers today as `TimeTool` defines it. Here `DateRange`
            // is one comma-separated string "start,end". A value without a comma makes index [1]
            // throw, and that throw is outside the try block.
            var createTime = DateTime.Now;
            var startTime = TimeTool.GetTimeStartByType("Today", createTime);
            var endTime = TimeTool.GetTimeEndByType("Today", createTime);
            if (request.DateRange != null)
            {
                startTime = DateTime.ParseExact(request.DateRange.Split(',')[0], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                endTime = DateTime.ParseExact(request.DateRange.Split(',')[1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
            }

            Expression<Func<PowerRobot, bool>> where = w => w.Dt > startTime && w.Dt < endTime;
            if (request.RobotType != null)
            {
                where = where.And(c => c.RobotType == request.RobotType);
            }
            if (request.IsAlert != null)
            {
                where = where.And(c => c.IsAlert >= request.IsAlert);
            }
            try
            {
                list = powerRobotService.GetModels(where).ToList();

                NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                NPOI.SS.UserModel.ISheet sheet = hssfworkbook.CreateSheet("sheet");
                // Widens only the picture column. NPOI widths are in 1/256 of a character, so 5120
                // is 20 characters.
                sheet.SetColumnWidth(6, 5120);

                NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
                headerRow.CreateCell(0, NPOI.SS.UserModel.CellType.String).SetCellValue(@"设备名称");
                headerRow.CreateCell(1, NPOI.SS.UserModel.CellType.String).SetCellValue(@"机柜名称");
                headerRow.CreateCell(2, NPOI.SS.UserModel.CellType.String).SetCellValue(@"检测位置");
                headerRow.CreateCell(3, NPOI.SS.UserModel.CellType.String).SetCellValue(@"检测值");
                headerRow.CreateCell(4, NPOI.SS.UserModel.CellType.String).SetCellValue(@"是否报警");
                headerRow.CreateCell(5, NPOI.SS.UserModel.CellType.String).SetCellValue(@"检测时间");
                headerRow.CreateCell(6, NPOI.SS.UserModel.CellType.String).SetCellValue(@"图片");
                headerRow.CreateCell(7, NPOI.SS.UserModel.CellType.String).SetCellValue(@"备注");
                int rowIndex = 1;
                foreach (var item in list)
                {
                    // .xls sheets stop at row index 65535. With the header at row 0, at most 65535
                    // data rows are written, and the rest are dropped silently.
                    if (rowIndex > ushort.MaxValue)
                    {
                        break;
                    }
                    NPOI.SS.UserModel.IRow row = sheet.CreateRow(rowIndex++);
                    // Height is in twips (1/20 point), so 1200 gives 60-point rows tall enough for
                    // the picture.
                    row.Height = 1200;
                    // Only `RobotType` 1 gets the first label, and every other value gets the
                    // second.
                    row.CreateCell(0, NPOI.SS.UserModel.CellType.String).SetCellValue(item.RobotType == 1 ? @"电力吊轨机器人" : @"电力轮式机器人");
                    row.CreateCell(1, NPOI.SS.UserModel.CellType.String).SetCellValue(item.DeviceName);
                    row.CreateCell(2, NPOI.SS.UserModel.CellType.String).SetCellValue(item.CheckItem);
                    row.CreateCell(3, NPOI.SS.UserModel.CellType.String).SetCellValue(item.CheckResult);
                    // Only `IsAlert` == 1 gets the first label, and every other value gets the
                    // second.
                    row.CreateCell(4, NPOI.SS.UserModel.CellType.String).SetCellValue(item.IsAlert == 1 ? @"正常" : @"报警");
                    row.CreateCell(5, NPOI.SS.UserModel.CellType.String).SetCellValue(item.Dt.ToString());
                    row.CreateCell(7, NPOI.SS.UserModel.CellType.String).SetCellValue(item.Remark);
                    try
                    {
                        // Any failure while loading or embedding the image drops to the catch. The
                        // catch writes the raw `ImgUrl` text into column 6 instead.
                        var imageData = ImageTool.GetFileData_local(item.ImgUrl);
                        var pictureIdx = hssfworkbook.AddPicture(imageData, NPOI.SS.UserModel.PictureType.JPEG);

                        NPOI.SS.UserModel.IDrawing patriarch = sheet.CreateDrawingPatriarch();
                        // `rowIndex` was already incremented when the row was created, so
                        // `rowIndex - 1` is this row. For the first data row, the anchor spans
                        // columns 6–7 and rows 1–2, filling exactly the picture cell.
                        NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 0, 0, 6, rowIndex - 1, 7, rowIndex);
                        

                        patriarch.CreatePicture(anchor, pictureIdx);
                    }
                    catch
                    {
                        row.CreateCell(6, NPOI.SS.UserModel.CellType.String).SetCellValue(item.ImgUrl);
                    }

                }



                string fileDownName = "电力机器人巡检记录表.xls";
                var ms = new MemoryStream();
                hssfworkbook.Write(ms);
                // The stream is rewound after writing. Otherwise `StreamContent` would start
                // reading at the end and send an empty body.
                ms.Seek(0, SeekOrigin.Begin);
                var result = new HttpResponseMessage(HttpStatusCode.OK);
                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/vnd.ms-excel");
                result.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
                {
                    FileName = HttpUtility.UrlEncode(Path.GetFileName(fileDownName))
                };
                return result;


            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(MethodBase.GetCurrentMethod().Name + ":" + ex.Message, ex);
            }
            // Reached only when something inside the try threw. That error has already been
            // logged.
            return null;
        }
    }
}
