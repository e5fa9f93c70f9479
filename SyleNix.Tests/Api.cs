using System;
using System.Configuration;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Web.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using SyleNix.WebApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyleNix.Tests
{
    /// <summary>
    /// The program as it joins itself: an in-memory HttpServer set up by its own WebApiConfig, over the
    /// test database named in App.config. Requests run in zh-CN, as Web.config's globalization sets.
    /// </summary>
    public static class Api
    {
        private static readonly HttpClient Client;
        private static readonly CultureInfo ZhCn = new CultureInfo("zh-CN");

        static Api()
        {
            // Unhosted, Mono's System.Web would otherwise swap in its web configuration (without App.config's
            // settings) the first time HttpUtility asks for the encoder.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            var config = new HttpConfiguration();
            WebApiConfig.Register(config);
            Client = new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/") };
        }

        public static JObject Post(string path, object body = null)
        {
            Thread.CurrentThread.CurrentCulture = ZhCn;
            var content = new StringContent(JsonConvert.SerializeObject(body ?? new { }), Encoding.UTF8, "application/json");
            return JObject.Parse(Client.PostAsync(path, content).Result.Content.ReadAsStringAsync().Result);
        }

        public static HttpResponseMessage Get(string path)
        {
            Thread.CurrentThread.CurrentCulture = ZhCn;
            return Client.GetAsync(path).Result;
        }

        /// <summary>Runs SQL on the test database; values go as @p0, @p1, …; answers the first column of the first row.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["SyleNixEntities"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
