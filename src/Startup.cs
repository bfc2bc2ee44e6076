using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.OrderService.Business;
using GALREVAN.PaymentService.Business;

namespace GALREVAN.OrderService.UserApis
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllers();
            // Required by the {api-version:apiVersion} route constraint on the controllers;
            // without it those routes do not resolve.
            services.AddApiVersioning();
            // Scoped registrations give one instance per HTTP request, shared by everything
            // resolved in that request.
            services.AddScoped<IHttpRequestHelper, HttpRequestHelper>();
            services.AddScoped<IPaymentProviderService, PaymentProviderService>();
            services.AddScoped<IOrderService, Business.OrderService>();
            services.AddScoped<IPaymentProcessor, PaymentProcessor>();
        }

        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            // The detailed exception page appears only in Development, so other environments do
            // not return stack traces.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            app.UseHttpsRedirection();

            app.UseRouting();

            // Must stay between UseRouting and UseEndpoints so authorization sees the endpoint
            // that routing selected.
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });
        }
    }
}
