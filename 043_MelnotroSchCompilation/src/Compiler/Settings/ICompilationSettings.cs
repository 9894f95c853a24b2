/*
 * Exposes compilation settings as read-only results, with grids looked up per unit system.
 */
using System.Collections.Generic;
using Melnotro.Sch.Base.Settings;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Compiler.Settings
{
    public interface ICompilationSettings
    {
        MultiPartNaming GetMultiPartNaming();
        IReadOnlyList<SheetFolderInfo> GetDeviceSheetsFolders();

        /// <summary>
        /// The unit system argument selects which grid list the implementation returns.
        /// </summary>
        IReadOnlyList<Grid> GetGrids(TUnitSystem unitSystem);
    }
}
