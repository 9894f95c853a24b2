/*
 * Converts an amount from one currency code to another, and lists the currency codes that are
 * offered.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.EdpInteraction
{
    public interface ICurrencyManager
    {
        /// <summary>
        /// The return type is nullable, so callers must handle a null amount.
        /// </summary>
        decimal? Convert(decimal sourceAmount, string sourceCurrency, string targetCurrency);
        IEnumerable<string> GetAvailableCurrencies();
    }
}
