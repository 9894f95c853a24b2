namespace PartSource.Interface
{
    /// <summary>
    /// Part choice kinds by the key a part source links parts with; the values are those of
    /// Data.PartChoiceType.
    /// </summary>
    public static class PartChoice
    {
        public enum PartChoiceTypeE
        {
            ID = Data.PartChoiceType.OdbcInternalId,
            MFR_AND_MPN = Data.PartChoiceType.OdbcMpn,
            /// <summary>
            /// Supplier SKU and supplier name; Data.PartChoiceType has no counterpart.
            /// </summary>
            SKU_AND_SUPPLIER = 5
        }
    }
}
