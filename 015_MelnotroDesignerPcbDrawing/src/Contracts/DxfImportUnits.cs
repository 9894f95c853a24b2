/*
 * Lists the two unit choices offered for a DXF import: millimeters or mils.
 */
namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public enum DxfImportUnits
    {
        Millimeters,
        Mils
    }
}
