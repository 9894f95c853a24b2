/*
 * Serves a fixed set of schematic settings without reading any host preferences: every getter
 * returns a fixed value, apart from the revisions path, which is built from the system temp
 * folder. Grid presets and sheet styles sit in arrays indexed by the integer value of the
 * unit-system or sheet-style enum, so the order of their entries is tied to those enum values.
 * Init, Refresh and SetDelayProjectLoad do nothing, and the device sheet folder list stays empty.
 * Three members are virtual, so a subclass can report GUI mode, sheet caching or multi-part naming
 * differently while keeping the other defaults.
 */
using Melnotro.Sch.Base.Utils;
using Rt_Schematic;
using RT_Workspace;
using System.Collections.Generic;
using System.IO;

namespace Melnotro.Sch.Base.Settings
{
    /// <summary>
    /// Uses default settings from Melnotro
    /// by hardcoding the known values.
    /// Also can be used for NonGUI conversion purposes
    /// </summary>
    public class ArkGlobalSettings : IGlobalSettings
    {
        /// <summary>
        /// Two fixed preset lists: the first is returned for the unit system whose integer value is
        /// 0, and the second for value 1. Any other value makes GetGrids throw
        /// IndexOutOfRangeException.
        /// </summary>
        private readonly IReadOnlyList<Grid>[] grids = new IReadOnlyList<Grid>[]
        {
            new List<Grid>
            {
                // Each list holds three presets, all switched on. The second list's sizes are
                // computed by dividing by 0.0254, rounding with Extensions.RoundStd and casting to
                // int; for example, 10000 / 0.0254 is about 393700.79 before rounding.
                new Grid { On = true, Size = 100000 },
                new Grid { On = true, Size = 500000 },
                new Grid { On = true, Size = 1000000 }
            },
            new List<Grid>
            {
                new Grid { On = true, Size = (int)Extensions.RoundStd(10000 / 0.0254) },
                new Grid { On = true, Size = (int)Extensions.RoundStd(25000 / 0.0254) },
                new Grid { On = true, Size = (int)Extensions.RoundStd(50000 / 0.0254) }
            }
        };

        /// <summary>
        /// Eighteen styles in a fixed order. GetSheetStyle indexes this array by the TSheetStyle
        /// integer value, so entry n serves the style with value n, and a value of 18 or more
        /// throws.
        /// </summary>
        private readonly SheetStyle[] sheetStyles =
        {
            new SheetStyle
            {
                // MarginWidth is never set in any entry, so it keeps its default, unlike
                // AdGlobalSettings, which reads it from preferences.
                XSize = 115000000,
                YSize = 76000000,
                XZones = 4,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 155000000,
                YSize = 111000000,
                XZones = 8,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 223000000,
                YSize = 157000000,
                XZones = 8,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 315000000,
                YSize = 223000000,
                XZones = 12,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 446000000,
                YSize = 315000000,
                XZones = 16,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 95000000,
                YSize = 75000000,
                XZones = 4,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 150000000,
                YSize = 95000000,
                XZones = 6,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 200000000,
                YSize = 150000000,
                XZones = 6,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 320000000,
                YSize = 200000000,
                XZones = 8,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 420000000,
                YSize = 320000000,
                XZones = 16,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 110000000,
                YSize = 85000000,
                XZones = 4,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 140000000,
                YSize = 85000000,
                XZones = 4,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 170000000,
                YSize = 110000000,
                XZones = 6,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 99000000,
                YSize = 79000000,
                XZones = 4,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 154000000,
                YSize = 99000000,
                XZones = 6,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 206000000,
                YSize = 156000000,
                XZones = 6,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 326000000,
                YSize = 206000000,
                XZones = 8,
                YZones = 4
            },
            new SheetStyle
            {
                XSize = 428000000,
                YSize = 328000000,
                XZones = 16,
                YZones = 4
            }
        };

        /// <summary>
        /// Valid list of device sheet folders.
        /// </summary>
        public IReadOnlyList<SheetFolderInfo> DeviceSheetsFolders { get; } = new List<SheetFolderInfo>();

