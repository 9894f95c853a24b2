/*
 * Converts amounts between currencies and lists the known currencies by delegating to a supplier
 * manager. That manager is obtained from the client after the client starts its integrated library
 * server. It is held in static state shared by all instances and set up lazily on the first call
 * to either public method.
 */
using System;
using System.Collections.Generic;

using Melnotro.Dxp.Classes;

using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;

using RT_SupplierManager;

using DXP;

namespace Melnotro.Edp.SupplyChain
{
    public class CurrencyManager : ICurrencyManager
    {
        private static volatile bool isInitialized;
        private static ISupplierManager supplierManager;
        private static readonly object initLock = new object();

        public decimal? Convert(decimal sourceAmount, string sourceCurrency, string targetCurrency)
        {
            EnsureInitialized();

            // EnsureInitialized has already run, but equal codes (ignoring case) return the amount
            // unchanged with no supplier call. sourceCurrency must not be null here.
            if (sourceCurrency.Equals(targetCurrency, StringComparison.OrdinalIgnoreCase))
            {
                return sourceAmount;
            }

            // The supplier works in double, so precision beyond about 15 significant digits can be
            // lost in both directions.
            var fromDouble = System.Convert.ToDouble(sourceAmount);
            var result = supplierManager.ConvertCurrency(fromDouble, sourceCurrency, targetCurrency);

            // NaN from the supplier means no conversion was available, and the method reports that
            // as null.
            if (double.IsNaN(result))
            {
                return null;
            }

            // Convert.ToDecimal throws OverflowException for infinity or for magnitudes outside
            // decimal's range.
            return System.Convert.ToDecimal(result);
        }

        public IEnumerable<string> GetAvailableCurrencies()
        {
            EnsureInitialized();
            var result = new ADStrings();
            supplierManager.FillCurrencyList(result);

            // Turns the filled list into a sequence using its count and its item accessor.
            return result.GetCount().GetEnumerable(result.GetItem);
        }

        /// <summary>
        /// Thread-safe: the flag is set only after the server has started and a supplier manager
        /// was obtained, so a failed attempt is retried on the next call.
        /// </summary>
        private static void EnsureInitialized()
        {
            if (isInitialized)
            {
                return;
            }

            lock (initLock)
            {
                if (isInitialized)
                {
                    return;
                }

                GlobalVars.Client.StartServer("IntegratedLibrary");
                supplierManager = EDP.Utils.GetSupplierManager();
                isInitialized = supplierManager != null;
            }
        }
    }
}
