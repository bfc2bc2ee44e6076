/*
 * Payment provider record tied to an application, with a name, an Order number and an active flag.
 */
using System;

namespace GALREVAN.OrderService.Entities
{
    public class PaymentProviderEntity
    {
        public Guid Id { get; set; }

        public Guid ApplicationId { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public bool IsActive { get; set; }
    }
}
