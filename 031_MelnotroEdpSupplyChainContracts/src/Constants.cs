/*
 * Holds the fixed source name, category id and category name used for the ODBC custom parts
 * provider.
 */
namespace Melnotro.Edp.SupplyChain.Contracts
{
    public class Constants
    {
        public const string OdbcPartSourceName = "ODBC";
        public const int OdbcCategoryId = 5000000;
        public const string OdbcCategoryName = "Custom Parts Provider";
    }
}
