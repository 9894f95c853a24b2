using System;
using System.Collections.Generic;
using System.Resources;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
    /// <summary>
    /// Stand-in for the row form of CellTypeBuilder that CellTypes' built-in tables use
    /// (<c>new CellTypeBuilder("BC_1").Add(8 sources)...ToCellType()</c>). The code base's
    /// CellTypeBuilder has only the capture-description indexer, and the meaning of the eight
    /// columns is not known (they do not match the 10 x 4 capture description), so the rows are
    /// kept but turning them into a cell type refuses: the first use of CellTypes throws.
    /// </summary>
    internal static class CellTypeTableRows
    {
        private static readonly Dictionary<CellTypeBuilder, List<NCCellDatasource[]>> s_rows =
            new Dictionary<CellTypeBuilder, List<NCCellDatasource[]>>();

        public static CellTypeBuilder Add(this CellTypeBuilder builder, params NCCellDatasource[] row)
        {
            lock (s_rows)
            {
                if (!s_rows.TryGetValue(builder, out var rows))
                {
                    s_rows.Add(builder, rows = new List<NCCellDatasource[]>());
                }
                rows.Add(row);
            }
            return builder;
        }

        public static NCCellType ToCellType(this CellTypeBuilder builder) =>
            throw new NotSupportedException(
                $"The built-in cell type table of {builder.Name} cannot be read: the row form of the cell tables is not available in this build.");
    }
}

namespace MELMELIA.Bsdl.Properties
{
    /// <summary>
    /// Stand-in for the generated resources of the part: the built-in cell libraries
    /// (GENERIC_CELL_LIBRARY, BSC_CELL_LIBRARY, STP_CELL_LIBRARY, COMMON_DEFS) are not in the
    /// code base, so looking one up throws MissingManifestResourceException.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager =>
            s_resourceManager ??= new ResourceManager("MELMELIA.Bsdl.Properties.Resources", typeof(Resources).Assembly);
    }
}
