/*
 * Names a part at a supplier by supplier name and supplier part number; as a struct it compares by
 * field values, so it can key dictionaries.
 */
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public struct SupplierPartDescriptor
    {
        public string SupplierName { get; set; }

        public string SupplierPartNumber { get; set; }

        public SupplierPartDescriptor(string supplierName, string supplierPartNumber)
        {
            SupplierName = supplierName;
            SupplierPartNumber = supplierPartNumber;
        }

        /// <summary>
        /// E.g. ("", "123") or (name, null) throws RequestValidationException.
        /// </summary>
        public void Validate()
        {
            if (string.IsNullOrEmpty(SupplierName) || string.IsNullOrEmpty(SupplierPartNumber))
                throw new RequestValidationException();
        }
    }
}
