/*
 * Label variant that adds automatic positioning, a hidden flag, and horizontal and vertical text
 * anchors. The constructor puts "*" into both the text and the formula text, SetDefault resets the
 * four added fields and the text, and CopyFieldsTo transfers the added fields only to targets
 * implementing ISchDataComplexText.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Interfaces;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataComplexText : SchDataLabel, ISchDataComplexText
    {
        private const string DefaultText = "*";
        private bool autoPosition;
        private bool isHidden;
        private TTextHorzAnchor textHorzAnchor;
        private TTextVertAnchor textVertAnchor;

        public SchDataComplexText(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            // Text and formula text both start as "*" at construction, before any SetDefault call.
            this.SetText("*");
            this.SetFormulaText("*");
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (argDataObject is ISchDataComplexText text)
            {
                // Only the four fields added by this class are copied here; the text is left to
                // the base copy above.
                text.SetAutoPosition(this.autoPosition);
                text.SetIsHidden(this.isHidden);
                text.SetTextHorzAnchor(this.textHorzAnchor);
                text.SetTextVertAnchor(this.textVertAnchor);
            }
        }

        public bool GetAutoPosition() => 
            this.autoPosition;

        public bool GetIsHidden() => 
            this.isHidden;

        public TTextHorzAnchor GetTextHorzAnchor() => 
            this.textHorzAnchor;

        public TTextVertAnchor GetTextVertAnchor() => 
            this.textVertAnchor;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.isHidden = false;
            // Auto-positioning is on by default, with the text anchored at the left on the
            // baseline.
            this.autoPosition = true;
            this.textHorzAnchor = TTextHorzAnchor.eHorzAnchorLeft;
            this.textVertAnchor = TTextVertAnchor.eVertAnchorBaseline;
            // Only the displayed text is reset to "*"; the formula text keeps whatever value it
            // already had, such as the one set in the constructor.
            this.SetText("*");
        }

        public void SetAutoPosition(bool argValue)
        {
            this.autoPosition = argValue;
        }

        public void SetIsHidden(bool argValue)
        {
            this.isHidden = argValue;
        }

        public void SetTextHorzAnchor(TTextHorzAnchor argValue)
        {
            this.textHorzAnchor = argValue;
        }

        public void SetTextVertAnchor(TTextVertAnchor argValue)
        {
            this.textVertAnchor = argValue;
        }
    }
}
