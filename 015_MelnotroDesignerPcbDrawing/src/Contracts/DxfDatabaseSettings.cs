/*
 * Holds a units value that DxfReader reports and the import-settings dialog receives.
 */
using Teigha.DatabaseServices;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public class DxfDatabaseSettings
    {
        public UnitsValue Units { get; set; }
    }
}
