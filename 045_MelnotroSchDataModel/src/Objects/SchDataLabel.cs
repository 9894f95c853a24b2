/*
 * A text label holding a font id, display text, formula text, orientation, justification,
 * mirroring and a URL. The font id refers to a font manager entry that combines size, rotation and
 * style. UpdateFontIDFromOrientation rebuilds that entry so its rotation matches the label's
 * display orientation. Save preparation marks the font so it goes into the saved font table.
 */
using RT_SchDataModel;

using Rt_Schematic;

using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataLabel : SchDataGraphicalObject, ISchDataLabel
    {
        private int fontID;
        private string formulaText;
        private TTextJustification justification;
        private bool isMirrored;
        private TRotationBy90 orientation;
        private string text;
        private string url;

        public SchDataLabel(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.SetColor(0x00800000);
            // The url stays null after construction until SetUrl or SetDefault sets it.
            this.fontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
            this.orientation = TRotationBy90.eRotate0;
            this.text = string.Empty;
            this.formulaText = string.Empty;
        }

        /// <summary>
        /// When displayAsRotated is false, the upside-down orientations fold back: eRotate180
        /// becomes eRotate0 and eRotate270 becomes eRotate90. eRotate0 and eRotate90 are returned
        /// unchanged, and with true the stored orientation is always returned.
        /// </summary>
        public virtual TRotationBy90 GetDisplayOrientation(bool displayAsRotated)
        {
            if (displayAsRotated)
            {
                return this.orientation;
            }
            switch (this.orientation)
            {
                case TRotationBy90.eRotate180:
                    return TRotationBy90.eRotate0;

                case TRotationBy90.eRotate270:
                    return TRotationBy90.eRotate90;
            }
            return this.orientation;
        }

        public int GetFontID()
        {
            return this.fontID;
        }

        public string GetFormulaText()
        {
            return this.formulaText;
        }

        public bool GetIsMirrored()
        {
            return this.isMirrored;
        }

        public TTextJustification GetJustification()
        {
            return this.justification;
        }

        public TRotationBy90 GetOrientation()
        {
            return this.orientation;
        }

        public string GetText()
        {
            return this.text;
        }

        public string GetUrl()
        {
            return this.url;
        }

        public void SetFontID(int value)
        {
            this.fontID = value;
        }

        public void SetFormulaText(string value)
        {
            this.formulaText = value;
        }

        public void SetIsMirrored(bool value)
        {
            this.isMirrored = value;
        }

        public void SetJustification(TTextJustification value)
        {
            this.justification = value;
        }

        public void SetOrientation(TRotationBy90 value)
        {
            this.orientation = value;
        }

        public void SetText(string value)
        {
            this.text = value;
        }

        public void SetUrl(string value)
        {
            this.url = value;
        }

        /// <summary>
        /// Reads every attribute of the current font and replaces only the spin with the angle of
        /// the display orientation. It then asks the manager for the id of that combination. For
        /// example, a label at eRotate270 with displayAsRotated false gets a font spun for
        /// eRotate90, with the same size, style and face.
        /// </summary>
        public virtual void UpdateFontIDFromOrientation(bool displayAsRotated)
        {
            int fontSizeIndex = 0;
            int spin = 0;
            bool italic = false;
            bool bold = false;
            bool underline = false;
            bool strikeout = false;
            string faceName = string.Empty;
            SchDataFontManager.Instance.GetFontSpec(this.fontID, ref fontSizeIndex, ref spin, ref italic, ref bold, ref underline, ref strikeout, ref faceName);
            spin = SchDataUtils.GetRotationBy90Angle(this.GetDisplayOrientation(displayAsRotated));
            this.fontID = SchDataFontManager.Instance.GetFontID(fontSizeIndex, spin, italic, bold, underline, strikeout, faceName);
        }

        /// <summary>
        /// The flag makes the font manager include this label's font when the font table is saved.
        /// </summary>
        public override void MarkFontEntryInFontTable()
        {
            SchDataFontManager.Instance.SetSaveFlag(this.fontID);
            base.MarkFontEntryInFontTable();
        }

        /// <summary>
        /// A target that is not a label gets base fields only. Formula text is not copied.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            ISchDataLabel label;
            if (((label = argDataObject as ISchDataLabel) == null))
            {
                return;
            }
            label.SetFontID(this.fontID);
            label.SetText(this.text);
            label.SetOrientation(this.orientation);
            label.SetJustification(this.justification);
            label.SetIsMirrored(this.isMirrored);
            label.SetUrl(this.url);
        }

        /// <summary>
        /// Formula text is left as it was. The font is reset to the default horizontal one, which
        /// matches the eRotate0 orientation set alongside it.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.text = "Text";
            this.url = string.Empty;
            this.fontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
            this.orientation = TRotationBy90.eRotate0;
            this.justification = TTextJustification.eTextJustify_BottomLeft;
            this.isMirrored = false;
            this.SetColor(SchDataColorPreferences.Instance.GetText());
        }
    }
}
