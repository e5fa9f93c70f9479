/*
 * Integration checks of the setup endpoints through Api, followed by three checks of code outside
 * the endpoints: the And expression helper, the Home redirect and the exception filter's answer.
 * Each endpoint test first empties its tables with raw SQL, so counts and order depend only on the
 * rows it adds through Add or INSERT. It then exercises GetAll filters and paging, GetOne, Update
 * and Delete, reading changes back with SQL where the API itself is not what is being checked. The
 * infrared, methane and preset point lists are split by a Site value of 91, and the test data puts
 * the 泾阳 devices on the site 91 side.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using SyleNix.Common;
using SyleNix.WebApi.Controllers;
using Xunit;

namespace SyleNix.Tests
{
    public class RecordsTests
    {
        [Fact]
        public void CheckCameraPresetsArePagedFilteredFoundUpdatedAndDeleted()
        {
            Api.Sql("DELETE FROM \"CheckCamera\"");
            // Rows are added in SortNo order 2, 1, 3 so that the listing order can be told apart
            // from the insertion order.
            Api.Post("CheckCamera/Add", new { SortNo = 2, CameraCode = "C2", Point = "西门" });
            Api.Post("CheckCamera/Add", new { SortNo = 1, CameraCode = "C1", Point = "东门" });
            Api.Post("CheckCamera/Add", new { SortNo = 3, CameraCode = "C3", Point = "东门二" });

            // Page 2 with size 1 is the second row; C2 is second only when sorted by SortNo (C1,
            // C2, C3), not by insertion, while total still counts all three rows.
            var page = Api.Post("CheckCamera/GetAll", new { Current = 2, PageSize = 1 });
            Assert.Equal(3, (int)page["total"]);
            Assert.Equal("C2", (string)page["data"].Single()["CameraCode"]);
            // Point matches by substring: 东 picks 东门 and 东门二 in SortNo order, and total counts
            // only the matches.
            var east = Api.Post("CheckCamera/GetAll", new { Point = "东" });
            Assert.Equal(new[] { "C1", "C3" }, east["data"].Select(d => (string)d["CameraCode"]));
            Assert.Equal(2, (int)east["total"]);

            // data[0] is C1, so the update and delete below act on that row.
            int id = (int)east["data"][0]["Id"];
            Assert.Equal("东门", (string)Api.Post("CheckCamera/GetOne", new { Id = id })["data"]["Point"]);
            Api.Post("CheckCamera/Update", new { Id = id, SortNo = 1, CameraCode = "C1x", Point = "东门" });
            // Read back with raw SQL so this check does not rely on GetOne.
            Assert.Equal("C1x", Api.Sql("SELECT \"CameraCode\" FROM \"CheckCamera\" WHERE \"Id\" = @p0", id));
            Api.Post("CheckCamera/Delete", new { Id = id });
            // PostgreSQL's count(*) is bigint and comes back as a long, hence 2L.
            Assert.Equal(2L, Api.Sql("SELECT count(*) FROM \"CheckCamera\""));
        }

        [Fact]
        public void InfraredDevicesAreSplitBySite91()
        {
            Api.Sql("DELETE FROM \"Infrared\"");
            Api.Post("Infrared/Add", new { InfraredName = "泾阳红外", InfraredIp = "10.0.0.1" });
            Api.Post("Infrared/Add", new { InfraredName = "压缩机红外", InfraredIp = "10.0.0.2" });

            // Site 91 sees only 泾阳红外, and a request with no Site sees only the other device, with
            // total counting just that one.
            var site91 = Api.Post("Infrared/GetAll", new { Site = 91 });
            Assert.Equal("泾阳红外", (string)site91["data"].Single()["InfraredName"]);
            var others = Api.Post("Infrared/GetAll", new { });
            Assert.Equal("压缩机红外", (string)others["data"].Single()["InfraredName"]);
            Assert.Equal(1, (int)others["total"]);

            int id = (int)others["data"][0]["Id"];
            Assert.Equal("10.0.0.2", (string)Api.Post("Infrared/GetOne", new { Id = id })["data"]["InfraredIp"]);
            Api.Post("Infrared/Update", new { Id = id, InfraredName = "压缩机红外二" });
            Assert.Equal("压缩机红外二", Api.Sql("SELECT \"InfraredName\" FROM \"Infrared\" WHERE \"Id\" = @p0", id));
            Api.Post("Infrared/Delete", new { Id = id });
            // After the delete the list without a site is empty, even though 泾阳红外 is still in the
            // table.
            Assert.Empty(Api.Post("Infrared/GetAll", new { })["data"]);
        }

        [Fact]
        public void MethaneDevicesAreListedUpdatedAndDeleted()
        {
            Api.Sql("DELETE FROM \"Methane\"");
            Api.Post("Methane/Add", new { MethaneName = "甲烷一" });
            Api.Post("Methane/Add", new { MethaneName = "泾阳甲烷" });

            var list = Api.Post("Methane/GetAll", new { });
            // The list without a site also leaves out 泾阳甲烷, so only one methane row is listed, and
            // its Id is the one updated and deleted.
            Assert.Equal("甲烷一", (string)list["data"].Single()["MethaneName"]);
            int id = (int)list["data"][0]["Id"];
            Api.Post("Methane/Update", new { Id = id, MethaneName = "甲烷二" });
            Assert.Equal("甲烷二", (string)Api.Post("Methane/GetAll", new { })["data"].Single()["MethaneName"]);
            Api.Post("Methane/Delete", new { Id = id });
            Assert.Equal(0, (int)Api.Post("Methane/GetAll", new { })["total"]);
        }

        [Fact]
        public void PointsAreFilteredByParameterAndPolling()
        {
            Api.Sql("DELETE FROM \"Points\"");
            Api.Post("Points/Add", new { Point = "P1", Parameter = "温度", IsPolling = 1, Address = "100", Type = 1 });
            Api.Post("Points/Add", new { Point = "P2", Parameter = "压力", IsPolling = 0, Address = "102", Type = 1 });

            // Parameter matches by substring: 温 finds 温度.
            Assert.Equal("P1", (string)Api.Post("Points/GetAll", new { Parameter = "温" })["data"].Single()["Point"]);
            // IsPolling 0 works as a filter value rather than being taken as unset: only P2 is
            // returned.
            var notPolled = Api.Post("Points/GetAll", new { IsPolling = 0 });
            Assert.Equal("P2", (string)notPolled["data"].Single()["Point"]);
            Assert.Equal(1, (int)notPolled["total"]);

            int id = (int)notPolled["data"][0]["Id"];
            // Address and Type are not sent on update; only Parameter is read back.
            Api.Post("Points/Update", new { Id = id, Point = "P2", Parameter = "湿度", IsPolling = 0 });
            Assert.Equal("湿度", Api.Sql("SELECT \"Parameter\" FROM \"Points\" WHERE \"Id\" = @p0", id));
            Api.Post("Points/Delete", new { Id = id });
            Assert.Equal(1, (int)Api.Post("Points/GetAll", new { })["total"]);
        }

        [Fact]
        public void PresetPointsCarryTheirDeviceNamesAndAreSplitBySite91()
        {
            // The device tables are cleared as well, because DeviceName comes from Infrared when
            // DeviceType is 1 and from Methane when it is 2, matched on DeviceId.
            foreach (var table in new[] { "PresetPoints", "Infrared", "Methane" })
            {
                Api.Sql("DELETE FROM \"" + table + "\"");
            }
            // Ids are set explicitly so the points below can reference devices 5, 21 and 22.
            Api.Sql("INSERT INTO \"Infrared\" (\"Id\", \"InfraredName\") VALUES (5, '泾阳红外'), (21, '红外南')");
            Api.Sql("INSERT INTO \"Methane\" (\"Id\", \"MethaneName\") VALUES (22, '甲烷北')");
            Api.Post("PresetPoints/Add", new { DeviceId = 21, DeviceType = 1, PointNo = "A1", PointName = "入口" });
            Api.Post("PresetPoints/Add", new { DeviceId = 22, DeviceType = 2, PointNo = "A2", PointName = "出口" });
            Api.Post("PresetPoints/Add", new { DeviceId = 5, DeviceType = 1, PointNo = "B1", PointName = "泾阳入口" });

            var list = Api.Post("PresetPoints/GetAll", new { });
            // Without Site the list gives 红外南 then 甲烷北; the point on 泾阳红外 (Id 5) shows up only for
            // Site 91.
            Assert.Equal(new[] { "红外南", "甲烷北" }, list["data"].Select(d => (string)d["DeviceName"]));
            Assert.Equal("泾阳红外", (string)Api.Post("PresetPoints/GetAll", new { Site = 91 })["data"].Single()["DeviceName"]);
            // data[1] is the methane point A2, which is renamed and then deleted.
            int id = (int)list["data"][1]["Id"];
            Api.Post("PresetPoints/Update", new { Id = id, DeviceId = 22, DeviceType = 2, PointNo = "A2", PointName = "出口二" });
            Assert.Equal("出口二", (string)Api.Post("PresetPoints/GetAll", new { PointNo = "A2" })["data"].Single()["PointName"]);
            Api.Post("PresetPoints/Delete", new { Id = id });
            Assert.Equal(1, (int)Api.Post("PresetPoints/GetAll", new { })["total"]);

            // A point whose device has been removed is still listed, without a device name.
            Api.Sql("DELETE FROM \"Infrared\" WHERE \"Id\" = 21");
            var orphan = Api.Post("PresetPoints/GetAll", new { })["data"].Single();
            Assert.Equal(new[] { "A1", null }, new[] { (string)orphan["PointNo"], (string)orphan["DeviceName"] });
        }

        [Fact]
        public void PollingScheduleIsListedUpdatedAndDeleted()
        {
            Api.Sql("DELETE FROM \"PollingSet\"");
            // 20:00 is added first, yet the list comes back with 08:00 first.
            Api.Post("PollingSet/Add", new { StartTime = "20:00", DeviceNo = "D2" });
            Api.Post("PollingSet/Add", new { StartTime = "08:00", DeviceNo = "D1" });

            var list = Api.Post("PollingSet/GetAll", new { });
            Assert.Equal(new[] { "08:00", "20:00" }, list["data"].Select(d => (string)d["StartTime"]));
            int id = (int)list["data"][0]["Id"];
            Api.Post("PollingSet/Update", new { Id = id, StartTime = "09:00", DeviceNo = "D1" });
            Assert.Equal("09:00", Api.Sql("SELECT \"StartTime\" FROM \"PollingSet\" WHERE \"Id\" = @p0", id));
            Api.Post("PollingSet/Delete", new { Id = id });
            Assert.Equal(1, (int)Api.Post("PollingSet/GetAll", new { })["total"]);
        }

        [Fact]
        public void RolePowersAreStoredJoinedAndAnsweredAsAList()
        {
            Api.Sql("DELETE FROM \"Role\"");
            // Power is sent as an array and stored as a single comma-joined text value; GetAll
            // splits it back into a list.
            Api.Post("Role/Add", new { RoleCode = "admin", RoleName = "管理员", Power = new[] { "alert", "device" } });
            Assert.Equal("alert,device", Api.Sql("SELECT \"Power\" FROM \"Role\""));

            var role = Api.Post("Role/GetAll", new { })["data"].Single();
            Assert.Equal(new[] { "alert", "device" }, role["Power"].Select(p => (string)p));
            int id = (int)role["Id"];
            Api.Post("Role/Update", new { Id = id, RoleCode = "admin", RoleName = "管理员", Power = new[] { "alert" } });
            Assert.Equal(new[] { "alert" }, Api.Post("Role/GetAll", new { })["data"].Single()["Power"].Select(p => (string)p));
            Api.Post("Role/Delete", new { Id = id });
            Assert.Empty(Api.Post("Role/GetAll", new { })["data"]);
        }

        [Fact]
        public void InspectionRecordsComeOneRoundAPage()
        {
            Api.Sql("DELETE FROM \"Polling\"");
            // Two older rows share round Num 7, and the newest row is round Num 8.
            Api.Sql("INSERT INTO \"Polling\" (\"Point\", \"Num\", \"StartTime\") VALUES ('P1', 7, now() - interval '2 seconds'), ('P2', 7, now() - interval '2 seconds'), ('P1', 8, now() - interval '1 second')");

            // Page 1 holds both rows of the older round, so a page is a round and not a fixed
            // number of rows.
            var first = Api.Post("Polling/GetAll", new { Current = 1 });
            Assert.Equal(2, (int)first["total"]);
            Assert.Equal(new[] { 7, 7 }, first["data"].Select(d => (int)d["Num"]));
            Assert.Equal(8, (int)Api.Post("Polling/GetAll", new { Current = 2 })["data"].Single()["Num"]);
            // Page 9 is past the last round but still answers round 8, so a page beyond the end
            // gives the last round.
            Assert.Equal(8, (int)Api.Post("Polling/GetAll", new { Current = 9 })["data"].Single()["Num"]);
        }

        [Fact]
        public void ObrovoPointsAreFilteredByType()
        {
            Api.Sql("DELETE FROM \"ObrovoPoint\"");
            Api.Sql("INSERT INTO \"ObrovoPoint\" (\"PointName\", \"Type\") VALUES ('点一', 1), ('点二', 2)");

            Assert.Equal("点二", (string)Api.Post("ObrovoPoint/GetAll", new { Type = 2 })["data"].Single()["PointName"]);
            Assert.Equal(2, (int)Api.Post("ObrovoPoint/GetAll", new { })["total"]);
        }

        [Fact]
        public void DeviceInspectionCountsComeFromPollingnum()
        {
            // pollingnum is unquoted, so PostgreSQL folds it to lower case, while the quoted
            // column names keep their case.
            Api.Sql("DELETE FROM pollingnum");
            // DeviceType is stored as text '1' and comes back as the string "1".
            Api.Sql("INSERT INTO pollingnum (\"Num\", \"DeviceType\", \"DeviceNo\") VALUES (3, '1', 'D1')");

            var device = Api.Post("Device/GetAll")["data"].Single();
            Assert.Equal("D1", (string)device["DeviceNo"]);
            Assert.Equal("1", (string)device["DeviceType"]);
        }

        [Fact]
        public void AndKeepsBothConditionsOverOneParameter()
        {
            Expression<Func<int, bool>> positive = x => x > 0;
            // And must merge both lambdas onto one parameter rather than call the second through
            // Invoke, which LINQ to Entities cannot translate; with this check, 0 fails the first
            // side, 10 fails the second, and 5 passes both.
            var both = positive.And(y => y < 10);
            Assert.Single(both.Parameters);
            Assert.DoesNotContain("Invoke", both.ToString());
            Assert.Equal(new[] { false, true, false }, new[] { 0, 5, 10 }.Select(both.Compile()));
        }

        [Fact]
        public void HomeRedirectsToTheApiPage()
        {
            // Index is called directly, without routing, and must redirect to the Swagger UI path.
            var result = (RedirectResult)new HomeController().Index();
            Assert.Equal("/swagger/ui/index", result.Url);
        }

        [Fact]
        public void ExceptionInAFilteredControllerAnswersCode201WithItsMessage()
        {
            // This request makes the action throw a DateTime parse error; the answer carries code
            // 201 and that message instead of an HTTP error.
            var answer = Api.Post("Alert/LineCount", new { Type = 5, TimeType = 2, DateRange = new[] { "2020-03-01", "2020-03-02" } });
            Assert.Equal(201, (int)answer["code"]);
            Assert.Contains("not recognized as a valid DateTime", (string)answer["msg"]);
        }
    }
}
