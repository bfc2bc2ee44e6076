/*
 * Returns a page of the user's order payments. The application id is chosen in this order:
 * parentAppId if given, else the id ExecuteFunction supplies, else the user's own. The filter JSON
 * seeds the query model. Paging, sort and application id are then always overwritten. The two
 * status filters are copied only when the query string carries them. The order service gets the
 * chosen id, the query model and the user.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.OrderService.Business;
using GALREVAN.OrderService.Entities.Enums;
using GALREVAN.PaymentService.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.OrderService.UserApis
{
    [ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/payments/by-user")]
    [Route("api/v{api-version:apiVersion}/payments/by-user")]
    [ApiController]
    public class UserPaymentsController : ApiControllerBase
    {
        private readonly IOrderService _orderService;
        private readonly IPaymentProcessor _paymentProcessor;

        public UserPaymentsController(IOrderService orderService,
                                        IPaymentProcessor paymentProcessor,
                                        IHttpRequestHelper httpRequestHelper,
                                        ILogger<UserPaymentsController> logger)
            : base(httpRequestHelper, logger)
        {
            _orderService = orderService;
            _paymentProcessor = paymentProcessor;
        }

        [HttpGet]
        [ProducesResponseType(typeof(ResponsePagination<OrderPayment>), 200)]
        public virtual async Task<IActionResult> GetAllPaymentsAsync(
               [FromQuery] Guid? parentAppId,
               [FromQuery] PaymentStatusEnum? statusEnumObj,
               [FromQuery] List<PaymentStatusEnum> statusEnumObjs,
                [FromQuery] int page = 1,
               [FromQuery] int size = 20,
               [FromQuery] string sort = "",
               [FromQuery] string filter = "{ }"
           )
        {
            // The lambda gets the current user and an optional application id from the base
            // class's ExecuteFunction.
            return await ExecuteFunction(async (user, appId) =>
            {
                // Example: with appId null, user.ApplicationId A and parentAppId P, appIdTemp
                // becomes A, then P.
                var appIdTemp = appId ?? user.ApplicationId;
                if (parentAppId != null)
                {
                    appIdTemp = parentAppId.Value;
                }
                // Newtonsoft is used here, so property names in the filter bind without regard to
                // case; the default "{ }" gives a model with no fields set.
                var queryModel = JsonConvert.DeserializeObject<OrderPaymentQueryModel>(filter);
                queryModel.Sort = sort;
                queryModel.PageSize = size;
                queryModel.CurrentPage = page;
                queryModel.ApplicationId = appIdTemp;

                // Only copied when given, so a StatusEnumObj from the filter is kept if the query
                // string omits it.
                if (statusEnumObj!=null)
                {
                    queryModel.StatusEnumObj = statusEnumObj;
                }    
                // An empty list from model binding leaves any filter-supplied StatusEnumObjs in
                // place.
                if (statusEnumObjs != null && statusEnumObjs.Any())
                {
                    queryModel.StatusEnumObjs = statusEnumObjs;
                }

                // The chosen id is passed both as an argument and inside the query model set
                // above.
                return await _orderService.GetAllUserPaymentsAsync(appIdTemp, queryModel, user);
            });
        }
    }
}
