// Stand-in for the maker's unpublished GALREVAN.Framework, with sign-in read from request headers.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Entities
{
    public class RequestUser
    {
        public Guid UserId { get; set; }

        public Guid ApplicationId { get; set; }
    }
}

namespace GALREVAN.Framework.Entities.Metadata
{
    public class MetadataValue
    {
    }
}

namespace GALREVAN.Framework.Business
{
    public class PaginationRequest
    {
        public string Sort { get; set; }

        public int PageSize { get; set; }

        public int CurrentPage { get; set; }
    }
}

namespace GALREVAN.Framework.ApiUtils.Responses
{
    public class ResponsePagination<T>
    {
        public List<T> Content { get; set; }

        public int TotalRecords { get; set; }

        public int CurrentPage { get; set; }

        public int PageSize { get; set; }
    }
}

namespace GALREVAN.Framework.Common
{
    public static class PaginationExtensions
    {
        public static ResponsePagination<T> ToPagination<T>(this IEnumerable<T> items, PaginationRequest request)
        {
            var sort = (request.Sort ?? "").Trim();
            if (sort != "")
            {
                var property = typeof(T).GetProperty(sort.TrimStart('+', '-'), BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance)
                    ?? throw new ArgumentException($"Cannot sort by '{sort}'");
                items = sort.StartsWith("-") ? items.OrderByDescending(i => property.GetValue(i)) : items.OrderBy(i => property.GetValue(i));
            }
            var list = items.ToList();
            return new ResponsePagination<T>
            {
                Content = list.Skip((request.CurrentPage - 1) * request.PageSize).Take(request.PageSize).ToList(),
                TotalRecords = list.Count,
                CurrentPage = request.CurrentPage,
                PageSize = request.PageSize
            };
        }
    }
}

namespace GALREVAN.Framework.ApiUtils.Utils
{
    public interface IHttpRequestHelper
    {
        RequestUser GetUser(HttpRequest request);

        Guid? GetApplicationId(HttpRequest request);
    }

    public class HttpRequestHelper : IHttpRequestHelper
    {
        public RequestUser GetUser(HttpRequest request)
        {
            if (Guid.TryParse(request.Headers["X-User-Id"], out var userId) && Guid.TryParse(request.Headers["X-User-ApplicationId"], out var applicationId))
            {
                return new RequestUser { UserId = userId, ApplicationId = applicationId };
            }
            return null;
        }

        public Guid? GetApplicationId(HttpRequest request)
        {
            return Guid.TryParse(request.Headers["X-ApplicationId"], out var applicationId) ? applicationId : null;
        }
    }
}

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase : ControllerBase
    {
        private readonly IHttpRequestHelper _httpRequestHelper;
        private readonly ILogger _logger;

        protected ApiControllerBase(IHttpRequestHelper httpRequestHelper, ILogger logger)
        {
            _httpRequestHelper = httpRequestHelper;
            _logger = logger;
        }

        protected async Task<IActionResult> ExecuteFunction<T>(Func<RequestUser, Guid?, Task<T>> function)
        {
            var user = _httpRequestHelper.GetUser(Request);
            if (user == null)
            {
                return Unauthorized();
            }
            try
            {
                return Ok(await function(user, _httpRequestHelper.GetApplicationId(Request)));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(ex.Message);
            }
        }
    }
}
