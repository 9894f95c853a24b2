// Interface of TextCachingService.
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Infrastructure.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Media;

namespace Melnotro.Designer.SdDrawing.Interfaces.Graphics
{
    public interface ITextCachingService
    {
        IFormattedText GetFormattedText(string text, FontStyle font, Color color, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left, double? maxTextWidth = null, double? maxTextHeight = null);
    }
}
