/*
 * Adapts the text-primitive defaults in DocumentDefaults.Text to IDrawingObjectText so they can be
 * edited like a text object. Only the document-font flag, font style, clipping, rotation and
 * alignments are stored; each of these setters writes the value and then calls SetModified.
 * Position, size and text content have no stored default: their getters return zero or an empty
 * string, and their setters ignore the value. Identity, document and selection state are fixed
 * constants.
 */
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsTextAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectText
    {
        public PrimitiveDefaultsTextAdapter(DocumentDefault documentDefaults, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionPageParams)
            : base(documentDefaults, optionPageParams)
        {
        }

        /// <summary>
        /// Returns 0 for every instance, so it cannot tell two defaults adapters apart.
        /// </summary>
        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.StringGraphic;
        }

        /// <summary>
        /// There is no owning drawing document; callers receive null.
        /// </summary>
        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        /// <summary>
        /// Always reports the object as selected.
        /// </summary>
        public bool GetSelectedState()
        {
            return true;
        }

        /// <summary>
        /// This and the following position and size members are placeholders: the getters return 0,
        /// and the setters discard their input without calling SetModified.
        /// </summary>
        public double GetStartPointX()
        {
            return 0;
        }

        public void SetStartPointX(double value)
        {
        }

        public double GetStartPointY()
        {
            return 0;
        }

        public void SetStartPointY(double value)
        {
        }

        public double GetWidth()
        {
            return 0;
        }

        public void SetWidth(double value)
        {
        }

        public double GetHeight()
        {
            return 0;
        }

        public void SetHeight(double value)
        {
        }

        public bool GetUseDocumentFont()
        {
            return DocumentDefaults.Text.UseDocumentFont;
        }

        public void SetUseDocumentFont(bool value)
        {
            DocumentDefaults.Text.UseDocumentFont = value;
            SetModified();
        }

        public FontStyle GetFontStyle()
        {
            // The stored style's own color is passed to the converter as a separate argument.
            return FontStyleConverter.ConvertTo(DocumentDefaults.Text.FontStyle, DocumentDefaults.Text.FontStyle.Color);
        }

        public void SetFontStyle(FontStyle fontStyle)
        {
            DocumentDefaults.Text.FontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            SetModified();
        }

        /// <summary>
        /// Text content is not a default: it always reads as empty, and SetText ignores its input.
        /// </summary>
        public string GetText()
        {
            return string.Empty;
        }

        public void SetText(string value)
        {
        }

        public bool GetClipTextToBounds()
        {
            return DocumentDefaults.Text.ClipTextToBounds;
        }

        public void SetClipTextToBounds(bool value)
        {
            DocumentDefaults.Text.ClipTextToBounds = value;
            SetModified();
        }

        /// <summary>
        /// Implemented explicitly, so GetRotation can only be called through an IDrawingObjectText
        /// reference, while SetRotation stays public.
        /// </summary>
        int IDrawingObjectText.GetRotation()
        {
            return DocumentDefaults.Text.Rotation;
        }

        public void SetRotation(int value)
        {
            DocumentDefaults.Text.Rotation = value;
            SetModified();
        }

        /// <summary>
        /// Alignment is stored as the raw int, with no range check here.
        /// </summary>
        public void SetHorizontalAlignment(int value)
        {
            DocumentDefaults.Text.HorizontalAlignment = value;
            SetModified();
        }

        public int GetHorizontalAlignment()
        {
            return DocumentDefaults.Text.HorizontalAlignment;
        }

        public void SetVerticalAlignment(int value)
        {
            DocumentDefaults.Text.VerticalAlignment = value;
            SetModified();
        }

        public int GetVerticalAlignment()
        {
            return DocumentDefaults.Text.VerticalAlignment;
        }

        /// <summary>
        /// Returns the shared empty font adapter instead of one bound to these defaults.
        /// </summary>
        public IFontDrawingPrimitive GetPrimitiveFont()
        {
            return FontDrawingAdapter.EmptyAdapter;
        }
    }
}
