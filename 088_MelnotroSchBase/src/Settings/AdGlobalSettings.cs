/*
 * Reads schematic preferences from the host's SCH server module and workspace into private fields,
 * then serves them through plain getters that never call the host again. Init loads only until a
 * load has succeeded, while Refresh loads every time. A load happens only when the SCH server can
 * be fetched and implements IPreferences; otherwise nothing changes and no error is raised.
 * LoadFrom fills grid presets, sheet styles, paths and flags, rebuilds the device sheet folder
 * list, and only then marks the settings initialized. Until that first load finishes, getters
 * return type defaults, such as null grid lists and most paths null. The delay-project-load flag
 * is separate state that loading never touches.
 */
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Sch.Base.Utils;
using Autofac;
using DXP;
using NLog;
using RT_ClientServerInterface;
using RT_IntegratedLibrary;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

namespace Melnotro.Sch.Base.Settings
{
    /// <summary>
    /// Standard implementation of IGlobalSettings interface
    /// Should only used when in GUI mode
    /// </summary>
    public class AdGlobalSettings : IGlobalSettings
    {
        /// <summary>
        /// Shared by all instances; LoadFrom writes one info entry per completed load, and the
        /// first completed load logs a different message from later ones.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once in the constructor and never reloaded, so it stays the system temp folder plus
        /// "Revisions" for the object's lifetime, unlike the releases path, which LoadFrom
        /// overwrites.
        /// </summary>
        private readonly string revisionsTemporaryFolderPath;
        private string melnotroSystemFolderPath;
        private string defaultLibraryPath;
        private string defaultRecoveryPath;
        private string releaseTemporaryFolderPath;

        private bool convertSpecialStrings;
        private TSuperscriptMode superscriptDesignator;
        private TSuperscriptMode superscriptNetLabel;
        private TSuperscriptMode superscriptPort;
        private TSuperscriptMode superscriptSheetNumber;
        private TSuperscriptMode superscriptDocumentNumber;
        private bool displayStringAsRotated;
        private bool displayCrossOvers;
        private bool netColorOverride;

        /// <summary>
        /// One slot per TUnitSystem name, indexed by the enum's integer value. LoadFrom fills only
        /// the imperial and metric slots, so any other slot stays null, and every slot is null
        /// before the first load.
        /// </summary>
        private readonly IReadOnlyList<Grid>[] grids =
            new IReadOnlyList<Grid>[typeof(TUnitSystem).GetEnumNames().Length];

        /// <summary>
        /// One entry per TSheetStyle name, indexed by the enum's integer value; LoadFrom writes
        /// each field directly into the array slot for every sheet style value.
        /// </summary>
        private readonly SheetStyle[] sheetStyles =
            new SheetStyle[typeof(TSheetStyle).GetEnumNames().Length];

        private MultiPartNaming multiPartNaming;
        private TSize manualJunctionsSize;
        private TSize wireAutoJunctionsSize;
        private TSize busAutoJunctionsSize;
        private int pinNameMargin;
        private bool allowDeviceSheetEditing;
        /// <summary>
        /// Starts true and is changed only by SetDelayProjectLoad; LoadFrom never resets it, so a
        /// refresh keeps whatever the caller last set.
        /// </summary>
        private bool delayProjectLoad = true;
        private bool protectGraphicallyLockedObjects;
        private bool expandComponentDesignators;
        private bool expandNetLabelsText;
        private bool expandPortsName;
        private bool expandSheetNumber;
        private bool expandDocumentNumber;
        private int thickenDelay;
        private TUnitSystem defaultUnitSystem;
        private bool useOrcadPortWidth;
        private bool manualJunctionsDisplay;
        private bool wireAutoJunctionsDisplay;
        private bool busAutoJunctionsDisplay;
        private bool defaultPrimOverridesLibraryComment;
        private bool defaultPrimOverridesLibraryDesignator;
        private TLibraryScope libraryScope;
        private bool replaceEmptyValueWithName;
        private bool defaultPrimsPermanent;
        private TCursorShape graphicsCursorStyle;

        /// <summary>
        /// Valid list of device sheet folders.
        /// </summary>
        public IReadOnlyList<SheetFolderInfo> DeviceSheetsFolders { get; private set; } = new List<SheetFolderInfo>();

