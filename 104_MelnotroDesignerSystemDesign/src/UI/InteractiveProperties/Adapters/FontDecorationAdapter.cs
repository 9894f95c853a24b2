/*
 * Carries optional decoration flags; FontDrawingAdapter sets just one and leaves the rest null.
 */
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public class FontDecorationAdapter
    {
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public bool? StrikeOut { get; set; }
        public bool? Underline { get; set; }
    }
}
