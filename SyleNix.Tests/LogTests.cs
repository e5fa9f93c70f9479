/*
 * Integration checks of the log list endpoints and their Excel downloads, run through Api against
 * the rows expected after AlertTests.SeedLogs, which every test calls first, so the names, counts
 * and URLs below depend on that seeding. List checks read the total and data of the JSON answer.
 * Download fetches an export, checks its HTTP headers and header row, and hands back the first
 * sheet; Row reads a row as text and PictureAt finds an embedded picture by the cell it is
 * anchored to. Picture has to run before Download, because it repoints stored ImgUrl values at a
 * local file whose bytes the export is then expected to embed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace SyleNix.Tests
{
    public class LogTests
    {
        [Fact]
        public void LogListsAnswerTheirRows()
        {
            AlertTests.SeedLogs();
            Assert.Equal(2, (int)Api.Post("FireaLert/GetAll", new { CameraName = "变频间" })["total"]);
            Assert.Equal("红外北", (string)Api.Post("InfraredLog/GetAll")["data"].Single()["InfraredName"]);
            Assert.Equal("泾阳甲烷", (string)Api.Post("MethaneLog/GetAll", new { Site = 91 })["data"].Single()["MethaneName"]);
            // IsAlert = 2 gives two rows, and they are compared as an ordered sequence, so the
            // list order 泵一 then 泵二 is part of what is checked.
            Assert.Equal(new[] { "泵一", "泵二" }, Api.Post("ObrovoLog/GetAll", new { IsAlert = 2 })["data"].Select(d => (string)d["DeviceName"]));
            Assert.Equal("低压柜", (string)Api.Post("PowerRobot/GetAll", new { RobotType = 2 })["data"].Single()["DeviceName"]);
            // LastRecord takes its type from the query string, not the body, and is expected to
            // answer exactly one row.
            var last = Api.Post("PowerRobot/LastRecord?type=1")["data"].Single();
            Assert.Equal(2, (int)last["Num"]);
            Assert.Equal(1, (int)last["RobotType"]);
        }

        [Fact]
        public void LogListFiltersApplyTheDateRangeAndTheDevice()
        {
            AlertTests.SeedLogs();
            // Both ends use the same text format as the other date filters; the range runs from
            // 500 to 300 days back, and only the fire alert with /img/f2.jpg falls inside it.
            var lastYear = new[] { DateTime.Today.AddDays(-500).ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Today.AddDays(-300).ToString("yyyy-MM-dd HH:mm:ss") };
            Assert.Equal("/img/f2.jpg", (string)Api.Post("FireaLert/GetAll", new { DateRange = lastYear })["data"].Single()["ImgUrl"]);
            // DeviceId is a real filter: device 3 has no infrared rows, while device 4 gives only
            // 红外北.
            Assert.Empty(Api.Post("InfraredLog/GetAll", new { DeviceId = 3 })["data"]);
            Assert.Equal("红外北", (string)Api.Post("InfraredLog/GetAll", new { DeviceId = 4 })["data"].Single()["InfraredName"]);
            Assert.Equal("甲烷南", (string)Api.Post("MethaneLog/GetAll", new { DeviceId = 8 })["data"].Single()["MethaneName"]);
        }

        /// <summary>
        /// The Content-Type, attachment disposition, file name and header row are all asserted
        /// before the sheet is returned, so every download test checks them too.
        /// </summary>
        private static ISheet Download(string path, string fileName, params string[] header)
        {
            var response = Api.Get(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("application/vnd.ms-excel", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            // The file name is compared in the form HttpUtility.UrlEncode gives, so the server has
            // to send the Chinese name URL-encoded, not raw.
            Assert.Equal(HttpUtility.UrlEncode(fileName), response.Content.Headers.ContentDisposition.FileName);
            // HSSFWorkbook reads the binary .xls format that matches the media type; .Result
            // blocks until the whole body has been read.
            var sheet = new HSSFWorkbook(response.Content.ReadAsStreamAsync().Result).GetSheetAt(0);
            Assert.Equal(header, Row(sheet, 0));
            return sheet;
        }

        private static string[] Row(ISheet sheet, int index)
        {
            var row = sheet.GetRow(index);
            // LastCellNum is one past the index of the last cell, so the range covers every cell
            // in the row; a missing cell gives null, and the ObrovoLog check relies on that to
            // find the row holding a picture.
            return Enumerable.Range(0, row.LastCellNum).Select(i => row.GetCell(i)?.StringCellValue).ToArray();
        }

        /// <summary>Writes a picture file and points the rows of the table whose ImgUrl is imgUrl at it; answers its bytes.</summary>
        private static byte[] Picture(string table, string imgUrl)
        {
            // One file per table in the temp folder; a rerun overwrites it.
            var path = Path.Combine(Path.GetTempPath(), table + ".jpg");
            // Five bytes whose middle byte is the length of the table name, e.g. 10 for
            // MethaneLog; they are compared byte for byte with what the sheet embeds.
            var bytes = new byte[] { 0xFF, 0xD8, (byte)table.Length, 0xFF, 0xD9 };
            File.WriteAllBytes(path, bytes);
            // The table name is spliced into the quoted identifier, while both paths go as
            // parameters; only rows whose ImgUrl equals imgUrl are moved to the local file.
            Api.Sql("UPDATE \"" + table + "\" SET \"ImgUrl\" = @p0 WHERE \"ImgUrl\" = @p1", path, imgUrl);
            return bytes;
        }

        private static byte[] PictureAt(ISheet sheet, int row, int column)
        {
            // The sheet must have a drawing for the cast to work; the result is the data of the
            // one picture whose top-left anchor is at row and column, null when there is none, and
            // SingleOrDefault throws if there are two.
            return ((HSSFPatriarch)sheet.DrawingPatriarch).Children.OfType<HSSFPicture>()
                .Where(p => p.ClientAnchor.Row1 == row && p.ClientAnchor.Col1 == column).Select(p => p.PictureData.Data).SingleOrDefault();
        }

        [Fact]
        public void FireaLertDownloadDefaultsToThisYear()
        {
            AlertTests.SeedLogs();
            var sheet = Download("FireaLert/Download", "变频间记录表.xls", "设备名称", "是否报警", "检测时间", "图片", "备注");
            // LastRowNum is zero-based, so 1 means the header plus one data row: without a
            // DateRange, only this year's fire alert is written.
            Assert.Equal(1, sheet.LastRowNum);
            Assert.Equal(new[] { "变频间", "报警" }, Row(sheet, 1).Take(2));
        }

        [Fact]
        public void InfraredLogDownloadWritesTheRowsInTheRange()
        {
            AlertTests.SeedLogs();
            // DateRange goes as one query value, start and end joined by a comma and then escaped;
            // today through tomorrow should catch exactly two infrared rows.
            var range = Uri.EscapeDataString(DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss") + "," + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));
            var sheet = Download("InfraredLog/Download?DateRange=" + range, "红外双视记录表.xls", "设备名称", "检测位置", "检测值", "阈值", "是否报警", "检测时间", "图片", "备注");
            Assert.Equal(2, sheet.LastRowNum);
            // Only membership is checked, so the two rows may come in either order.
            var names = new[] { Row(sheet, 1)[0], Row(sheet, 2)[0] };
            Assert.Contains("红外北", names);
            Assert.Contains("泾阳红外", names);
        }

        [Fact]
        public void MethaneLogDownloadFiltersTheDeviceAndEmbedsTheRowsPicture()
        {
            AlertTests.SeedLogs();
            var picture = Picture("MethaneLog", "/img/m1.jpg");
            var sheet = Download("MethaneLog/Download?IsAlert=2&DeviceId=8", "激光甲烷巡检记录表.xls", "设备名称", "检测位置", "检测值", "阈值", "是否报警", "检测时间", "图片", "备注");
            Assert.Equal(1, sheet.LastRowNum);
            // Columns 0 to 4 hold text; column 6, the 图片 column, holds the picture, which is
            // checked separately at row 1.
            Assert.Equal(new[] { "甲烷南", "点一", "5", "3", "报警" }, Row(sheet, 1).Take(5));
            Assert.Equal(picture, PictureAt(sheet, 1, 6));
        }

        [Fact]
        public void ObrovoLogDownloadPutsThePictureUnderItsHeaderAndKeepsTheRemark()
        {
            AlertTests.SeedLogs();
            var picture = Picture("ObrovoLog", "/img/o2.jpg");
            var sheet = Download("ObrovoLog/Download?IsAlert=2", "防爆机器人巡检记录表.xls", "检测区域", "检测类型", "检测值", "是否报警", "检测时间", "图片", "备注");
            // Rows with text in column 5 sort first: the row still pointing at /img/o1.jpg shows
            // that URL as text, while the repointed row has its picture in that cell and no text.
            var rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => Row(sheet, i)).OrderBy(r => r[5] == null).ToList();
            Assert.Equal(new[] { "工艺区", "温度检测", "80", "报警" }, rows[0].Take(4));
            Assert.Equal(new[] { "/img/o1.jpg", "备注一" }, rows[0].Skip(5));
            // Range(1, 2) assumes two data rows, and Single throws unless exactly one of them has
            // an empty picture cell.
            Assert.Equal(picture, PictureAt(sheet, Enumerable.Range(1, 2).Single(i => Row(sheet, i)[5] == null), 5));
        }

        [Fact]
        public void PowerRobotDownloadDefaultsToTodayAndFiltersTheRobot()
        {
            AlertTests.SeedLogs();
            var picture = Picture("PowerRobot", "/img/p3.jpg");
            var sheet = Download("PowerRobot/Download?RobotType=1", "电力机器人巡检记录表.xls", "设备名称", "机柜名称", "检测位置", "检测值", "是否报警", "检测时间", "图片", "备注");
            // RobotType 1 with the default date range should give two rows today, one alert and
            // one normal.
            Assert.Equal(2, sheet.LastRowNum);
            Assert.Equal(new[] { "电力吊轨机器人", "高压柜", "温度" }, Row(sheet, 1).Take(3));
            // OrderBy on the 正常 test puts 报警 first, whatever order the rows were written in.
            Assert.Equal(new[] { "报警", "正常" }, new[] { Row(sheet, 1)[4], Row(sheet, 2)[4] }.OrderBy(s => s == "正常"));
            // The repointed picture belongs to the 正常 row, which may be row 1 or row 2, so the row
            // is chosen from column 4 before looking in column 6.
            Assert.Equal(picture, PictureAt(sheet, Row(sheet, 1)[4] == "正常" ? 1 : 2, 6));
        }
    }
}
