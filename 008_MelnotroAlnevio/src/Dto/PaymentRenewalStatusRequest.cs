/*
 * Request body with the result of a subscription renewal payment. It carries the subscription ids,
 * account, amount, tax and total, an integer action status, an error message, the payment id, the
 * currency, and the payment and next renewal dates.
 */
using Melnotro.Alnevio.Attributes;
using System;

namespace Melnotro.Alnevio.Dto
{

    [Route("/F6302919-1D7D-4703-B7E1-790A3E799724")]
    public class PaymentRenewalStatusRequest
    {
        public string TagofSubscrition { get; set; }
        public string NewSubscriptionId { get; set; }
        public string AccountId { get; set; }
        public decimal Amount { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
        public int ActionStatus { get; set; }
        public string ErrorMessage { get; set; }
        public string PaymentId { get; set; }
        public DateTime NextRenewalDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public string Currency { get; set; }
    }
}
