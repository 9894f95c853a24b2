/*
 * Normalizes the styles of a drawing document and returns a StyleNormalizationResult. The
 * StyleType enum names four style categories: line, fill, font and arrow.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Styles;
using Melnotro.Designer.SystemDesign.Implementation.Editing.Snapping;
using Melnotro.Designer.SystemDesign.Implementation.Globals;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Infrastructure.Commands.Attributes;
using Melnotro.Infrastructure.Composition;
using RT_Helper;
using System.ComponentModel.Composition;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    public interface IDrawingDocumentStyleNormalizer
    {
        /// <summary>
        /// Takes the whole document at once rather than single pages or items.
        /// </summary>
        StyleNormalizationResult Normalize(DrawingDocument document);
    }

    public enum StyleType
    {
        LineStyle,
        FillStyle,
        FontStyle,
        ArrowStyle
    }
}
