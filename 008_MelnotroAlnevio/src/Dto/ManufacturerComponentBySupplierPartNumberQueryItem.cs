/*
 * One lookup key made of a supplier name and a supplier part number. The Category attribute marks
 * both as required.
 */
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    public class ManufacturerComponentBySupplierPartNumberQueryItem
    {
        [Category("Required")]
        [Description("Supplier name.")]
        public string SupplierName { get; set; }

        [Category("Required")]
        [Description("Supplier part number.")]
        public string SupplierPartNumber { get; set; }
    }

    #endregion Request Parameters
}
