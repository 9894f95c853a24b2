namespace Melnotro.BOM
{
    /// <summary>
    /// Where a BOM column's value comes from; Unknown is the zero default.
    /// </summary>
    public enum BomColumnSource
    {
        Unknown = 0,
        PCB = 1,
        Database = 2,
        Server = 3,
        Document = 4,
        Cloud = 5,
        Custom = 6,
        Schematic = 7,
        BOM = 8,
        // Sources of the columns the BOM views add themselves.
        Generated = 9,
        CatalogItem = 10,
        CatalogSupplier = 11,
        CatalogSupplierResult = 12,
        Manual = 13,
        Pcb = PCB,
        Vault = Server,
    }
}