        /// <summary>
        /// Becomes true only at the end of a LoadFrom run that did not throw. Init checks it, so a
        /// failed or skipped load lets a later Init try again.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Apart from the delay flag, only the revisions and releases paths are set here (projects
        /// are typed by the releases path before any load). Every other value keeps its type
        /// default until the first successful load.
        /// </summary>
        public AdGlobalSettings()
        {
            // Both paths sit under Path.GetTempPath(); the releases value holds until LoadFrom
            // replaces it with the workspace's releases folder.
            revisionsTemporaryFolderPath = Path.Combine(Path.GetTempPath(), "Revisions");
            releaseTemporaryFolderPath = Path.Combine(Path.GetTempPath(), "Releases");
        }

        public void Init()
        {
            // Once a load has succeeded, Init does nothing, so callers needing current preferences
            // must call Refresh instead.
            if (!initialized)
            {
                Refresh();
            }
        }

        public void Refresh()
        {
            // GetSchServer yields null when the lookup throws. A null or non-IPreferences module
            // fails the pattern test, leaving every field as it was.
            if (GetSchServer() is IPreferences preferences)
                LoadFrom(preferences);
        }

        /// <summary>
        /// Load the global settings from melnotro database preferences
        /// </summary>
        private void LoadFrom(IPreferences prefs)
        {
            // Grid settings
            foreach (TUnitSystem unitSystem in new[] { TUnitSystem.eUnitImperial, TUnitSystem.eUnitMetric })
            {
                // Built fresh per unit system and stored whole, so a list returned earlier by
                // GetGrids keeps its old presets after a refresh.
                var presetSettings = new List<Grid>();

                // The preset count is read once before the loop, and i runs from 0 to count - 1;
                // for example, a count of 3 reads presets 0, 1 and 2.
                for (int i = 0, count = prefs.GridPresetsCount(unitSystem); i < count; i++)
                {
                    // The using declaration disposes each preset's wrapper at the end of its
                    // iteration, so both values are read while the wrapper is still alive.
                    using var presetSettingsWrapper = new ComWrapperExt<IGridSetting>(prefs.GridPresetAt(unitSystem, i), prefs, false);
                    presetSettings.Add(new Grid
                    {
                        On = presetSettingsWrapper.Value.GetState_SnapGridOn(),
                        Size = presetSettingsWrapper.Value.GetState_SnapGridSize()
                    });
                }

                grids[(int)unitSystem] = presetSettings;
            }

            // A method value of 0 selects alphabetic part naming; any other value picks numeric
            // naming, whose style depends on the separator string.
            if (prefs.Get_MultiPartNamingMethod() == 0)
            {
                multiPartNaming = MultiPartNaming.eAlpha;
            }
            else
            {
                // Only an exact "." separator gives dot-separated names; any other separator, such
                // as ":" or "-", falls through to colon-separated.
                multiPartNaming = prefs.Get_MultiPartSeparator().Equals(".") ?
                    MultiPartNaming.eNumericDotSeparated :
                    MultiPartNaming.eNumericColonSeparated;
            }

            // Enum.GetValues walks every defined sheet style, and each value is used as an array
            // index. This relies on the values running from 0 up to the number of names minus 1,
            // which matches the array size.
            foreach (TSheetStyle sheetStyle in (TSheetStyle[])Enum.GetValues(typeof(TSheetStyle)))
            {
                sheetStyles[(int)sheetStyle].XSize = prefs.Get_SheetStyle_XSize(sheetStyle);
                sheetStyles[(int)sheetStyle].YSize = prefs.Get_SheetStyle_YSize(sheetStyle);
                sheetStyles[(int)sheetStyle].XZones = prefs.Get_SheetStyle_XZones(sheetStyle);
                sheetStyles[(int)sheetStyle].YZones = prefs.Get_SheetStyle_YZones(sheetStyle);
                sheetStyles[(int)sheetStyle].MarginWidth = prefs.Get_SheetStyle_MarginWidth(sheetStyle);
            }

            // Unlike the other values, this path comes from the client API rather than from the
            // SCH preferences.
            melnotroSystemFolderPath = GlobalVars.ClientApi.SpecialFolder_MelnotroSystem();

            // Library, recovery and releases paths come from the workspace service resolved
            // through IoCProvider; the wrapper is disposed when the block ends, after all three
            // values are copied.
            var workspace = IoCProvider.Resolve<IWorkspace>();
            using (var workspacePreferencesWrapper = new ComWrapperExt<IWorkspacePreferences>(workspace.DM_Preferences(), workspace, false))
            {
                var workspacePreferences = workspacePreferencesWrapper.Value;
                defaultLibraryPath = workspacePreferences.GetDefaultLibraryPath();
                defaultRecoveryPath = workspacePreferences.GetDefaultRecoveryPath();
                // Overwrites the temp-folder releases path set in the constructor.
                releaseTemporaryFolderPath = workspacePreferences.GetReleasesTemporaryFolder();
            }

            convertSpecialStrings = prefs.Get_ConvertSpecialStrings();
            superscriptDesignator = prefs.Get_SuperscriptDesignator();
            superscriptNetLabel = prefs.Get_SuperscriptNetLabel();
            superscriptPort = prefs.Get_SuperscriptPort();
            superscriptSheetNumber = prefs.Get_SuperscriptSheetNumber();
            superscriptDocumentNumber = prefs.Get_SuperscriptDocumentNumber();
            displayCrossOvers = prefs.Get_DisplayCrossOvers();
            displayStringAsRotated = prefs.Get_DisplayStringsAsRotated();
            netColorOverride = prefs.Get_NetColorOverride();
            replaceEmptyValueWithName = prefs.Get_ReplaceEmptyValueWithName();
            defaultPrimsPermanent = prefs.Get_DefaultPrimsPermanent();

            manualJunctionsSize = prefs.Get_ManualJunctionsSize();
            wireAutoJunctionsSize = prefs.Get_WireAutoJunctionsSize();
            busAutoJunctionsSize = prefs.Get_BusAutoJunctionsSize();

            pinNameMargin = prefs.Get_PinNameMargin();

            allowDeviceSheetEditing = prefs.Get_AllowDeviceSheetEditing();

            protectGraphicallyLockedObjects = prefs.Get_ProtectGraphicallyLockedObjects();

            expandComponentDesignators = prefs.Get_ExpandComponentDesignators();
            expandNetLabelsText = prefs.Get_ExpandNetLabelsText();
            expandPortsName = prefs.Get_ExpandPortsName();
            expandSheetNumber = prefs.Get_ExpandSheetNumber();
            expandDocumentNumber = prefs.Get_ExpandDocumentNumber();

            thickenDelay = prefs.Get_AF_ThickenDelay();

            defaultUnitSystem = prefs.Get_DefaultUnitSystem();

            useOrcadPortWidth = prefs.Get_UseOrcadPortWidth();

            manualJunctionsDisplay = prefs.Get_ManualJunctionsDisplay();
            wireAutoJunctionsDisplay = prefs.Get_WireAutoJunctionsDisplay();
            busAutoJunctionsDisplay = prefs.Get_BusAutoJunctionsDisplay();

            graphicsCursorStyle = prefs.Get_GraphicsCursorStyle();

            defaultPrimOverridesLibraryComment = prefs.Get_DefaultPrimOverridesLibraryComment();
            defaultPrimOverridesLibraryDesignator = prefs.Get_DefaultPrimOverridesLibraryDesignator();
            libraryScope = prefs.Get_LibraryScope();

            // Runs after all preference fields are set, so an exception here leaves those fields
            // updated but initialized still false.
            CollectDeviceSheetsFolders();

            // Reached only when every step above returned normally; the first such run sets
            // initialized, and later runs just log a refresh.
            if (!initialized)
            {
                initialized = true;
                Logger.Info("Global settings initialized");
            }
            else
            {
                Logger.Info("Global settings refreshed");
            }
        }