        /// <summary>
        /// Nothing is loaded here: Init and Refresh leave every value as fixed at construction.
        /// </summary>
        public void Init()
        {
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// Virtual, along with IsSheetsCacheEnabled and GetMultiPartNaming, so a subclass can
        /// override just these; the base reports no-GUI mode.
        /// </summary>
        public virtual bool IsNoGUIMode()
        {
            return true;
        }

        public virtual bool IsSheetsCacheEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns the same shared list instance on every call for a given unit system.
        /// </summary>
        public IReadOnlyList<Grid> GetGrids(TUnitSystem unitSystem)
        {
            return grids[(int)unitSystem];
        }

        public SheetStyle GetSheetStyle(TSheetStyle sheetStyle)
        {
            return sheetStyles[(int)sheetStyle];
        }

        /// <summary>
        /// The path getters other than the revisions one return an empty string rather than null.
        /// </summary>
        public string GetMelnotroSystemFolderPath()
        {
            return string.Empty;
        }

        public string GetDefaultLibraryPath()
        {
            return string.Empty;
        }

        public string GetDefaultRecoveryPath()
        {
            return string.Empty;
        }

        public string GetReleaseTemporaryFolderPath()
        {
            return string.Empty;
        }

        public bool GetConvertSpecialStrings()
        {
            return false;
        }

        public TSuperscriptMode GetSuperscriptDesignator()
        {
            return TSuperscriptMode.eNotationMode_Proposed;
        }

        public TSuperscriptMode GetSuperscriptNetLabel()
        {
            return TSuperscriptMode.eNotationMode_Proposed;
        }

        public TSuperscriptMode GetSuperscriptPort()
        {
            return TSuperscriptMode.eNotationMode_Proposed;
        }

        public TSuperscriptMode GetSuperscriptSheetNumber()
        {
            return TSuperscriptMode.eNotationMode_Proposed;
        }

        public TSuperscriptMode GetSuperscriptDocumentNumber()
        {
            return TSuperscriptMode.eNotationMode_Proposed;
        }

        public bool GetDisplayStringAsRotated()
        {
            return false;
        }

        public bool GetDisplayCrossOvers()
        {
            return false;
        }

        public bool GetNetColorOverride()
        {
            return false;
        }

        public virtual MultiPartNaming GetMultiPartNaming()
        {
            return MultiPartNaming.eAlpha;
        }

        public TSize GetManualJunctionsSize()
        {
            return TSize.eJunctionSmall;
        }

        public TSize GetWireAutoJunctionsSize()
        {
            return TSize.eJunctionSmall;
        }

        public TSize GetBusAutoJunctionsSize()
        {
            return TSize.eJunctionMedium;
        }

        public bool GetProtectGraphicallyLockedObjects()
        {
            return false;
        }

        /// <summary>
        /// Component designators are the only expand option returning true; net labels, ports,
        /// sheet numbers and document numbers all return false.
        /// </summary>
        public bool GetExpandComponentDesignators()
        {
            return true;
        }

        public bool GetExpandNetLabelsText()
        {
            return false;
        }

        public bool GetExpandPortsName()
        {
            return false;
        }

        public bool GetExpandSheetNumber()
        {
            return false;
        }

        public bool GetExpandDocumentNumber()
        {
            return false;
        }

        public int GetAFThickenDelay()
        {
            return 60;
        }

        public TUnitSystem GetDefaultUnitSystem()
        {
            return TUnitSystem.eUnitImperial;
        }

        public bool GetUseOrcadPortWidth()
        {
            return false;
        }

        public bool GetManualJunctionsDisplay()
        {
            return true;
        }

        public bool GetWireAutoJunctionsDisplay()
        {
            return true;
        }

        public bool GetBusAutoJunctionsDisplay()
        {
            return true;
        }

        public bool GetAllowDeviceSheetEditing()
        {
            return false;
        }

        public int GetPinNameMargin()
        {
            return 500000;
        }

        /// <summary>
        /// Always false, whereas AdGlobalSettings starts at true. SetDelayProjectLoad below ignores
        /// its argument, so this value never changes.
        /// </summary>
        public bool IsDelayProjectLoad()
        {
            return false;
        }

        public void SetDelayProjectLoad(bool delayEnabled)
        {
            // NOOP
        }

        public bool GetReplaceEmptyValueWithName()
        {
            return false;
        }

        public TLibraryScope GetLibraryScope()
        {
            return TLibraryScope.eLibraryScope_Multiple;
        }

        public bool GetDefaultPrimsPermanent()
        {
            return false;
        }

        public TCursorShape GetGraphicsCursorStyle()
        {
            return TCursorShape.eCursorShape_SmallCross;
        }

        /// <summary>
        /// Builds the path on each call from Path.GetTempPath(), giving the same location
        /// AdGlobalSettings fixes once in its constructor.
        /// </summary>
        public string GetRevisionsTemporaryFolderPath()
        {
            return Path.Combine(Path.GetTempPath(), "Revisions");
        }

        public bool GetDefaultPrimOverridesLibraryComment()
        {
            return false;
        }

        public bool GetDefaultPrimOverridesLibraryDesignator()
        {
            return false;
        }
    }
}
