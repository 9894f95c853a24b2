/*
 * Pairs an amount with a currency code and cannot be changed once built. The decimal constructor
 * converts the amount to double, so high-precision amounts can lose digits.
 */
namespace Melnotro.SupplyChain.Views
{
    public struct MoneyValue
    {
        public double Amount { get; }

        public string CurrencyCode { get; }

        public MoneyValue(double amount, string currencyCode)
        {
            Amount = amount;
            CurrencyCode = currencyCode;
        }

        public MoneyValue(decimal amount, string currencyCode)
            : this((double)amount, currencyCode)
        {
        }
    }
}
