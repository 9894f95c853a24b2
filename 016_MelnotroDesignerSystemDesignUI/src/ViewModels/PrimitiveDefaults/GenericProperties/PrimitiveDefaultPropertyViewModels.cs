/*
 * Typed property editors for document defaults. Each one passes a label, a group name and an
 * expression for one value of a DocumentDefault to the generic base, and the group name is what
 * the defaults list groups editors by. The subclasses differ only in the value type: string,
 * Color, FontStyle, LineStyle or double. Only the line style editor adds its own state, the preset
 * arrays that a view can offer as choices.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults.GenericProperties
{
    public class TextPropertyViewModel : PrimitiveDefaultPropertyViewModel<string, DocumentDefault>
    {
        public TextPropertyViewModel(string label, string group, DocumentDefault dataModel, Expression<Func<DocumentDefault, string>> expression) :
            base(label, group, dataModel, expression)
        {
        }
    }
    public class SolidFillStylePropertyViewModel : PrimitiveDefaultPropertyViewModel<Color, DocumentDefault>
    {
        public SolidFillStylePropertyViewModel(string label, string group, DocumentDefault dataModel, Expression<Func<DocumentDefault, Color>> expression) :
            base(label, group, dataModel, expression)
        { }
    }
    public class FontPropertyViewModel : PrimitiveDefaultPropertyViewModel<FontStyle, DocumentDefault>
    {
        public FontPropertyViewModel(string label, string group, DocumentDefault dataModel, Expression<Func<DocumentDefault, FontStyle>> expression) :
            base(label, group, dataModel, expression)
        { }
    }

    public class LineStylePropertyViewModel : PrimitiveDefaultPropertyViewModel<LineStyle, DocumentDefault>
    {
        /// <summary>
        /// The dash pattern presets for this one editor, fixed once it is constructed.
        /// </summary>
        public LineDashPatternPreset[] LineDashPatternsSource { get; }
        public LineThicknessPreset[] LineThicknessSource { get; }

        public LineStylePropertyViewModel(
            string label,
            string group,
            LineDashPatternPreset[] lineDashPattern,
            LineThicknessPreset[] lineThicknesses,
            DocumentDefault dataModel,
            Expression<Func<DocumentDefault, LineStyle>> expression) :
            base(label, group, dataModel, expression)
        {
            // ToArray makes new arrays, so replacing entries in the caller's arrays later does not
            // change these lists; a null argument makes ToArray throw ArgumentNullException.
            LineDashPatternsSource = lineDashPattern.ToArray();
            LineThicknessSource = lineThicknesses.ToArray();
        }
    }

    /// <summary>
    /// The value is a plain double; any unit it is measured in is not tracked here.
    /// </summary>
    public class MeasureUnitPropertyViewModel : PrimitiveDefaultPropertyViewModel<double, DocumentDefault>
    {
        public MeasureUnitPropertyViewModel(string label, string group, DocumentDefault dataModel, Expression<Func<DocumentDefault, double>> expression) : base(label, group, dataModel, expression)
        {
        }
    }
}
