/*
 * Payment states that OrderPayment and both status filters compare against.
 */
namespace GALREVAN.OrderService.Entities.Enums
{
    public enum PaymentStatusEnum
    {
        Pending,
        Success,
        Failed,
        Cancelled
    }
}
