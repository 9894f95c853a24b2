/*
 * Power object flagged as a cross-sheet connector. SetDefault reapplies the flag and sets circle
 * style, the default text and the directive colour from the colour preferences.
 */
using Melnotro.Sch.DataModel.Preferences;
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataCrossSheetConnector : SchDataPower, ISchDataCrossSheetConnector
    {
        private const string DefaultText = "OffSheet";
        public SchDataCrossSheetConnector(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
            SetIsCrossSheetConnector(true);
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetStyle(TPowerObjectStyle.ePowerCircle);
            SetIsCrossSheetConnector(true);
            SetText(DefaultText);
            SetColor(SchDataColorPreferences.Instance.GetDirective());
        }
    }
}
