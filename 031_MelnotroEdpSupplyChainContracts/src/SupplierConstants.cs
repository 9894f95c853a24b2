using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    /// <summary>
    /// Contains names of suppliers and their specific part parameters.
    /// </summary>
    public class SupplierConstants
    {
        #region Supplier names

        // Resources must have supplier names in the same form as defined here.
        public static readonly Dictionary<string, string> SupplierSubstitutions = new Dictionary<string, string>
        {
            {"Digi-Key", DigiKeySupplierName},
            {"RS-Components", "RSComponents"},
            {"Allied", "Allied Electronics"}
        };
        #endregion

        #region Additional parameters

        /// <summary>
        /// Used for grabbing a supplier name. The name will be suffixed with a specific index, 
        /// e.g. Supplier 1. 
        /// </summary>
        public const string SupplierParameterName = "Supplier";

        /// <summary>
        /// Used for grabbing a supplier part number. The name will be suffixed with a specific index, 
        /// e.g. Supplier Part Number 1. 
        /// </summary>
        public const string SupplierPartNumberParameterName = "Supplier Part Number";

        /// <summary>
        /// Supplier name for DigiKey
        /// </summary>
        public const string DigiKeySupplierName = "DigiKey";

        /// <summary>
        /// Parameter name to retrieve DigiKey part number
        /// </summary>
        public const string DigiKeyPartNumberParameterName = "DigiKeyPartNumber";

        #endregion

        /// <summary>
        /// Maps known alternate spellings to the form in SupplierSubstitutions; names without an
        /// entry come back unchanged. Matching is exact and case-sensitive, so "Digi-Key" becomes
        /// "DigiKey" but "digi-key" stays as it is. A null supplier throws from the dictionary
        /// lookup.
        /// </summary>
        public static string PrepareSupplierName(string supplier)
        {
            string result;
            return SupplierSubstitutions.TryGetValue(supplier, out result)
                ? result
                : supplier;
        }

        /// <summary>
        /// Gets a name of a supplier for a specific index by adding an index to supplier attribute name.
        /// </summary>
        /// <param name="index">
        /// An index of supplier.
        /// </param>
        /// <returns>
        /// A name of a supplier for a specific index.
        /// </returns>
        public static string GetSupplierParamName(int index)
        {
            // Index is zero-based but the name is one-based: index 0 gives "Supplier 1".
            return string.Format("{0} {1}", SupplierParameterName, index + 1);
        }

        /// <summary>
        /// Gets a supplier part number for a specific index by adding an index to supplier part number attribute name.
        /// </summary>
        /// <param name="index">
        /// An index of supplier.
        /// </param>
        /// <returns>
        /// A supplier part number for a specific index.
        /// </returns>
        public static string GetSupplierPartNumberParamName(int index)
        {
            // Same one-based shift: index 2 gives "Supplier Part Number 3".
            return string.Format("{0} {1}", SupplierPartNumberParameterName, index + 1);
        }
    }
}
