using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JWT;
using JWT.Algorithms;
using JWT.Serializers;
using SyleNix.Common.AuthHelp;
using SyleNix.IBLL;
using SyleNix.Model.Request;
using SyleNix.WebApi.Controllers;
using Xunit;

namespace SyleNix.Tests
{
    public class DeviceAndLoginTests
    {
        /// <summary>The Modbus device stand-in holds 12.345 at unit 1, register 100 and 0.85 at unit 2, register 200 (scripts/setup.sh).</summary>
        [Fact]
        public void GetRealValueReadsEachPointFromTheDevice()
        {
            Api.Sql("DELETE FROM \"Points\"");
            Api.Post("Points/Add", new { Point = "P1", Address = "100", Type = 1, Unit = "℃", LimitMax = "50", LimitMin = "0" });
            Api.Post("Points/Add", new { Point = "P2", Address = "200", Type = 2, Unit = "%", LimitMax = "1", LimitMin = "0.5" });
            int humidity = (int)Api.Sql("SELECT \"Id\" FROM \"Points\" WHERE \"Point\" = 'P2'");

            var all = Api.Post("PksInfo/GetRealValue")["data"];
            Assert.Equal(new[] { 12.35, 0.85 }, all.OrderBy(v => (int)v["Id"]).Select(v => (double)v["Value"]));
            var one = Api.Post("PksInfo/GetRealValue", new { Ids = new[] { humidity } })["data"].Single();
            Assert.Equal(new object[] { 0.85, "%", 1.0, 0.5 }, new object[] { (double)one["Value"], (string)one["Unit"], (double)one["LimitMax"], (double)one["LimitMin"] });
        }

        [Fact]
        public void GetRealValueAnswersCode201WhenTheDeviceLacksTheRegister()
        {
            Api.Sql("DELETE FROM \"Points\"");
            Api.Post("Points/Add", new { Point = "P3", Address = "300", Type = 1 });

            var answer = Api.Post("PksInfo/GetRealValue");
            Assert.Equal(201, (int)answer["code"]);
            Assert.Contains("异常码 2", (string)answer["msg"]);
        }

        [Fact]
        public void GetTokenSignsTheUserAndAnExpiryWithTheConfiguredSecret()
        {
            var result = new LoginController().GetToken(new LoginRequest { UserName = "admin", Password = "test-token-password" });
            Assert.True(result.Success);

            var serializer = new JsonNetSerializer();
            var decoder = new JwtDecoder(serializer, new JwtValidator(serializer, new UtcDateTimeProvider()), new JwtBase64UrlEncoder(), new HMACSHA256Algorithm());
            var payload = decoder.DecodeToObject<Dictionary<string, object>>(result.Token, ConfigurationManager.AppSettings["JwtSecret"], true);
            Assert.Equal("admin", payload["username"]);
            Assert.InRange(Convert.ToInt64(payload["exp"]) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 95, 100);
        }

        [Fact]
        public void GetTokenFailsForOtherCredentials()
        {
            // App.config sets TokenPassword to another value than Web.config's.
            var result = new LoginController().GetToken(new LoginRequest { UserName = "admin", Password = "<PASSWORD>" });
            Assert.False(result.Success);
            Assert.Equal("fail", result.Message);
            Assert.Null(result.Token);
        }

        [Fact]
        public void CheckAnswersTheUserAndTheRolePowersOrWhyNot()
        {
            Api.Sql("DELETE FROM \"User\"");
            int role = (int)Api.Sql("INSERT INTO \"Role\" (\"RoleCode\", \"Power\") VALUES ('ops', 'alert,device') RETURNING \"Id\"");
            Api.Sql("INSERT INTO \"User\" (\"UserName\", \"PassWord\", \"RoleId\") VALUES ('zhang', md5('秘密123'), @p0)", role);
            var users = BLLContainer.Container.Resolve<IUserService>();

            var ok = users.Check(new LoginReq { LoginName = "zhang", LoginPwd = "秘密123" });
            Assert.Equal(200, ok.code);
            Assert.Equal("zhang", ok.data);
            Assert.Equal(new[] { "alert", "device" }, ok.role);

            var wrong = users.Check(new LoginReq { LoginName = "zhang", LoginPwd = "秘密" });
            Assert.Equal(new object[] { 201, "登录密码错误", null }, new object[] { wrong.code, wrong.msg, wrong.data });
            var unknown = users.Check(new LoginReq { LoginName = "li", LoginPwd = "秘密123" });
            Assert.Equal(new object[] { 201, "暂无该用户" }, new object[] { unknown.code, unknown.msg });
        }
    }
}
