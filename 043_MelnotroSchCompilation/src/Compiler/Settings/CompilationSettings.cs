/*
 * Takes a snapshot of compilation settings from the global settings: multi-part naming, device
 * sheet folders and one grid list per unit system. CreateDefault instead builds a fixed set with
 * dot naming, no folders and two grid lists.
 */
#region Using Directives

using System.Collections.Generic;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Rt_Schematic;

#endregion

namespace Melnotro.Sch.Compilation.Compiler.Settings
{
    public class CompilationSettings : ICompilationSettings
    {
        private readonly MultiPartNaming multiPartNaming;

        private readonly IReadOnlyList<SheetFolderInfo> deviceSheetsFolders;

        private readonly IReadOnlyList<Grid>[] grids;

        
        public CompilationSettings(IGlobalSettings globalSettings)
        {
            multiPartNaming = globalSettings.GetMultiPartNaming();
            deviceSheetsFolders = globalSettings.DeviceSheetsFolders;

            // One slot per TUnitSystem name, filled by casting the slot index to the enum; this
            // expects enum values 0, 1, 2 and so on without gaps, and GetGrids casts back the same
            // way.
            grids = new IReadOnlyList<Grid>[typeof(TUnitSystem).GetEnumNames().Length];
            for (int i = 0, count = grids.Length; i < count; i++)
            {
                grids[i] = globalSettings.GetGrids((TUnitSystem)i);
            }
        }

        private CompilationSettings()
        {
            this.multiPartNaming = MultiPartNaming.UseDot;

            deviceSheetsFolders = new List<SheetFolderInfo>();

            // Two lists, for unit-system indices 0 and 1. Each size in the second is the matching
            // first size divided by 0.254 and rounded, so 100000 becomes 393701.
            grids = new IReadOnlyList<Grid>[]
            {
                new List<Grid>
                {
                    new Grid { On = true, Size = 100000 },
                    new Grid { On = true, Size = 500000 },
                    new Grid { On = true, Size = 1000000 },
                },
                new List<Grid>
                {
                    new Grid { On = true, Size = (int)(393700.7874015748).RoundStd() },
                    new Grid { On = true, Size = (int)(984251.968503937).RoundStd() },
                    new Grid { On = true, Size = (int)(1968503.937007874).RoundStd() },
                }
            };
        }


        public static CompilationSettings CreateDefault() => new CompilationSettings();

        public MultiPartNaming GetMultiPartNaming() => this.multiPartNaming;

        public IReadOnlyList<SheetFolderInfo> GetDeviceSheetsFolders() => this.deviceSheetsFolders;

        public IReadOnlyList<Grid> GetGrids(TUnitSystem unitSystem) => this.grids[(int)unitSystem];
    }
}
