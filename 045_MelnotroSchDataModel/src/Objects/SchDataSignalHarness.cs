/*
 * A bus variant that, after the bus defaults, switches to a medium line width and the harness
 * signal colour from the colour preferences.
 */
using RT_SchDataModel;
using Rt_Schematic;
using Melnotro.Sch.DataModel.Preferences;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSignalHarness : SchDataBus, ISchDataSignalHarness
    {
        public SchDataSignalHarness(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        /// <summary>
        /// The base defaults run first so that these two values replace the ones they set.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            SetLineWidth(TSize.eMediumSize);
            SetColor(SchDataColorPreferences.Instance.GetHarnessSignal());
        }
    }
}
