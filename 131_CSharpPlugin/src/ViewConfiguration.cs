/*
 * Holds a document view's display settings and pushes every change to the live view. Each of the
 * three parts owns an optional DocumentViewInstance and forwards changes to it: section planes go
 * to the objects cutter, color options become apply-visual-settings commands, and the projection
 * type goes to the view. ViewConfiguration groups the three parts behind the options interfaces.
 * It also saves and loads color and projection values through an INI file and reads them from a
 * previous version's registry key. Instances built with a null view, such as the static defaults,
 * only store values and serve as sources for CopyFrom.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RT_ClientServerInterface;
using RT_MBA.ViewConfiguration;
using RT_MBA.Types;
using DXP;
using Microsoft.Win32;
using Melnotro.Dxp.ClientApi;
using Newtonsoft.Json;
using RT_MBA;
using CSharpPlugin.PCBLoad.Legacy;
using CSharpPlugin.Utils;

namespace CSharpPlugin
{
    /// <summary>
    /// Snapshot of the three clip planes' enabled and flipped flags, reduced to a single integer
    /// code by GetFunctionCode.
    /// </summary>
    public class ObjectsCutterPlane
    {
        public enum Direction
        {
            Normal,
            Flipped
        };

        /// <summary>
        /// Each axis has one pair of fields; they change only through Set.
        /// </summary>
        private bool clipPlaneXEnable;
        private Direction clipPlaneXDirection;
        private bool clipPlaneYEnable;
        private Direction clipPlaneYDirection;
        private bool clipPlaneZEnable;
        private Direction clipPlaneZDirection;

        /// <summary>
        /// Copies only Enabled and Flipped from each axis's options and ignores the other option
        /// fields, so all three arguments must be non-null.
        /// </summary>
        public void Set(SectionViewPlaneOptions sectionViewPlaneXOptions,
                        SectionViewPlaneOptions sectionViewPlaneYOptions,
                        SectionViewPlaneOptions sectionViewPlaneZOptions)
        {
            this.clipPlaneXEnable = sectionViewPlaneXOptions.Enabled;
            this.clipPlaneXDirection = sectionViewPlaneXOptions.Flipped ? Direction.Flipped : Direction.Normal;

            this.clipPlaneYEnable = sectionViewPlaneYOptions.Enabled;
            this.clipPlaneYDirection = sectionViewPlaneYOptions.Flipped ? Direction.Flipped : Direction.Normal;

            this.clipPlaneZEnable = sectionViewPlaneZOptions.Enabled;
            this.clipPlaneZDirection = sectionViewPlaneZOptions.Flipped ? Direction.Flipped : Direction.Normal;
        }

        /// <summary>
        /// True only when none of the three planes is enabled, whatever their directions.
        /// </summary>
        public bool NoOnePlaneActive()
        {
            return !AtLeastOnePlaneActive();
        }

        public bool AtLeastOnePlaneActive()
        {
            return (clipPlaneXEnable || clipPlaneYEnable || clipPlaneZEnable);
        }

        /// <summary>
        /// Packs the six flags into bits 5..0, so the result lies between 0 and 63.
        /// </summary>
        public int GetFunctionCode()
        {
            int code = 0;
            // The X pair takes bits 5 and 4, Y takes bits 3 and 2, and Z takes bits 1 and 0; an
            // enable flag is the higher bit of its pair.
            code += (clipPlaneXEnable ? 1 : 0) << 5;
            // A direction bit is 1 for Normal, so flipped planes add nothing; e.g. X enabled and
            // normal, Y disabled and flipped, Z enabled and flipped gives 32 + 16 + 2 = 50, and
            // all planes disabled but normal gives 16 + 4 + 1 = 21.
            code += ((clipPlaneXDirection == Direction.Normal) ? 1 : 0) << 4;
            code += (clipPlaneYEnable ? 1 : 0) << 3;
            code += ((clipPlaneYDirection == Direction.Normal) ? 1 : 0) << 2;
            code += (clipPlaneZEnable ? 1 : 0) << 1;
            code += (clipPlaneZDirection == Direction.Normal) ? 1 : 0;

            return code;
        }
    }

    /// <summary>
    /// A single configurable color that reports Color1 changes to its owning ColorConfiguration.
    /// </summary>
    public class ColorOption : IMBA_ColorOption
    {
        public ColorConfiguration.ColorOptionName ColorOptionName { set; get; }
        public bool AllowDisable { set; get; }
        public bool Enabled { set; get; }
        public bool SingleColor { set; get; }
        public uint Color1 { set; get; }
        public uint Color2 { set; get; }
        public int ColorID1 { set; get; }
        public int ColorID2 { set; get; }
        public string Name { set; get; }


        /// <summary>
        /// May be null, as in the static defaults; calling SetState_Color1 on such an instance
        /// would dereference null, so those instances are only read.
        /// </summary>
        private readonly ColorConfiguration colorConfiguration;

        public ColorOption(ColorConfiguration colorConfiguration)
        {
            this.colorConfiguration = colorConfiguration;
        }


        /// <summary>
        /// Writes through the interface setters for Enabled and the two colors and assigns the
        /// other properties directly.
        /// </summary>
        public void CopyFrom(ColorOption other)
        {
            var thisColorOption = this as IMBA_ColorOption;

            // ColorOptionName is assigned before SetState_Enabled and SetState_Color1 so that the
            // command sent from SetState_Color1 carries the copied name and enabled state.
            ColorOptionName = other.ColorOptionName;
            AllowDisable = other.AllowDisable;
            thisColorOption.SetState_Enabled(other.Enabled);
            SingleColor = other.SingleColor;
            thisColorOption.SetState_Color1(other.Color1);
            thisColorOption.SetState_Color2(other.Color2);
            ColorID1 = other.ColorID1;
            ColorID2 = other.ColorID2;
            Name = other.Name;
        }

        bool IMBA_ColorOption.GetState_AllowDisable()
        {
            return AllowDisable;
        }

        uint IMBA_ColorOption.GetState_Color1()
        {
            return Color1;
        }

        uint IMBA_ColorOption.GetState_Color2()
        {
            return Color2;
        }

        int IMBA_ColorOption.GetState_ColorID1()
        {
            return ColorID1;
        }

        int IMBA_ColorOption.GetState_ColorID2()
        {
            return ColorID2;
        }

        bool IMBA_ColorOption.GetState_Enabled()
        {
            return Enabled;
        }

        string IMBA_ColorOption.GetState_Name()
        {
            return Name;
        }

        bool IMBA_ColorOption.GetState_SingleColor()
        {
            return SingleColor;
        }

        /// <summary>
        /// The only setter that notifies the owner, which sends the option to the view at once.
        /// </summary>
        void IMBA_ColorOption.SetState_Color1(uint argValue)
        {
            Color1 = argValue;

            colorConfiguration.OnColorChanged(this);
        }

        /// <summary>
        /// Unlike Color1, storing Color2 or Enabled sends nothing to the view; those values go out
        /// with the next Color1 change or ApplyColorOptions.
        /// </summary>
        void IMBA_ColorOption.SetState_Color2(uint argValue)
        {
            Color2 = argValue;
        }

        void IMBA_ColorOption.SetState_Enabled(bool argValue)
        {
            Enabled = argValue;
        }
    }

    /// <summary>
    /// Keeps one array of color options for a view and sends each option to it as an
    /// apply-visual-settings command.
    /// </summary>
    public class ColorConfiguration
    {
        public enum ColorOptionName
        {
            Background,
            FlexPart,
            Selection,
            UnderCursorHighlighting,
            PersistentHighlight,
            MeasureDistanceLine,
            GizmoXAxis,
            GizmoYAxis,
            GizmoZAxis,
            Violations,
            SectionPlaneX,
            SectionPlaneY,
            SectionPlaneZ
        }

        /// <summary>
        /// Shared template that ResetToDefaults copies into ColorOptions by index. Its order is not
        /// the enum order, and ColorID1 is the legacy id used to match entries in saved settings.
        /// The values are unique in this table.
        /// </summary>
        public static ColorOption[] DefaultColorOptions { set; get; } = new ColorOption[]
        {
            new ColorOption(null) { ColorOptionName=ColorOptionName.Selection,             AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 3050798u,              ColorID1 = 7,    Name = "Selection" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.Violations,            AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x00C0C0C0u,           ColorID1 = 8,    Name = "Violation" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.Background,            AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 6908523u,              ColorID1 = 9,    Name = "Workspace" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.MeasureDistanceLine,   AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 2948605u,              ColorID1 = 11,   Name = "Measure Distance" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.UnderCursorHighlighting,AllowDisable=false,Enabled=true, SingleColor=true, Color1 = 0x00FF807Fu,           ColorID1 = 18,   Name = "Highlight Under Cursor" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.PersistentHighlight,   AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x000D7B5Du,           ColorID1 = 17,   Name = "Persistent Highlight" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.GizmoXAxis,            AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x000000FFu,           ColorID1 = 0,    Name = "Gizmo X-Axis" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.GizmoYAxis,            AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x0000FF00u,           ColorID1 = 1,    Name = "Gizmo Y-Axis" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.GizmoZAxis,            AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x00FF0000u,           ColorID1 = 2,    Name = "Gizmo Z-Axis" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.SectionPlaneX,         AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x000000FFu,           ColorID1 = 3,    Name = "Section Plane X" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.SectionPlaneY,         AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x0000FF00u,           ColorID1 = 4,    Name = "Section Plane Y" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.SectionPlaneZ,         AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 0x00FF0000u,           ColorID1 = 5,    Name = "Section Plane Z" },
            new ColorOption(null) { ColorOptionName=ColorOptionName.FlexPart,              AllowDisable=false, Enabled=true, SingleColor=true, Color1 = 417716u,               ColorID1 = 19,   Name = "Flex Part" },
        };

        /// <summary>
        /// Has the same length as DefaultColorOptions. CopyFrom fills the entries by index.
        /// </summary>
        public ColorOption[] ColorOptions { get; set; }

        /// <summary>
        /// When null, ApplyColorOption does nothing, so the options only store values.
        /// </summary>
        DocumentViewInstance documentViewInstance;


        /// <summary>
        /// The new options hold default property values, so every entry has ColorOptionName
        /// Background until CopyFrom or ResetToDefaults fills them.
        /// </summary>
        public ColorConfiguration(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;
            ColorOptions = new ColorOption[DefaultColorOptions.Length];
            for (int i = 0; i < ColorOptions.Length; ++i)
            {
                ColorOptions[i] = new ColorOption(this);
            }
        }

        /// <summary>
        /// Called from ColorOption.SetState_Color1, so each Color1 change reaches the view
        /// immediately.
        /// </summary>
        public void OnColorChanged(ColorOption option)
        {
            ApplyColorOption(option);
        }

        public void ApplyColorOptions()
        {
            ApplyColorOptions(ColorOptions);
        }

        public void ApplyColorOptions(ColorOption[] colorOptions)
        {
            foreach (var c in ColorOptions)
            {
                ApplyColorOption(c);
            }
        }

        /// <summary>
        /// Sends one option to the view and marks the document modified, so any applied color, even
        /// one loaded from settings, counts as an unsaved change.
        /// </summary>
        public void ApplyColorOption(ColorOption option)
        {
            if (documentViewInstance == null)
            {
                return;
            }

            // The view gets the enum ordinal and not ColorID1; e.g. Selection enabled with Color1
            // 3050798 is sent as (2, 1, "3050798").
            int argID = (int)option.ColorOptionName;
            int argIsEnabled = option.Enabled ? 1 : 0;
            // Only Color1 is sent, as an unsigned decimal string; Color2 and SingleColor never
            // reach the view from here.
            string argColor = option.Color1.ToString();
            documentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyVisualSettings, argID, argIsEnabled, argColor, null, null));
            documentViewInstance.Document.SetModified(true);
        }

        /// <summary>
        /// Copies by position, so other must not be longer than ColorOptions or the indexing
        /// throws; a shorter array leaves the remaining entries unchanged.
        /// </summary>
        public void CopyFrom(ColorOption[] other)
        {
            for (int i = 0, sz = other.Length; i < sz; ++i)
            {
                ColorOptions[i].CopyFrom(other[i]);
            }
        }

        /// <summary>
        /// Matches options to the legacy dictionary through ToLegacyColorID. Options whose id is
        /// clidUnknown, or that have no key in the dictionary, keep their current color.
        /// </summary>
        public void CopyFromLegacy(Dictionary<MBAColorID, int> legacyColors)
        {
            foreach (var o in ColorOptions)
            {
                var colorID = o.ColorOptionName.ToLegacyColorID();
                if (colorID != MBAColorID.clidUnknown)
                {
                    // The stored int is cast to uint without a check, and the setter applies the
                    // color to the view.
                    if (legacyColors.TryGetValue(colorID, out var color))
                    {
                        (o as IMBA_ColorOption).SetState_Color1((uint)color);
                    }
                }
            }
        }

        /// <summary>
        /// Each copied entry goes through SetState_Color1, so a reset sends one command per option
        /// to the view.
        /// </summary>
        public void ResetToDefaults()
        {
            CopyFrom(DefaultColorOptions);
        }

        /// <summary>
        /// The index must lie between 0 and GetColorOptionsCount() - 1, otherwise the array access
        /// throws.
        /// </summary>
        public IMBA_ColorOption GetColorOption(int index)
        {
            return ColorOptions[index];
        }

        public int GetColorOptionsCount()
        {
            return ColorOptions.Length;
        }

        /// <summary>
        /// Returns the first option whose ColorID1 equals legacyID, or null when none matches.
        /// Callers skip null results.
        /// </summary>
        public IMBA_ColorOption GetColorOptionByLegacyID(int legacyID)
        {
            return Array.Find(ColorOptions, colorOption => colorOption.ColorID1 == legacyID);
        }
    }

    /// <summary>
    /// Enabled, flipped and name state of one section plane. Each interface setter asks the owning
    /// SectionViewConfiguration to push all planes to the view.
    /// </summary>
    public class SectionViewPlaneOptions : IMBA_SectionViewPlaneOptions
    {
        public bool CanDisable { set; get; }
        public bool Enabled { set; get; }
        public string Name { set; get; }
        public bool Flipped { set; get; }

        /// <summary>
        /// Null in the static defaults, so those instances are only read through properties and
        /// never through the interface setters.
        /// </summary>
        private readonly SectionViewConfiguration sectionViewConfiguration;

        public SectionViewPlaneOptions(SectionViewConfiguration sectionViewConfiguration)
        {
            this.sectionViewConfiguration = sectionViewConfiguration;
        }

        /// <summary>
        /// Each of the three setter calls triggers ApplyChanges. When called from
        /// SectionViewConfiguration.CopyFrom, its suppression counter turns them into no-ops until
        /// the final apply.
        /// </summary>
        public void CopyFrom(SectionViewPlaneOptions other)
        {
            var thisOptions = this as IMBA_SectionViewPlaneOptions;

            this.CanDisable = other.CanDisable;
            thisOptions.SetState_Enabled(other.Enabled);
            thisOptions.SetState_Name(other.Name);
            thisOptions.SetState_Flipped(other.Flipped);
        }

        bool IMBA_SectionViewPlaneOptions.GetState_CanDisable()
        {
            return CanDisable;
        }

        bool IMBA_SectionViewPlaneOptions.GetState_Enabled()
        {
            return Enabled;
        }

        string IMBA_SectionViewPlaneOptions.GetState_Name()
        {
            return Name;
        }

        /// <summary>
        /// Property setters change the value silently, while these interface setters also refresh
        /// the cutter.
        /// </summary>
        void IMBA_SectionViewPlaneOptions.SetState_Enabled(bool argValue)
        {
            Enabled = argValue;

            sectionViewConfiguration.ApplyChanges();
        }

        void IMBA_SectionViewPlaneOptions.SetState_Name(string argValue)
        {
            Name = argValue;

            sectionViewConfiguration.ApplyChanges();
        }

        bool IMBA_SectionViewPlaneOptions.GetState_Flipped()
        {
            return Flipped;
        }

        void IMBA_SectionViewPlaneOptions.SetState_Flipped(bool argValue)
        {
            Flipped = argValue;

            sectionViewConfiguration.ApplyChanges();
        }
    }

    /// <summary>
    /// Section view state for a view: three plane options, the cutout-zone flip and the view state.
    /// Changes are sent as one batch through ApplyChanges.
    /// </summary>
    public class SectionViewConfiguration: IMBA_SectionViewConfiguration
    {
        /// <summary>
        /// The three defaults match positions 0, 1 and 2 that ApplyChanges reads, so the array must
        /// keep at least three entries.
        /// </summary>
        public static SectionViewPlaneOptions[] DefaultSectionViewPlaneOptions { get; } = new SectionViewPlaneOptions[]
        {
            new SectionViewPlaneOptions(null)
            {
                CanDisable = true,
                Enabled = true,
                Name = "Plane X",
                Flipped = false
            },
            new SectionViewPlaneOptions(null)
            {
                CanDisable = true,
                Enabled = true,
                Name = "Plane Y",
                Flipped = false
            },
            new SectionViewPlaneOptions(null)
            {
                CanDisable = true,
                Enabled = true,
                Name = "Plane Z",
                Flipped = false
            }
        };

        public TMBASectionViewState SectionViewState { get; set; }

        public static TMBASectionViewState DefaultSectionViewState { get; } = TMBASectionViewState.clvsFullBoard;

        public bool FlipCutoutZone { get; set; }

        public static bool DefaultFlipCutoutZone { get; } = false;

        public SectionViewPlaneOptions[] SectionViewPlaneOptions { get; set; }

        /// <summary>
        /// Nesting counter; while it is above zero ApplyChanges returns without touching the
        /// cutter.
        /// </summary>
        int callbackSuppressing;

        DocumentViewInstance documentViewInstance;


        /// <summary>
        /// The counter stays raised across the whole constructor, so building and resetting the
        /// planes never calls the cutter, even with a live view.
        /// </summary>
        public SectionViewConfiguration(DocumentViewInstance documentViewInstance)
        {
            ++callbackSuppressing;

            this.documentViewInstance = documentViewInstance;

            SectionViewPlaneOptions = new SectionViewPlaneOptions[DefaultSectionViewPlaneOptions.Length];
            for (int i = 0; i < SectionViewPlaneOptions.Length; ++i)
            {
                SectionViewPlaneOptions[i] = new SectionViewPlaneOptions(this);
            }

            // Inside CopyFrom the counter goes to 2 and falls back to 1, so that method's closing
            // ApplyChanges still returns early here.
            ResetToDefaults();

            --callbackSuppressing;
        }

        /// <summary>
        /// Applies the state, the flip and every plane with callbacks suppressed, then calls the
        /// cutter once. options must not be longer than the plane array.
        /// </summary>
        public void CopyFrom(SectionViewPlaneOptions[] options, bool flipCutoutZone, TMBASectionViewState sectionViewState)
        {
            // Without the increment, every individual setter call below would push a partial
            // update to the cutter.
            ++callbackSuppressing;

            (this as IMBA_SectionViewConfiguration).SetState_SectionViewState(sectionViewState);
            (this as IMBA_SectionViewConfiguration).SetState_FlipCutoutZone(flipCutoutZone);

            for (int i = 0; i < options.Length; ++i)
            {
                SectionViewPlaneOptions[i].CopyFrom(options[i]);
            }

            --callbackSuppressing;

            // Runs even when nothing changed, because the state and flip setters skip equal values
            // while the planes are copied unconditionally.
            ApplyChanges();
        }

        public void CopyFrom(SectionViewConfiguration other)
        {
            this.CopyFrom(other.SectionViewPlaneOptions, other.FlipCutoutZone, other.SectionViewState);
        }

        public void ResetToDefaults()
        {
            this.CopyFrom(DefaultSectionViewPlaneOptions, DefaultFlipCutoutZone, DefaultSectionViewState);
        }

        bool IMBA_SectionViewConfiguration.GetState_FlipCutoutZone()
        {
            return FlipCutoutZone;
        }

        IMBA_SectionViewPlaneOptions IMBA_SectionViewConfiguration.GetState_Plane(int argIndex)
        {
            return SectionViewPlaneOptions[argIndex];
        }

        int IMBA_SectionViewConfiguration.GetState_PlaneCount()
        {
            return SectionViewPlaneOptions.Length;
        }

        /// <summary>
        /// Equal values return early, so the cutter is not refreshed for a value it already has.
        /// </summary>
        void IMBA_SectionViewConfiguration.SetState_FlipCutoutZone(bool argValue)
        {
            if (FlipCutoutZone == argValue) 
                return;

            FlipCutoutZone = argValue;

            ApplyChanges();
        }

        /// <summary>
        /// Does nothing while suppression is active or when no view is attached. Otherwise it
        /// passes planes 0, 1 and 2 together with the flip and state to the objects cutter.
        /// </summary>
        public void ApplyChanges()
        {
            if (callbackSuppressing != 0)
            {
                return;
            }

            if (documentViewInstance == null)
            {
                return;
            }

            var objectsCutter = documentViewInstance.ObjectsCutter;
            objectsCutter.SetSettings(SectionViewPlaneOptions[0], SectionViewPlaneOptions[1], SectionViewPlaneOptions[2], FlipCutoutZone, SectionViewState);
        }

        TMBASectionViewState IMBA_SectionViewConfiguration.GetState_SectionViewState()
        {
            return SectionViewState;
        }

        /// <summary>
        /// Like SetState_FlipCutoutZone, this skips the refresh when the state is unchanged.
        /// </summary>
        void IMBA_SectionViewConfiguration.SetState_SectionViewState(TMBASectionViewState argState)
        {
            if (SectionViewState == argState)
            {
                return;
            }

            SectionViewState = argState;

            ApplyChanges();
        }
    }

    /// <summary>
    /// Projection setting of a view; the interface setter forwards each value to the view when one
    /// is attached.
    /// </summary>
    public class View3DOptions : IMBA_View3DOptions
    {
        DocumentViewInstance documentViewInstance;


        public TMBAProjectionType ProjectionType { get; set; }

        /// <summary>
        /// Built with a null view, so setting its projection only stores the value.
        /// </summary>
        public static View3DOptions DefaultView3DOptions { get; } = new View3DOptions(null)
        {
            ProjectionType = TMBAProjectionType.clptOrthogal,
        };


        public View3DOptions(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;
        }

        /// <summary>
        /// Calls the setter even when the value is equal, so the view is always told the projection
        /// again.
        /// </summary>
        public void CopyFrom(View3DOptions other)
        {
            (this as IMBA_View3DOptions).SetState_ProjectionType(other.ProjectionType);
        }

        public void ResetToDefaults()
        {
            CopyFrom(DefaultView3DOptions);
        }

        TMBAProjectionType IMBA_View3DOptions.GetState_ProjectionType()
        {
            return ProjectionType;
        }

        void IMBA_View3DOptions.SetState_ProjectionType(TMBAProjectionType argValue)
        {
            ProjectionType = argValue;

            if (documentViewInstance != null)
            {
                documentViewInstance.SetProjectionType(ProjectionType);
            }
        }
    }

    /// <summary>
    /// Groups the section, color and 3D options of a view, exposes them through the options
    /// interface and persists them in the MBAViewConfiguration section.
    /// </summary>
    public class ViewConfiguration : IMBA_ViewConfiguration, IOptionsFormDataManager
    {
        /// <summary>
        /// File name used for both saving and loading. Loading from a list of files picks an entry
        /// by this name.
        /// </summary>
        static string preferencesFileNameViewConfiguration = "MBA_ViewConfiguration.ini";

        /// <summary>
        /// Per-color keys are formed as the name plus "_" and the array index, e.g. Color1_3 for
        /// the fourth color option.
        /// </summary>
        static string optionsSectionName = "MBAViewConfiguration";
        static string optionNameSSAO = "SSAO";
        static string optionNameProjection = "Projection";
        static string optionNameColorCount = "ColorCount";
        static string optionNameColorEnabled = "ColorEnabled";
        static string optionNameColorIsSingle = "ColorIsSingle";
        static string optionNameColorID1 = "ColorID1";
        static string optionNameColorID2 = "ColorID2";
        static string optionNameColor1 = "Color1";
        static string optionNameColor2 = "Color2";

        private DocumentViewInstance documentViewInstance;
        
        /// <summary>
        /// Json.NET skips this property when serializing, so only the color and 3D option objects
        /// are written.
        /// </summary>
        [JsonIgnore]
        public SectionViewConfiguration SectionViewConfiguration { get; set; }
        public ColorConfiguration ColorConfiguration { get; set; }
        public View3DOptions View3DOptions { get; set; }
        

        /// <summary>
        /// All three parts share the same view. Section planes reset themselves here, while colors
        /// hold placeholders until ResetToDefaults or a load fills them.
        /// </summary>
        public ViewConfiguration(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;
            SectionViewConfiguration = new SectionViewConfiguration(documentViewInstance);
            ColorConfiguration = new ColorConfiguration(documentViewInstance);
            View3DOptions = new View3DOptions(documentViewInstance);
        }

        /// <summary>
        /// Copies part by part; each part sends its changes to this instance's view as described
        /// for its own CopyFrom.
        /// </summary>
        public void CopyFrom(ViewConfiguration other)
        {
            SectionViewConfiguration.CopyFrom(other.SectionViewConfiguration);
            ColorConfiguration.CopyFrom(other.ColorConfiguration.ColorOptions);
            View3DOptions.CopyFrom(other.View3DOptions);
        }

        void IMBA_ViewConfiguration.Assign(IMBA_ViewConfiguration argSourceConfiguration)
        {
        }

        IMBA_ColorOption IMBA_ViewConfiguration.GetState_ColorOption(int argIndex)
        {
            return ColorConfiguration.GetColorOption(argIndex);
        }

        int IMBA_ViewConfiguration.GetState_ColorOptionCount()
        {
            return ColorConfiguration.GetColorOptionsCount();
        }

        IOptionsFormDataManager IMBA_ViewConfiguration.GetState_OptionsFormDataManager()
        {
            return this as IOptionsFormDataManager;
        }

        IMBA_SectionViewConfiguration IMBA_ViewConfiguration.GetState_SectionViewConfiguration()
        {
            return SectionViewConfiguration;
        }

        IMBA_View3DOptions IMBA_ViewConfiguration.GetState_View3DOptions()
        {
            return View3DOptions;
        }

        /// <summary>
        /// Resets in the order section, colors, 3D options; the color reset also marks the document
        /// modified.
        /// </summary>
        void IMBA_ViewConfiguration.ResetToDefaults()
        {
            SectionViewConfiguration.ResetToDefaults();
            ColorConfiguration.ResetToDefaults();
            View3DOptions.ResetToDefaults();
        }

        /// <summary>
        /// Writes to the INI file in the export-preferences folder. The path is added to the list
        /// only if the file exists after the write.
        /// </summary>
        void IOptionsFormDataManager.SaveSettingsToFiles(RT_CommonInterfaces.IStrings argSettingsFiles)
        {
            string targetFile = GetIniFileName();

            // A null writer means nothing is written, and the file list then gets the path only if
            // a file from an earlier save is present.
            var optionsWriter = GlobalVars.Client.GetOptionsManager().GetOptionsWriter_ForIniFile(targetFile);
            if (optionsWriter != null)
            {
                WriteOptions(optionsWriter);
            }

            if (argSettingsFiles != null)
            {
                if (File.Exists(targetFile))
                {
                    argSettingsFiles.Add(targetFile);
                }
            }
        }

        /// <summary>
        /// With a file list, only the first entry whose file name matches the preferences file is
        /// used; without a list, the default export-preferences path is read.
        /// </summary>
        void IOptionsFormDataManager.LoadSettingsFromFiles(RT_CommonInterfaces.IStrings argSettingsFiles, string argDocumentsInstallPath)
        {
            string settingsFilePath = string.Empty;

            if (argSettingsFiles != null)
            {
                for (int i = 0; i < argSettingsFiles.GetCount(); i++)
                {
                    string currentSettingsFilePath = argSettingsFiles.GetItem(i);
                    // Compares only the file name part, so the entry can live in any folder.
                    if (Path.GetFileName(currentSettingsFilePath).SameText(preferencesFileNameViewConfiguration))
                    {
                        settingsFilePath = currentSettingsFilePath;
                        break;
                    }
                }
            }
            else
            {
                settingsFilePath = GetIniFileName();
            }

            // If no list entry matched, settingsFilePath keeps its initial empty value, which
            // File.Exists reports as absent, so nothing is loaded.
            if (File.Exists(settingsFilePath))
            {
                var optionsReader = GlobalVars.Client.GetOptionsManager().GetOptionsReader_FromIniFile(settingsFilePath);
                if (optionsReader != null)
                {
                    ReadOptions(optionsReader);
                }
            }
        }

        /// <summary>
        /// Imports colors and projection from the registry settings of an earlier installation
        /// selected by index. It returns quietly when the path or key is absent.
        /// </summary>
        void IOptionsFormDataManager.LoadSettingsFromPreviousVersion(int argPreviousVersionIndex)
        {
            string registryPath = GlobalVars.Client.GetClientAPI().GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(argPreviousVersionIndex);
            if (string.IsNullOrEmpty(registryPath))
            {
                return;
            }

            registryPath += @"\Preferences\MultiBoardAssembly\MBAViewConfiguration";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
            {
                if (key == null)
                {
                    return;
                }

                // A missing count yields 0 and so no colors are read. The cast to int requires the
                // value to be stored as a DWORD.
                var countOfColors = key.GetValue(optionNameColorCount, 0);
                // Reads entries by index suffix and matches them by legacy id, so their order need
                // not match ColorOptions.
                for (int i = 0; i < (int)countOfColors; ++i)
                {
                    var suffix = string.Format("_{0}", i);

                    var colorID1 = key.GetValue(optionNameColorID1 + suffix);
                    if (colorID1 == null)
                    {
                        // A missing id ends the import, and the projection below is then not read
                        // either.
                        return;
                    }
                    // Entries with an id that matches no option are skipped and the loop goes on.
                    var colorOption = ColorConfiguration.GetColorOptionByLegacyID((int)colorID1);
                    if (colorOption == null)
                    {
                        continue;
                    }

                    var color1 = key.GetValue(optionNameColor1 + suffix);
                    if (color1 == null)
                    {
                        return;
                    }
                    // The DWORD arrives as a signed int, and the cast keeps its bits as the uint
                    // color. The setter also applies the color to the view.
                    colorOption.SetState_Color1((uint)(int)color1);
                }

                // Read only when every color entry was complete, since any early return above
                // skips this.
                var projection = key.GetValue(optionNameProjection);
                if (projection != null)
                {
                    (View3DOptions as IMBA_View3DOptions).SetState_ProjectionType((TMBAProjectionType)(byte)(int)projection);
                }
            }
        }

        void IOptionsFormDataManager.LoadSettingsFromPreR10DXPPrefs(string argRegistryPath, string argExtractedPath)
        {
        }

        /// <summary>
        /// Writes the SSAO marker, the color count, the per-index color entries and finally the
        /// projection.
        /// </summary>
        public void WriteOptions(IOptionsWriter optionsWriter)
        {
            // Always true; ReadOptions needs this key to exist before it reads anything else.
            optionsWriter.WriteBoolean(optionsSectionName, optionNameSSAO, true);

            int cnt = ColorConfiguration.ColorOptions.Length;
            optionsWriter.WriteInteger(optionsSectionName, optionNameColorCount, cnt);
            for (int i = 0; i < cnt; ++i)
            {
                var colorOption = ColorConfiguration.ColorOptions[i];
                string suffix = string.Format("_{0}", i);
                optionsWriter.WriteBoolean(optionsSectionName, optionNameColorEnabled + suffix, colorOption.Enabled);
                optionsWriter.WriteBoolean(optionsSectionName, optionNameColorIsSingle + suffix, colorOption.SingleColor);
                optionsWriter.WriteInteger(optionsSectionName, optionNameColorID1 + suffix, colorOption.ColorID1);
                // ColorID2 and Color2 are written only for two-color options, so single-color
                // entries have no such keys.
                if (!colorOption.SingleColor)
                {
                    optionsWriter.WriteInteger(optionsSectionName, optionNameColorID2 + suffix, colorOption.ColorID2);
                }
                // The uint color is stored as an int; the cast keeps the bits, and ReadOptions
                // casts them back to uint.
                optionsWriter.WriteInteger(optionsSectionName, optionNameColor1 + suffix, (int)colorOption.Color1);
                if (!colorOption.SingleColor)
                {
                    optionsWriter.WriteInteger(optionsSectionName, optionNameColor2 + suffix, (int)colorOption.Color2);
                }
            }

            // The projection is written as its integer value. ReadOptions narrows it to byte
            // before turning it back into the enum.
            optionsWriter.WriteInteger(optionsSectionName, optionNameProjection, (int)View3DOptions.ProjectionType);
        }

        /// <summary>
        /// Matches color entries by ColorID1 and not by index, then applies the projection. Loading
        /// stops early when required keys are absent.
        /// </summary>
        public void ReadOptions(IOptionsReader optionsReader)
        {
            // A file without the SSAO key is not read at all, so colors and projection stay
            // unchanged.
            if (!optionsReader.ValueExists(optionsSectionName, optionNameSSAO))
                return;
            optionsReader.ReadBoolean(optionsSectionName, optionNameSSAO, true);

            if (!optionsReader.ValueExists(optionsSectionName, optionNameColorCount))
                return;
            int colorCount = optionsReader.ReadInteger(optionsSectionName, optionNameColorCount, 0);
            for (int i = 0; i < colorCount; ++i)
            {
                string suffix = string.Format("_{0}", i);

                // A missing id ends reading, and the projection after the loop is then skipped
                // too.
                if (!optionsReader.ValueExists(optionsSectionName, optionNameColorID1 + suffix))
                {
                    return;
                }

                int colorID1 = optionsReader.ReadInteger(optionsSectionName, optionNameColorID1 + suffix, 0);

                // Entries with an unknown id are passed over, even if their Color1 key is missing.
                var colorOption = ColorConfiguration.GetColorOptionByLegacyID(colorID1);
                if (colorOption != null)
                {
                    if (!optionsReader.ValueExists(optionsSectionName, optionNameColor1 + suffix))
                    {
                        // For a matched entry a missing Color1 key also ends reading early.
                        return;
                    }
                    colorOption.SetState_Color1((uint)optionsReader.ReadInteger(optionsSectionName, optionNameColor1 + suffix, 0));
                }
            }

            // When the key is absent the default 0 is used, so the projection becomes the enum
            // value 0.
            var projectionType = (TMBAProjectionType)(byte)optionsReader.ReadInteger(optionsSectionName, optionNameProjection, 0);
            (View3DOptions as IMBA_View3DOptions).SetState_ProjectionType(projectionType);
        }

        /// <summary>
        /// Combines the export-preferences folder from the client API with the fixed file name;
        /// both saving and default loading use it.
        /// </summary>
        private string GetIniFileName()
        {
            return Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_ExportPreferences(), preferencesFileNameViewConfiguration);
        }
    }

}