        private void CollectDeviceSheetsFolders()
        {
            var folders = new List<SheetFolderInfo>();

            // The manager is resolved on each call. Folder i pairs the path and the subfolder flag
            // read at the same index, for i from 0 to count - 1.
            var manager = IoCProvider.Resolve<IDeviceSheetManager>();
            var foldersCount = manager.GetFoldersCount();
            for (var i = 0; i < foldersCount; i++)
                folders.Add(
                    new SheetFolderInfo(manager.GetFolders_FolderPath(i), manager.GetFolders_SearchSubFolders(i)));

            // Replaces the property with a new list instead of editing the old one, so a list a
            // caller already holds keeps the previous folders.
            DeviceSheetsFolders = folders;
        }

        [ExcludeFromCodeCoverage]
        private IServerModule GetSchServer()
        {
            try
            {
                // Any exception from the lookup is swallowed and turned into null, which makes
                // Refresh skip loading.
                return GlobalVars.Client.GetServerModuleByName("SCH");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Always false here, the opposite of ArkGlobalSettings, which reports no-GUI mode.
        /// </summary>
        public bool IsNoGUIMode()
        {
            return false;
        }

        public bool IsSheetsCacheEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns null before the first load and for any unit system other than imperial or
        /// metric; a value outside the array's range throws IndexOutOfRangeException.
        /// </summary>
        public IReadOnlyList<Grid> GetGrids(TUnitSystem unitSystem)
        {
            return grids[(int)unitSystem];
        }

        /// <summary>
        /// Returns the slot for the given style as last written by LoadFrom; before any load, its
        /// fields hold their type defaults.
        /// </summary>
        public SheetStyle GetSheetStyle(TSheetStyle sheetStyle)
        {
            return sheetStyles[(int)sheetStyle];
        }

        public string GetMelnotroSystemFolderPath()
        {
            return melnotroSystemFolderPath;
        }

        public string GetDefaultLibraryPath()
        {
            return defaultLibraryPath;
        }

        public string GetDefaultRecoveryPath()
        {
            return defaultRecoveryPath;
        }

        /// <summary>
        /// Gives the temp "Releases" folder until a load succeeds, then the workspace's releases
        /// folder.
        /// </summary>
        public string GetReleaseTemporaryFolderPath()
        {
            return releaseTemporaryFolderPath;
        }

        public bool GetConvertSpecialStrings()
        {
            return convertSpecialStrings;
        }

        public TSuperscriptMode GetSuperscriptDesignator()
        {
            return superscriptDesignator;
        }

        public TSuperscriptMode GetSuperscriptNetLabel()
        {
            return superscriptNetLabel;
        }

        public TSuperscriptMode GetSuperscriptPort()
        {
            return superscriptPort;
        }

        public TSuperscriptMode GetSuperscriptSheetNumber()
        {
            return superscriptSheetNumber;
        }

        public TSuperscriptMode GetSuperscriptDocumentNumber()
        {
            return superscriptDocumentNumber;
        }

        public bool GetDisplayStringAsRotated()
        {
            return displayStringAsRotated;
        }

        public bool GetDisplayCrossOvers()
        {
            return displayCrossOvers;
        }

        public bool GetNetColorOverride()
        {
            return netColorOverride;
        }

        public bool GetReplaceEmptyValueWithName()
        {
            return replaceEmptyValueWithName;
        }

        public string GetRevisionsTemporaryFolderPath()
        {
            return revisionsTemporaryFolderPath;
        }

        public bool GetDefaultPrimOverridesLibraryComment()
        {
            return defaultPrimOverridesLibraryComment;
        }

        public bool GetDefaultPrimOverridesLibraryDesignator()
        {
            return defaultPrimOverridesLibraryDesignator;
        }

        public MultiPartNaming GetMultiPartNaming()
        {
            return multiPartNaming;
        }

        public TSize GetManualJunctionsSize()
        {
            return manualJunctionsSize;
        }

        public TSize GetWireAutoJunctionsSize()
        {
            return wireAutoJunctionsSize;
        }

        public TSize GetBusAutoJunctionsSize()
        {
            return busAutoJunctionsSize;
        }

        public bool GetProtectGraphicallyLockedObjects()
        {
            return protectGraphicallyLockedObjects;
        }

        public bool GetExpandComponentDesignators()
        {
            return expandComponentDesignators;
        }

        public bool GetExpandNetLabelsText()
        {
            return expandNetLabelsText;
        }

        public bool GetExpandPortsName()
        {
            return expandPortsName;
        }

        public bool GetExpandSheetNumber()
        {
            return expandSheetNumber;
        }

        public bool GetExpandDocumentNumber()
        {
            return expandDocumentNumber;
        }

        public int GetAFThickenDelay()
        {
            return thickenDelay;
        }

        public TUnitSystem GetDefaultUnitSystem()
        {
            return defaultUnitSystem;
        }

        public bool GetUseOrcadPortWidth()
        {
            return useOrcadPortWidth;
        }

        public bool GetManualJunctionsDisplay()
        {
            return manualJunctionsDisplay;
        }

        public bool GetWireAutoJunctionsDisplay()
        {
            return wireAutoJunctionsDisplay;
        }

        public bool GetBusAutoJunctionsDisplay()
        {
            return busAutoJunctionsDisplay;
        }

        public bool GetAllowDeviceSheetEditing()
        {
            return allowDeviceSheetEditing;
        }

        public int GetPinNameMargin()
        {
            return pinNameMargin;
        }

        public bool IsDelayProjectLoad()
        {
            return delayProjectLoad;
        }

        public void SetDelayProjectLoad(bool delayEnabled)
        {
            delayProjectLoad = delayEnabled;
        }

        public TLibraryScope GetLibraryScope()
        {
            return libraryScope;
        }

        public bool GetDefaultPrimsPermanent()
        {
            return defaultPrimsPermanent;
        }

        public TCursorShape GetGraphicsCursorStyle()
        {
            return graphicsCursorStyle;
        }
    }
}
