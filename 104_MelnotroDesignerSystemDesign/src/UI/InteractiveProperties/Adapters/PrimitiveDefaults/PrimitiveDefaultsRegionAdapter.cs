/*
 * Lets the property panel edit the document-wide defaults for regions, held in the Region section
 * of DocumentDefault: line style, fill colour and line presets. Identity is 0, no graphical
 * document is returned, and the object reports itself as selected. The segment list is always
 * empty and cannot be changed. Line setters resolve preset Ids against GetLineStyleSettings, store
 * the result in Region.LineStyle and call SetModified. Fill is stored only as a colour, so it is
 * wrapped into a fill style on read and cut back to its colour on write.
 */
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
    using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults.PrimitiveDefaultsOptions;
    using FillStyle = global::Rt_SystemDesign.FillStyle;

    public class PrimitiveDefaultsRegionAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectRegion
    {
        public PrimitiveDefaultsRegionAdapter(DocumentDefault documentDefaults, IDefaultPrimitivesOptionsPageParams
            optionPageParams) : base(documentDefaults, optionPageParams)
        {
        }

        /// <summary>
        /// Fixed 0, because the object stands for defaults and not for a placed region.
        /// </summary>
        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.Region;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        public bool GetSelectedState()
        {
            return true;
        }

        public LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.Region.LineStyle);
        }

        public void SetLineStyle(LineStyle lineStyle)
        {
            // Replaces the whole stored region line style with the converted one.
            DocumentDefaults.Region.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        public FillStyle GetFillStyle()
        {
            // Uses the fully qualified SdDrawing FillStyle because the alias FillStyle names the
            // Rt_SystemDesign type; only Color is set before conversion.
            return FillStyleConverter.ConvertTo(new SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle
            {
                Color = DocumentDefaults.Region.FillStyle
            });
        }

        public void SetFillStyle(FillStyle fillStyle)
        {
            var style = FillStyleConverter.ConvertFrom(fillStyle);
            // Only the colour is kept; any other part of the converted fill style is dropped.
            DocumentDefaults.Region.FillStyle = style.Color;
            SetModified();
        }

        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Thickness presets are converted from Region.LineThicknesses in stored order.
            return DocumentDefaults.Region.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray();
        }

        /// <summary>
        /// The preset lists come from the Region defaults, as GetLineThicknessPresets does; all
        /// region line edits are resolved against these Region lists.
        /// </summary>
        public LineStyleSettings GetLineStyleSettings()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.Region.LineDashPatterns
                    .Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = DocumentDefaults.Region.LineThicknesses
                    .Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        public IDrawingObjectRegionSegment[] GetRegionSegments()
        {
            // A new empty array on every call; with add and remove ignored, the region never
            // reports segments.
            return new IDrawingObjectRegionSegment[0];
        }

        public void AddRegionSegment(IDrawingObjectRegionSegment segment)
        {
        }

        public void RemoveRegionSegment(IDrawingObjectRegionSegment segment)
        {
        }

        public uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.Region.LineStyle.Color);
        }

        public void SetLineColor(uint value)
        {
            // The colour is passed third, with no preset Ids, and the converted style replaces
            // Region.LineStyle.
            var color = LineStyleConverter.ConvertFrom(DocumentDefaults.Region.LineStyle, GetLineStyleSettings(),
                value);
            DocumentDefaults.Region.LineStyle = color;
            SetModified();
        }

        public object GetThicknessPresetId()
        {
            // Returns the stored thickness preset Id boxed as object.
            return DocumentDefaults.Region.LineStyle.ThicknessPresetId;
        }

        public void SetThicknessPresetId(object value)
        {
            // The thickness preset Id goes fourth with colour null; the cast to int? lets null
            // through and throws on a boxed value of another type.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Region.LineStyle, GetLineStyleSettings(),
                null,
                (int?) value);
            DocumentDefaults.Region.LineStyle = lineStyle;
            SetModified();
        }

        public object GetDashPatternPresetId()
        {
            return DocumentDefaults.Region.LineStyle.DashPatternPresetId;
        }

        public void SetDashPatternPresetId(object value)
        {
            // The dash-pattern preset Id goes fifth, with colour and thickness null.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Region.LineStyle, GetLineStyleSettings(),
                null, null,
                (int?) value);
            DocumentDefaults.Region.LineStyle = lineStyle;
            SetModified();
        }
    }
}
