/*
 * A rectangle that holds a block of text along with font, colour, alignment, margin, border and
 * wrapping settings. Its defaults come from the font manager and the colour preferences. The font
 * id is flagged in the font manager when fonts are marked for saving. encodedText has accessors,
 * but it is neither defaulted nor copied by CopyFieldsTo.
 */
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataTextFrame : SchDataRectangle, ISchDataTextFrame
    {
        public SchDataTextFrame(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public THorizontalAlign GetAlignment()
        {
            return alignment;
        }

        public bool GetClipToRect()
        {
            return clipToRect;
        }

        public string GetEncodedText()
        {
            return encodedText;
        }

        public int GetFontID()
        {
            return fontID;
        }

        public bool GetShowBorder()
        {
            return showBorder;
        }

        public string GetText()
        {
            return text;
        }

        public uint GetTextColor()
        {
            return textColor;
        }

        public int GetTextMargin()
        {
            return textMargin;
        }

        public bool GetWordWrap()
        {
            return wordWrap;
        }

        public void SetAlignment(THorizontalAlign argValue)
        {
            alignment = argValue;
        }

        public void SetClipToRect(bool argValue)
        {
            clipToRect = argValue;
        }

        public void SetEncodedText(string argValue)
        {
            encodedText = argValue;
        }

        public void SetFontID(int argValue)
        {
            fontID = argValue;
        }

        public void SetShowBorder(bool argValue)
        {
            showBorder = argValue;
        }

        public void SetText(string argValue)
        {
            text = argValue;
        }

        public void SetTextColor(uint argValue)
        {
            textColor = argValue;
        }

        public void SetTextMargin(int argValue)
        {
            textMargin = argValue;
        }

        public void SetWordWrap(bool argValue)
        {
            wordWrap = argValue;
        }

        /// <summary>
        /// Flags this frame's own font for saving, then lets the inherited walk mark the fonts of
        /// graphical descendants.
        /// </summary>
        public override void MarkFontEntryInFontTable()
        {
            SchDataFontManager.Instance.SetSaveFlag(fontID);
            base.MarkFontEntryInFontTable();
        }

        /// <summary>
        /// Copies the text settings after the rectangle fields and leaves out encodedText; a target
        /// that is not a text frame receives only the rectangle fields.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataTextFrame = argDataObject as ISchDataTextFrame;
            if (iSchDataTextFrame == null)
            {
                return;
            }
            iSchDataTextFrame.SetFontID(fontID);
            iSchDataTextFrame.SetTextColor(textColor);
            iSchDataTextFrame.SetAlignment(alignment);
            iSchDataTextFrame.SetWordWrap(wordWrap);
            iSchDataTextFrame.SetShowBorder(showBorder);
            iSchDataTextFrame.SetClipToRect(clipToRect);
            iSchDataTextFrame.SetTextMargin(textMargin);
            iSchDataTextFrame.SetText(text);
        }

        /// <summary>
        /// After the rectangle defaults, sets the placeholder text "Text", turns wrapping and
        /// clipping on, hides the border, aligns left and uses the default horizontal system font
        /// and box colours. The margin comes from the virtual GetDefaultTextMargin, so a subclass
        /// can change it.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            text = "Text";
            showBorder = false;
            wordWrap = true;
            clipToRect = true;
            fontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
            alignment = THorizontalAlign.eLeftAlign;
            textColor = SchDataColorPreferences.Instance.GetLongText();
            textMargin = GetDefaultTextMargin();
            SetColor(SchDataColorPreferences.Instance.GetBoxBorder());
            SetAreaColor(SchDataColorPreferences.Instance.GetBoxFill());
        }

        /// <summary>
        /// Returns a margin of 5 at this level; SetDefault reads it, and subclasses may override
        /// it.
        /// </summary>
        protected virtual int GetDefaultTextMargin()
        {
            return 5;
        }
        
        private THorizontalAlign alignment;
        private bool clipToRect;
        private string encodedText;
        private int fontID;
        private bool showBorder;
        private string text;
        private uint textColor;
        private int textMargin;
        private bool wordWrap;
    }
}
