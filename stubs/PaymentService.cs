// Stand-in for the payment service's unpublished library GALREVAN.PaymentService.Business, reading providers from configuration.
using Microsoft.Extensions.Configuration;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.OrderService.Entities;
using GALREVAN.PaymentService.Business.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GALREVAN.PaymentService.Business.Models
{
    public class PaymentProviderQueryModel : PaginationRequest
    {
        public bool? IsActive { get; set; }
    }
}

namespace GALREVAN.PaymentService.Business
{
    public interface IPaymentProviderService
    {
        Task<ResponsePagination<PaymentProviderEntity>> GetAllAsync(Guid applicationId, PaymentProviderQueryModel queryModel);
    }

    public class PaymentProviderService : IPaymentProviderService
    {
        private readonly IConfiguration _configuration;

        public PaymentProviderService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<ResponsePagination<PaymentProviderEntity>> GetAllAsync(Guid applicationId, PaymentProviderQueryModel queryModel)
        {
            var providers = _configuration.GetSection("PaymentProviders").Get<List<PaymentProviderEntity>>() ?? new List<PaymentProviderEntity>();
            return Task.FromResult(providers
                .Where(p => p.ApplicationId == applicationId && (queryModel.IsActive == null || p.IsActive == queryModel.IsActive))
                .ToPagination(queryModel));
        }
    }

    public interface IPaymentProcessor
    {
    }

    public class PaymentProcessor : IPaymentProcessor
    {
    }
}
