/*
 * Exposes the module defaults in a DocumentDefault to the property editors through the same
 * interfaces that placed module primitives use. Only the border line style, fill colour,
 * designator and title are backed by data. Getters read DocumentDefaults.Module, and setters
 * convert the editor value back, store it, then call SetModified. Size, source, revision, board,
 * entry, functional-block and parameter members return 0, empty strings or empty arrays, and their
 * setters store nothing. The line-colour, thickness and dash setters rebuild the stored border
 * style from the current one plus the preset lists produced by GetLineStyleSettings.
 */
using Melnotro.Designer.SystemDesign.UI.Contracts.Messaging;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;
using System.Linq;
using SdFillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>
    /// Provides a adapter for the default primitives document module primitive defaults.
    /// </summary>
    public class PrimitiveDefaultsModuleAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IModuleDrawingObject, IParametrizedDrawingPrimitive, IDrawingPrimitive, IDesignatorHolder, ILineStyleHolder
    {
        /// <summary>
        /// Built once in the constructor from the module's designator default and the options page
        /// params, so every GetDesignator call returns this same instance.
        /// </summary>
        private PrimitiveDefaultsLinkedPropertySource designatorSource;
        /// <summary>
        /// Built once in the constructor from the module's title default, so every GetTitle call
        /// returns this same instance.
        /// </summary>
        private PrimitiveDefaultsLinkedPropertySource titleSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultsModuleAdapter"/> class.
        /// </summary>
        /// <param name="documentDefault">The underlying document default.</param>
        /// <param name="optionsPageParams">The options page param.</param>
        public PrimitiveDefaultsModuleAdapter(DocumentDefault documentDefault, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionsPageParams)
            : base(documentDefault, optionsPageParams)
        {
            // DocumentDefaults is the base-class property; C# runs the base(...) constructor
            // before this body, so the module defaults are reachable here.
            this.designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.Module.Designator, optionsPageParams);
            this.titleSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.Module.Title, optionsPageParams);
        }

        /// <inheritdoc />
        public int GetIdentity()
        {
            // Every instance reports identity 0; it stands for the module default, not for a
            // placed object with its own id.
            return 0;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            // Reported as ASSEMBLY rather than a module-specific type, so code that switches on
            // the primitive type treats this adapter as an assembly.
            return ObjectType.ASSEMBLY;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            // No drawing document is attached, so callers must handle null here.
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            // not applicable here, returnning always false
            return false;
        }

        /// <inheritdoc />
        public ILinkedPropertySource GetDesignator()
        {
            // Returns the cached source from the constructor, not a new one per call.
            return this.designatorSource;
        }

        /// <inheritdoc />
        public void AddParameter(string name, string value)
        {
        }

        /// <inheritdoc />
        public void RemoveParameter(string parameterName)
        {
        }

        /// <inheritdoc />
        public IDrawingObjectParameter[] GetParameters()
        {
            // Returns an empty array instead of null, so callers can enumerate the result without
            // a null check.
            return Helpers.CollectionHelper.Empty<IDrawingObjectParameter>();
        }

        /// <inheritdoc />
        public ILinkedPropertySource GetTitle()
        {
            return this.titleSource;
        }

        /// <inheritdoc />
        public double GetWidth()
        {
            // No size is stored for the default; 0 is reported, and SetWidth and SetHeight discard
            // their input.
            return 0;
        }

        /// <inheritdoc />
        public void SetWidth(double width)
        {
        }

        /// <inheritdoc />
        public double GetHeight()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetHeight(double height)
        {
        }

        /// <inheritdoc />
        public string GetRelativeSourcePath()
        {
            // The default has no source path, so an empty string is returned.
            return string.Empty;
        }

        /// <inheritdoc />
        public void SelectProject()
        {
        }

        /// <inheritdoc />
        public string[] GetSources()
        {
            return Helpers.CollectionHelper.Empty<string>();
        }

        /// <inheritdoc />
        public AssemblyRevision[] GetRevisions()
        {
            return Helpers.CollectionHelper.Empty<AssemblyRevision>();
        }

        /// <inheritdoc />
        public AssemblyRevision GetRevision()
        {
            // Returns a freshly constructed AssemblyRevision on each call, so edits to the
            // returned object are not kept anywhere.
            return new AssemblyRevision();
        }

        /// <inheritdoc />
        public string GetSource()
        {
            return string.Empty;
        }

        /// <inheritdoc />
        public string GetProjectName()
        {
            return string.Empty;
        }

        /// <inheritdoc />
        public void SetSource(string value)
        {
        }

        /// <inheritdoc />
        public void SetRevision(AssemblyRevision value)
        {
        }

        /// <inheritdoc />
        public void SetProjectName(string value)
        {
        }

        /// <inheritdoc />
        public string[] GetBoards()
        {
            return Helpers.CollectionHelper.Empty<string>();
        }

        /// <inheritdoc />
        public string GetBoard()
        {
            return string.Empty;
        }

        /// <inheritdoc />
        public void SetBoard(string value)
        {
        }

        /// <inheritdoc />
        public SourceType GetSourceType()
        {
            // Fixed to Project; SetSourceType ignores its argument, so this value never changes.
            return SourceType.Project;
        }

        /// <inheritdoc />
        public void SetSourceType(SourceType value)
        {
        }

        #region Default Drawing Models

        /// <inheritdoc />
        public LineStyle GetLineStyle()
        {
            // Converts the stored border style into the editor's LineStyle model; SetLineStyle
            // performs the reverse conversion.
            return LineStyleConverter.ConvertTo(this.DocumentDefaults.Module.BorderStyle);
        }

        /// <inheritdoc />
        public void SetLineStyle(LineStyle lineStyle)
        {
            // Replaces the whole border style, then SetModified flags the defaults as changed.
            this.DocumentDefaults.Module.BorderStyle = LineStyleConverter.ConvertFrom(lineStyle);
            this.SetModified();
        }

        /// <inheritdoc />
        public FillStyle GetFillStyle()
        {
            // The default stores only a fill colour, so it is wrapped in a temporary SdFillStyle
            // to reuse the drawing-side converter.
            return FillStyleConverter.ConvertTo(new SdFillStyle() { Color = this.DocumentDefaults.Module.FillStyle });
        }

        /// <inheritdoc />
        public void SetFillStyle(FillStyle fillStyle)
        {
            var converted = FillStyleConverter.ConvertFrom(fillStyle);
            // Only the colour of the converted fill style is kept; any other part of it is
            // dropped.
            this.DocumentDefaults.Module.FillStyle = converted.Color;
            this.SetModified();
        }

        #endregion Default Drawing Models

        #region Entries

        /// <inheritdoc />
        public bool CanEditEntries()
        {
            // Entries cannot be edited on the default, so the entry mutators below do nothing.
            return false;
        }

        /// <inheritdoc />
        public IDrawingObjectEntry[] GetEntries()
        {
            return Helpers.CollectionHelper.Empty<IDrawingObjectEntry>();
        }

        /// <inheritdoc />
        public void MergeEntries(IDrawingObjectEntry[] entries)
        {
        }

        /// <inheritdoc />
        public void SplitEntry(IDrawingObjectEntry entry)
        {
        }

        #endregion Entries

        #region Functional Blocks

        /// <inheritdoc />
        public IDrawingObjectFunctionalBlock[] GetFunctionalBlocks()
        {
            return Helpers.CollectionHelper.Empty<IDrawingObjectFunctionalBlock>();
        }

        /// <inheritdoc />
        public void AddFunctionalBlock()
        {
        }

        /// <inheritdoc />
        public void RemoveFunctionalBlock(IDrawingObjectFunctionalBlock block)
        {
        }

        #endregion Functional Blocks

        #region ILineStyleHolder

        /// <inheritdoc />
        public LineStyleSettings GetLineStyleSettings()
        {
            // Builds new preset arrays on each call from the module's border dash patterns and
            // thicknesses, in stored order. The line-colour, thickness and dash setters pass this
            // result to LineStyleConverter.
            return new LineStyleSettings()
            {
                DashPatternPresets = this.DocumentDefaults.Module.BorderLineDashPatterns.Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = this.DocumentDefaults.Module.BorderLineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        /// <inheritdoc />
        public bool CanMergeEntries(IDrawingObjectEntry[] entries)
        {
            return false;
        }

        /// <inheritdoc />
        public bool CanSplitEntry(IDrawingObjectEntry entry)
        {
            return false;
        }

        /// <inheritdoc />
        public void AddEntry()
        {
        }

        /// <inheritdoc />
        public void RemoveEntries(IDrawingObjectEntry[] items)
        {
        }

        /// <inheritdoc />
        public bool CanSetBoard()
        {
            return true;
        }

        /// <inheritdoc />
        public uint GetLineColor()
        {
            // Reads only the colour of the stored border style and converts it to the uint form
            // the editor uses.
            return ColorConverter.ConvertTo(this.DocumentDefaults.Module.BorderStyle.Color);
        }

        /// <inheritdoc />
        public void SetLineColor(uint value)
        {
            // Starts from the current border style and names only the color argument, passing the
            // preset lists from GetLineStyleSettings along with it.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Module.BorderStyle, this.GetLineStyleSettings(), color: value);
            this.DocumentDefaults.Module.BorderStyle = convertedStyle;
            this.SetModified();
        }

        /// <inheritdoc />
        public object GetThicknessPresetId()
        {
            // The stored id is returned boxed as object.
            return this.DocumentDefaults.Module.BorderStyle.ThicknessPresetId;
        }

        /// <inheritdoc />
        public void SetThicknessPresetId(object value)
        {
            // The (int?) cast accepts null or a boxed int. Any other boxed type, such as a long,
            // throws InvalidCastException.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Module.BorderStyle, this.GetLineStyleSettings(), thicknessPresetId: (int?)value);
            this.DocumentDefaults.Module.BorderStyle = convertedStyle;
            this.SetModified();
        }

        /// <inheritdoc />
        public object GetDashPatternPresetId()
        {
            // Returns the stored dash pattern id boxed as object.
            return this.DocumentDefaults.Module.BorderStyle.DashPatternPresetId;
        }

        /// <inheritdoc />
        public void SetDashPatternPresetId(object value)
        {
            // Same pattern as SetThicknessPresetId, but only the dash pattern preset id is named.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Module.BorderStyle, this.GetLineStyleSettings(), dashPatternPresetId: (int?)value);
            this.DocumentDefaults.Module.BorderStyle = convertedStyle;
            this.SetModified();
        }

        /// <inheritdoc />
        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Returns null rather than an array; the module's thickness presets are reached
            // through GetLineStyleSettings instead.
            return null;
        }

        #endregion ILineStyleHolder
    }
}
