/*
 * Presents the note defaults of a DocumentDefault to the property editors, plus a small adapter
 * for each stored note element. PrimitiveDefaultsNoteAdapter reads and writes title, font and
 * spacing settings in DocumentDefaults.Note and calls SetModified after each change, while
 * position and width stay fixed at 0. Elements live in the Note.Elements list and are matched by
 * Identity. AddElement assigns the next identity, RemoveElement and the move methods locate
 * elements by it, and GetElements wraps each stored element in a new
 * PrimitiveDefaultNoteElementAdapter. Edits made through an element adapter change the stored
 * element directly but do not call SetModified.
 */
using Melnotro.Designer.SystemDesign.UI.Contracts.Messaging;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>
    /// Represents a note element adapter for the primitive defaults.
    /// </summary>
    public class PrimitiveDefaultNoteElementAdapter : IDrawingObjectNoteElement, IDrawingPrimitive
    {
        /// <summary>
        /// Holds the stored element itself, so the setters below change the entry in Note.Elements
        /// directly.
        /// </summary>
        private PrimitiveDefaultNoteElement noteElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultNoteElementAdapter"/> class.
        /// </summary>
        /// <param name="noteElement">The note element.</param>
        public PrimitiveDefaultNoteElementAdapter(PrimitiveDefaultNoteElement noteElement)
        {
            // The element is kept as given; the adapter neither copies it nor checks it for null.
            this.noteElement = noteElement;
        }

        #region IDrawingPrimitive

        /// <inheritdoc />
        public int GetIdentity()
        {
            // The note adapter uses this identity to find the element when removing or moving it.
            return this.noteElement.Identity;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            return ObjectType.NOTE_ELEMENT;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            // Reports selected unconditionally.
            return true;
        }

        /// <inheritdoc />
        public string GetNumber()
        {
            return this.noteElement.Number;
        }

        /// <inheritdoc />
        public string GetText()
        {
            return this.noteElement.Text;
        }

        /// <inheritdoc />
        public void SetText(string value)
        {
            // No SetModified call is made here, because this adapter holds no reference to the
            // owning defaults.
            this.noteElement.Text = value;
        }

        /// <inheritdoc />
        public int GetBorderStyle()
        {
            return this.noteElement.BorderStyle;
        }

        /// <inheritdoc />
        public void SetBorderStyle(int value)
        {
            // The border style is stored as a raw int with no range check.
            this.noteElement.BorderStyle = value;
        }

        #endregion IDrawingPrimitive
    }

    /// <summary>
    /// Provides a adapter for the default primitives that are represented by notes.
    /// </summary>
    public class PrimitiveDefaultsNoteAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectNote, IDrawingPrimitive
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultsNoteAdapter" /> class.
        /// </summary>
        /// <param name="documentDefaults">The underlying document defaults.</param>
        /// <param name="optionPageParams">The options page param.</param>
        public PrimitiveDefaultsNoteAdapter(DocumentDefault documentDefaults, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionPageParams)
            : base(documentDefaults, optionPageParams)
        {
        }

        #region IDrawingPrimitive

        /// <inheritdoc />
        public int GetIdentity()
        {
            // Identity 0 is used for the note default itself.
            return 0;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            // Uses the same NOTE_ELEMENT type as the element adapter, so the type alone does not
            // tell a note from one of its elements.
            return ObjectType.NOTE_ELEMENT;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            return true;
        }

        #endregion IDrawingPrimitive

        #region IDrawingObjectNote

        /// <inheritdoc />
        public string GetTitle()
        {
            // Reads straight from the stored note defaults; SetTitle writes back and calls
            // SetModified.
            return this.DocumentDefaults.Note.Title;
        }

        /// <inheritdoc />
        public void SetTitle(string value)
        {
            this.DocumentDefaults.Note.Title = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public bool GetTitleVisible()
        {
            return this.DocumentDefaults.Note.TitleVisible;
        }

        /// <inheritdoc />
        public void SetTitleVisible(bool value)
        {
            this.DocumentDefaults.Note.TitleVisible = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public bool GetTitleUseDocumentFont()
        {
            return this.DocumentDefaults.Note.TitleUseDocumentFont;
        }

        /// <inheritdoc />
        public void SetTitleUseDocumentFont(bool value)
        {
            this.DocumentDefaults.Note.TitleUseDocumentFont = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public FontStyle GetTitleFontStyle()
        {
            // The stored font style's own colour is passed to the converter as a separate
            // argument.
            return FontStyleConverter.ConvertTo(this.DocumentDefaults.Note.TitleFontStyle, this.DocumentDefaults.Note.TitleFontStyle.Color);
        }

        /// <inheritdoc />
        public void SetTitleFontStyle(FontStyle fontStyle)
        {
            // Replaces the whole title font style with the converted value.
            this.DocumentDefaults.Note.TitleFontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            this.SetModified();
        }

        /// <inheritdoc />
        public bool GetElementeUseDocumentFont()
        {
            return this.DocumentDefaults.Note.ElementUseDocumentFont;
        }

        /// <inheritdoc />
        public void SetElementUseDocumentFont(bool value)
        {
            this.DocumentDefaults.Note.ElementUseDocumentFont = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public FontStyle GetElementTitleFontStyle()
        {
            // This returns the element font style, the same value that SetElementFontStyle writes.
            return FontStyleConverter.ConvertTo(this.DocumentDefaults.Note.ElementFontStyle, this.DocumentDefaults.Note.ElementFontStyle.Color);
        }

        /// <inheritdoc />
        public void SetElementFontStyle(FontStyle fontStyle)
        {
            this.DocumentDefaults.Note.ElementFontStyle = FontStyleConverter.ConvertFrom(fontStyle);
            this.SetModified();
        }

        /// <inheritdoc />
        public double GetElementHorizontalSpacing()
        {
            // Spacing values are stored and returned as given, with no range check.
            return this.DocumentDefaults.Note.ElementHorizontalSpacing;
        }

        /// <inheritdoc />
        public void SetElementHorizontalSpacing(double value)
        {
            this.DocumentDefaults.Note.ElementHorizontalSpacing = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public double GetElementVerticalSpacing()
        {
            return this.DocumentDefaults.Note.ElementVerticalSpacing;
        }

        /// <inheritdoc />
        public void SetElementVerticalSpacing(double value)
        {
            this.DocumentDefaults.Note.ElementVerticalSpacing = value;
            this.SetModified();
        }

        /// <inheritdoc />
        public double GetStartPointX()
        {
            // Position is not stored for the default; both coordinates and the width report 0, and
            // their setters ignore input.
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointX(double value)
        {
            // "x" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetStartPointY()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointY(double value)
        {
            // "y" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetWidth()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetWidth(double value)
        {
        }

        /// <inheritdoc />
        public void AddElement(int borderStyle, string value)
        {
            // The identity is one more than the largest existing identity, or 1 for an empty list
            // thanks to DefaultIfEmpty(0). For example, identities 1, 4 and 2 give 5. It is
            // computed before Add runs, gaps left by removals are not reused, and the new element
            // goes to the end of the list.
            this.DocumentDefaults.Note.Elements.Add(new PrimitiveDefaultNoteElement()
            {
                BorderStyle = borderStyle,
                Text = value,
                Identity = this.DocumentDefaults.Note.Elements.Select(c => c.Identity).DefaultIfEmpty(0).Max() + 1
            });
            this.SetModified();
        }

        /// <inheritdoc />
        public void RemoveElement(IDrawingObjectNoteElement element)
        {
            // Removes every stored element with a matching Identity. The argument must also
            // implement IDrawingPrimitive or the cast throws, and GetIdentity is called again for
            // each item checked.
            this.DocumentDefaults.Note.Elements.RemoveAll(item => item.Identity == ((IDrawingPrimitive)element).GetIdentity());
            this.SetModified();
        }

        /// <inheritdoc />
        public IDrawingObjectNoteElement[] GetElements()
        {
            // Builds new adapters over the stored elements in list order, so edits made through
            // them reach the defaults.
            var result = this.DocumentDefaults.Note.Elements.Select(c => new PrimitiveDefaultNoteElementAdapter(c)).ToArray();
            return result;
        }

        /// <summary>
        /// Scans linearly by Identity and returns the first matching position, or -1 when nothing
        /// matches.
        /// </summary>
        private int GetElementIndex(IDrawingObjectNoteElement element)
        {
            for (var i = 0; i < this.DocumentDefaults.Note.Elements.Count; i++)
            {
                if (this.DocumentDefaults.Note.Elements[i].Identity == ((IDrawingPrimitive)element).GetIdentity())
                {
                    return i;
                }
            }

            return -1;
        }

        /// <inheritdoc />
        public void MoveUpElement(IDrawingObjectNoteElement element)
        {
            // The element at index 0 is already at the top, so nothing changes and SetModified is
            // not called.
            var selectedElementIndex = this.GetElementIndex(element);
            if (selectedElementIndex == 0)
            {
                return;
            }

            // Swaps with the predecessor through a temporary. For example, [A, B, C] with B
            // selected (index 1) becomes [B, A, C].
            var item = this.DocumentDefaults.Note.Elements[selectedElementIndex - 1];
            this.DocumentDefaults.Note.Elements[selectedElementIndex - 1] = this.DocumentDefaults.Note.Elements[selectedElementIndex];
            this.DocumentDefaults.Note.Elements[selectedElementIndex] = item;
            this.SetModified();
        }

        /// <inheritdoc />
        public void MoveDownElement(IDrawingObjectNoteElement element)
        {
            var selectedElementIndex = this.GetElementIndex(element);
            // The last element, at Count - 1, cannot move down, so the method returns early.
            if (selectedElementIndex == this.DocumentDefaults.Note.Elements.Count - 1)
            {
                return;
            }

            // Swaps with the successor. For example, [A, B, C] with B selected becomes [A, C, B].
            var item = this.DocumentDefaults.Note.Elements[selectedElementIndex + 1];
            this.DocumentDefaults.Note.Elements[selectedElementIndex + 1] = this.DocumentDefaults.Note.Elements[selectedElementIndex];
            this.DocumentDefaults.Note.Elements[selectedElementIndex] = item;
            this.SetModified();
        }

        #endregion IDrawingObjectNote
    }
}
