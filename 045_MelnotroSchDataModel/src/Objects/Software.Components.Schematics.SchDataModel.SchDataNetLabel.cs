/*
 * A label with its own defaults: text "NetLabel1", font id 1 and the net-label colour preference.
 * Its displayed orientation is its stored orientation.
 */
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataNetLabel : SchDataLabel, ISchDataNetLabel, ISchDataLabel, ISchDataGraphicalObject,
        ISchDataContainer, ISchDataObject
    {
        private const int DefaultFontId = 1;

        private const string DefaultText = "NetLabel1";

        public SchDataNetLabel(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        /// <summary>
        /// The rotation argument is ignored, so the display orientation always equals the stored
        /// orientation.
        /// </summary>
        public override TRotationBy90 GetDisplayOrientation(bool argDisplayAsRotated)
        {
            return GetOrientation();
        }

        /// <summary>
        /// The literals repeat DefaultText and DefaultFontId; changing one without the other makes
        /// them differ.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.SetText("NetLabel1");
            this.SetFontID(1);
            this.SetColor(SchDataColorPreferences.Instance.GetNetLabel());
        }

        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
