/*
 * Lists active payment providers one page at a time through a single versioned GET action. The
 * filter query string is parsed as JSON into a query model. Sort and paging values from the query
 * string then overwrite its fields, and the active flag is forced on. The model then goes to the
 * provider service, scoped to an application id.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.PaymentService.Business;
using GALREVAN.PaymentService.Business.Models;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace GALREVAN.OrderService.UserApis
{
    /// <summary>
    /// Both routes reach the same action, with or without the "api/" prefix.
    /// </summary>
    [ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/payment-providers/by-user")]
    [Route("api/v{api-version:apiVersion}/payment-providers/by-user")]
    [ApiController]
    public class UserPaymentProvidersController : ApiControllerBase
    {
        private readonly IPaymentProviderService _paymentProviderService;

        public UserPaymentProvidersController(IPaymentProviderService paymentProviderService, IHttpRequestHelper httpRequestHelper, ILogger<UserPaymentProvidersController> logger) : base(httpRequestHelper, logger)
        {
            _paymentProviderService = paymentProviderService;
        }

        [HttpGet]
        [ProducesResponseType(typeof(ResponsePagination<PaymentProviderEntity>), 200)]
        public virtual async Task<IActionResult> GetActiveProviders(
               [FromQuery] int page = 1,
               [FromQuery] int size = 20,
               [FromQuery] string sort = "+order",
               [FromQuery] string filter = "{}"
           )
        {
            // The base class's ExecuteFunction calls the lambda with the current user and an
            // application id that may be null.
            return await ExecuteFunction(async (user, applicationId) =>
            {
                // Uses System.Text.Json with default options, so property names in the filter must
                // match the model's casing exactly to bind.
                var queryModel = JsonSerializer.Deserialize<PaymentProviderQueryModel>(filter);
                queryModel.Sort = sort;
                queryModel.PageSize = size;
                queryModel.CurrentPage = page;
                // Set after deserializing, so a filter asking for inactive providers is
                // overridden.
                queryModel.IsActive = true;
                // When no application id is supplied, the user's own ApplicationId scopes the
                // query.
                return await _paymentProviderService.GetAllAsync(applicationId ?? user.ApplicationId, queryModel);
            });
        }
    }
}
