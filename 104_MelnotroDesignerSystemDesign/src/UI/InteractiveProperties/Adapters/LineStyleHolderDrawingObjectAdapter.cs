/*
 * Adapts a parametrized item that also holds a line style, and reports it as ObjectType.LineStyle.
 * Getters convert the model's LineStyle for the UI; a missing model or style gives a transparent
 * colour and preset ids of 0. Setters skip unchanged or null values. They build a new style from
 * the current one plus the document's line settings, replace a single field, and apply it through
 * a property-change command on Model. The methods are virtual so derived adapters can replace
 * them.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Rt_SystemDesign;
using ILineStyleHolder = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.ILineStyleHolder;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class LineStyleHolderDrawingObjectAdapter<T> : ParametrizedObjectAdapter<T>
        where T : ItemsHostDrawingDocumentItem, ILineStyleHolder
    {
        public LineStyleHolderDrawingObjectAdapter(T host, LogicalObjects.Implementation.ParametrizedObject parametrizedObject, DrawingDocumentAdapter document) : base(host, parametrizedObject, document)
        {
        }

        public override ObjectType GetPrimitiveType()
        {
            return ObjectType.LineStyle;
        }

        public virtual LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(Model.LineStyle);
        }

        public virtual void SetLineStyle(LineStyle lineStyle)
        {
            // The whole UI style is converted back and applied, with no comparison against the
            // current style.
            this.ExecutePropertyChangeCommand(Model, obj=>((ILineStyleHolder)obj).LineStyle, LineStyleConverter.ConvertFrom(lineStyle));
        }

        public virtual LineStyleSettings GetLineStyleSettings()
        {
            // The settings come from DrawingDocumentAdapter and are passed to every single-field
            // conversion below.
            return DrawingDocumentAdapter.GetLineSettings();
        }

        public virtual uint GetLineColor()
        {
            return ColorConverter.ConvertTo(Model?.LineStyle?.Color ?? System.Windows.Media.Colors.Transparent);
        }

        public virtual void SetLineColor(uint value)
        {
            if (value != GetLineColor())
            {
                var lineStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), color: value);
                this.ExecutePropertyChangeCommand(Model, obj => ((ILineStyleHolder)obj).LineStyle, lineStyle);
            }
        }

        public virtual object GetThicknessPresetId()
        {
            // The id is returned boxed, and 0 is returned when the model or its style is missing.
            return Model?.LineStyle?.ThicknessPresetId ?? 0;
        }

        public virtual void SetThicknessPresetId(object value)
        {
            // A null selection is ignored and leaves the style as it is.
            if (value == null)
            {
                return;
            }

            // Both sides are unboxed as int?, so value must be a boxed int; any other type throws
            // InvalidCastException. For example, value 2 against a current 0 issues a command, and
            // 2 against 2 does nothing.
            if ((int?)value != (int?)GetThicknessPresetId())
            {
                var lineStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value);
                this.ExecutePropertyChangeCommand(Model, obj => ((ILineStyleHolder)obj).LineStyle, lineStyle);
            }
        }

        public virtual object GetDashPatternPresetId()
        {
            return Model?.LineStyle?.DashPatternPresetId ?? 0;
        }

        public virtual void SetDashPatternPresetId(object value)
        {
            if (value == null)
            {
                return;
            }

            if ((int?)value != (int?)GetDashPatternPresetId())
            {
                // Only the dash pattern preset id is replaced; colour and thickness are carried
                // over from the current style.
                var lineStyle = LineStyleConverter.ConvertFrom(Model?.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value);
                this.ExecutePropertyChangeCommand(Model, obj => ((ILineStyleHolder)obj).LineStyle, lineStyle);
            }
        }

        public virtual LineThicknessPreset[] GetLineThicknessPresets()
        {
            return null;
        }
    }
}
