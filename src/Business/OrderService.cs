/*
 * Lists one user's payments for an application from the OrderPayments configuration section. On
 * each call OrderService binds that section to OrderPayment records, with nothing cached. It keeps
 * the records whose application and user match, narrows them by the optional single status and
 * status list of OrderPaymentQueryModel, and passes the rest to ToPagination with the same query
 * model.
 */
using Microsoft.Extensions.Configuration;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Entities;
using GALREVAN.OrderService.Entities.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.OrderService.Business
{
    public class OrderPayment
    {
        public Guid Id { get; set; }

        public Guid ApplicationId { get; set; }

        public Guid UserId { get; set; }

        public decimal Amount { get; set; }

        public PaymentStatusEnum StatusEnumObj { get; set; }
    }

    public class OrderPaymentQueryModel : PaginationRequest
    {
        public Guid ApplicationId { get; set; }

        public PaymentStatusEnum? StatusEnumObj { get; set; }

        /// <summary>
        /// Null or empty lets every status pass.
        /// </summary>
        public List<PaymentStatusEnum> StatusEnumObjs { get; set; }
    }

    public interface IOrderService
    {
        Task<ResponsePagination<OrderPayment>> GetAllUserPaymentsAsync(Guid applicationId, OrderPaymentQueryModel queryModel, RequestUser user);
    }

    public class OrderService : IOrderService
    {
        private readonly IConfiguration _configuration;

        public OrderService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// The two status filters apply together: StatusEnumObj Failed with StatusEnumObjs
        /// [Success] matches nothing, while a null StatusEnumObj with [Success, Pending] keeps
        /// amounts 1 and 2 of the test data.
        /// </summary>
        public Task<ResponsePagination<OrderPayment>> GetAllUserPaymentsAsync(Guid applicationId, OrderPaymentQueryModel queryModel, RequestUser user)
        {
            // A missing section binds to null, which becomes an empty list and so an empty page.
            var payments = _configuration.GetSection("OrderPayments").Get<List<OrderPayment>>() ?? new List<OrderPayment>();
            // The application comes from the applicationId argument, not from user.ApplicationId.
            return Task.FromResult(payments
                .Where(p => p.ApplicationId == applicationId && p.UserId == user.UserId)
                .Where(p => queryModel.StatusEnumObj == null || p.StatusEnumObj == queryModel.StatusEnumObj)
                .Where(p => queryModel.StatusEnumObjs == null || !queryModel.StatusEnumObjs.Any() || queryModel.StatusEnumObjs.Contains(p.StatusEnumObj))
                .ToPagination(queryModel));
        }
    }
}
