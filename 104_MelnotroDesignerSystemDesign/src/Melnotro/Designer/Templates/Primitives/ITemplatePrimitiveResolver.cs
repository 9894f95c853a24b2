// Interface of TemplatePrimitiveResolverBase.
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.Templates.Primitives;
using Rt_Schematic;
using System.Windows.Media;

namespace Melnotro.Designer.Templates.Primitives
{
    public interface ITemplatePrimitiveResolver
    {
        SheetTemplatePrimitive[] Resolve(ISch_GraphicalObject schPrimitive, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface);
        TemplatePrimitiveFont GetFontById(int fontId, Color fontColor, ISch_ServerInterface serverInterface);
    }
}
