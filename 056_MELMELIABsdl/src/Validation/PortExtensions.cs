/*
 * Adds a port test that is true only when the port's output cell type has status
 * CELL_WITH_NO_DISABLE and its cell type name starts with "AC"; a port without an output cell
 * gives false.
 */
using MELMELIA.Bsdl.Parser;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
    internal static class PortExtensions
    {
        public static bool HasAcOutputCell(this Port port)
        {
            return port.OutputCell?.CellType.Type == NCCellTypeStatus.CELL_WITH_NO_DISABLE && IsAcPortType(port.OutputCell);
        }

        private static bool IsAcPortType(CellEntry cell)
        {
            return cell.CellTypeName.StartsWith("AC");
        }
    }
}
