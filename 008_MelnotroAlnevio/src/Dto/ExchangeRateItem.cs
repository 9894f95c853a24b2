/*
 * One currency's name and acronym, with its exchange rate stored as a decimal.
 */
namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class ExchangeRateItem
    {
        public string CurrencyName { get; set; }

        public decimal ExchangeRate { get; set; }

        public string Acronym { get; set; }
    }

    #endregion Response Data
}
