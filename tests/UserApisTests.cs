/*
 * Integration tests that start the web app through WebApplicationFactory and add an in-memory JSON
 * configuration holding provider and payment records. They call the user endpoints with or without
 * the user headers. Listing tests compare the page's totalRecords and one field of each content
 * item with expected values. Refusal tests check only the status code.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace GALREVAN.OrderService.UserApis.Tests
{
    public class UserApisTests : IClassFixture<WebApplicationFactory<Program>>
    {
        /// <summary>
        /// User and App are the caller's ids, sent as headers. Other serves in the data both as
        /// another user and as another application.
        /// </summary>
        private const string User = "00000000-0000-0000-0000-000000000001";
        private const string App = "00000000-0000-0000-0000-000000000002";
        private const string Other = "00000000-0000-0000-0000-000000000003";

        private readonly WebApplicationFactory<Program> _factory;

        public UserApisTests(WebApplicationFactory<Program> factory)
        {
            // Serialized to JSON, the property names become the PaymentProviders and OrderPayments
            // configuration sections. The GUID strings bind to Guid and the status strings bind to
            // enum members by name. Only amounts 1 to 3 belong to User in App.
            var data = new
            {
                PaymentProviders = new[]
                {
                    new { Name = "second", Order = 2, ApplicationId = App, IsActive = true },
                    new { Name = "inactive", Order = 0, ApplicationId = App, IsActive = false },
                    new { Name = "first", Order = 1, ApplicationId = App, IsActive = true },
                    new { Name = "other", Order = 0, ApplicationId = Other, IsActive = true }
                },
                OrderPayments = new[]
                {
                    new { Amount = 1, ApplicationId = App, UserId = User, StatusEnumObj = "Success" },
                    new { Amount = 2, ApplicationId = App, UserId = User, StatusEnumObj = "Pending" },
                    new { Amount = 3, ApplicationId = App, UserId = User, StatusEnumObj = "Failed" },
                    new { Amount = 4, ApplicationId = App, UserId = Other, StatusEnumObj = "Success" },
                    new { Amount = 5, ApplicationId = Other, UserId = User, StatusEnumObj = "Success" }
                }
            };
            // The JSON source is added after the app's own sources, so its keys take precedence.
            _factory = factory.WithWebHostBuilder(b => b.ConfigureAppConfiguration((_, c) =>
                c.AddJsonStream(new MemoryStream(JsonSerializer.SerializeToUtf8Bytes(data)))));
        }

        /// <summary>
        /// Each call makes a new client, so headers never carry over between requests.
        /// </summary>
        private async Task<HttpResponseMessage> Get(string url, bool signedIn = true)
        {
            var client = _factory.CreateClient();
            if (signedIn)
            {
                client.DefaultRequestHeaders.Add("X-User-Id", User);
                client.DefaultRequestHeaders.Add("X-User-ApplicationId", App);
            }
            return await client.GetAsync(url);
        }

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-success status, so a refused request fails here
        /// instead of at the assertion. The camelCase names follow ASP.NET Core's default JSON
        /// output. ToString on a number element gives its raw text, so amount 1 reads "1".
        /// </summary>
        private static async Task<(int, string)> Page(HttpResponseMessage response, string field)
        {
            response.EnsureSuccessStatusCode();
            var page = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
            var items = page.GetProperty("content").EnumerateArray().Select(i => i.GetProperty(field).ToString());
            return (page.GetProperty("totalRecords").GetInt32(), string.Join(",", items));
        }

        [Fact]
        public async Task ListsActiveProvidersOfTheCallersApplicationInOrder()
        {
            // Of the four providers, "other" is in another application and "inactive" is inactive.
            // Sorting the remaining two by ascending order gives first (1), then second (2).
            Assert.Equal((2, "first,second"), await Page(await Get("api/v1/payment-providers/by-user?sort=+order"), "name"));
        }

        /// <summary>
        /// The expected results, case by case: Success and Pending sorted by amount give 1,2.
        /// Failed gives 3. parentAppId=Other leaves only amount 5. Sorting descending gives 3,2,1,
        /// and page 2 of size 2 skips two and leaves 1, while totalRecords stays 3.
        /// </summary>
        [Theory]
        [InlineData("statusEnumObjs=Success&statusEnumObjs=Pending&sort=amount", 2, "1,2")]
        [InlineData("statusEnumObj=Failed", 1, "3")]
        [InlineData("parentAppId=" + Other, 1, "5")]
        [InlineData("sort=-amount&size=2&page=2", 3, "1")]
        public async Task ListsTheCallersPayments(string query, int total, string amounts)
        {
            Assert.Equal((total, amounts), await Page(await Get("v1/payments/by-user?" + query), "amount"));
        }

        /// <summary>
        /// An unsigned request expects 401. An unknown query key, an undefined status name and a
        /// sort by a missing property each expect 400.
        /// </summary>
        [Theory]
        [InlineData("v1/payments/by-user", false, HttpStatusCode.Unauthorized)]
        [InlineData("v1/payment-providers/by-user?filter=nope", true, HttpStatusCode.BadRequest)]
        [InlineData("v1/payments/by-user?statusEnumObj=Unknown", true, HttpStatusCode.BadRequest)]
        [InlineData("v1/payments/by-user?sort=nope", true, HttpStatusCode.BadRequest)]
        public async Task RefusesBadRequests(string url, bool signedIn, HttpStatusCode status)
        {
            Assert.Equal(status, (await Get(url, signedIn)).StatusCode);
        }
    }
}
