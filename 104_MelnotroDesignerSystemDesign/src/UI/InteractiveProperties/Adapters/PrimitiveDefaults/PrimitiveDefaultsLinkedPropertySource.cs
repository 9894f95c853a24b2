/*
 * Lets the property editors edit a linked property default, a PrimitiveDefaultLinkedProperty,
 * through ILinkedPropertySource. Visibility, the pattern string exposed as the value, the font
 * style, the show-name flag and the lock flag are read from and written to the wrapped object, and
 * each setter calls SetModified. Position is not stored.
 */
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsLinkedPropertySource : PrimitiveDefaultsAdapter<PrimitiveDefaultLinkedProperty>,
        ILinkedPropertySource
    {
        public PrimitiveDefaultsLinkedPropertySource(PrimitiveDefaultLinkedProperty linkedPropertyDefaults,
            IDefaultPrimitivesOptionsPageParams optionsPageParams) : base(linkedPropertyDefaults, optionsPageParams)
        {
        }

        public bool GetVisible()
        {
            return DocumentDefaults.IsVisible;
        }

        public void SetVisible(bool visible)
        {
            DocumentDefaults.IsVisible = visible;
            SetModified();
        }

        public string GetValue()
        {
            return DocumentDefaults.Pattern;
        }

        public void SetValue(string value)
        {
            DocumentDefaults.Pattern = value;
            SetModified();
        }

        public FontStyle GetFontStyle()
        {
            // The font style and its Color are passed to the converter as separate arguments.
            return FontStyleConverter.ConvertTo(DocumentDefaults.FontStyle, DocumentDefaults.FontStyle.Color);
        }

        public void SetFontStyle(FontStyle fontStyle)
        {
            // The converted font style replaces the stored one as a whole.
            DocumentDefaults.FontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            SetModified();
        }

        public Position GetPosition()
        {
            // Returns a new default Position on each call, and SetPosition discards its argument,
            // so position edits have no effect.
            return new Position();
        }

        public void SetPosition(Position position)
        {

        }

        public bool GetShowPropertyName()
        {
            return DocumentDefaults.ShowPropertyName;
        }

        public void SetShowPropertyName(bool show)
        {
            DocumentDefaults.ShowPropertyName = show;
            SetModified();
        }

        public bool GetLockPropertyValue()
        {
            return DocumentDefaults.LockPropertyValue;
        }

        public void SetLockPropertyValue(bool lockValue)
        {
            DocumentDefaults.LockPropertyValue = lockValue;
            SetModified();
        }

        public IFontDrawingPrimitive GetPrimitiveFont()
        {
            // Returns the shared EmptyAdapter rather than a font built from the stored FontStyle.
            return FontDrawingAdapter.EmptyAdapter;
        }
    }
}
