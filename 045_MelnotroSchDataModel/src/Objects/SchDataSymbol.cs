/*
 * Describes a placed IEEE symbol with a mirror flag, line width, quarter-turn orientation and an
 * integer scale factor. All five values are copied to symbol targets and reset on SetDefault.
 */
using RT_SchDataModel;
using rt_basic;
using Rt_Schematic;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSymbol : SchDataGraphicalObject, ISchDataSymbol
    {
        public SchDataSymbol(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public bool GetIsMirrored()
        {
            return isMirrored;
        }

        /// <summary>
        /// Mirroring is a stored flag only; this class does not change any geometry when it is set.
        /// </summary>
        public void SetIsMirrored(bool argValue)
        {
            isMirrored = argValue;
        }

        public TSize GetLineWidth()
        {
            return lineWidth;
        }

        public void SetLineWidth(TSize argValue)
        {
            lineWidth = argValue;
        }

        public TRotationBy90 GetOrientation()
        {
            return orientation;
        }

        public void SetOrientation(TRotationBy90 argValue)
        {
            orientation = argValue;
        }

        public int GetScaleFactor()
        {
            return scaleFactor;
        }

        public void SetScaleFactor(int argValue)
        {
            scaleFactor = argValue;
        }

        public TIeeeSymbol GetSymbol()
        {
            return symbol;
        }

        public void SetSymbol(TIeeeSymbol argValue)
        {
            symbol = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            // A target that is not a symbol receives only the graphical-object fields from the
            // base call.
            ISchDataSymbol target = argDataObject as ISchDataSymbol;
            if (target == null)
            {
                return;
            }

            target.SetOrientation(orientation);
            target.SetSymbol(symbol);
            target.SetIsMirrored(isMirrored);
            target.SetLineWidth(lineWidth);
            target.SetScaleFactor(scaleFactor);
        }
        
        private bool isMirrored;
        private TSize lineWidth;
        private TRotationBy90 orientation;
        /// <summary>
        /// The scale factor is an integer that is stored and copied without range checks.
        /// </summary>
        private int scaleFactor;
        private TIeeeSymbol symbol;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // The defaults are a normally closed switch, unrotated and unmirrored, with zero line
            // width and a scale taken from the per-unit table for argUnit.
            symbol = TIeeeSymbol.NormallyClosedSwitch;
            scaleFactor = Consts.cDefaultIEESymbolScale[argUnit];
            orientation = TRotationBy90.Rotate0;
            lineWidth = 0;
            isMirrored = false;
            // Only the colour is set here; no area colour is assigned at this level.
            SetColor(Preferences.SchDataColorPreferences.Instance.GetDirective());
        }
    }
}
