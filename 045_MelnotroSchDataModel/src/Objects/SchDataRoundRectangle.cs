/*
 * Adds separate horizontal and vertical corner radii to a rectangle. Both radii are copied to
 * round-rectangle targets and reset from per-unit defaults, along with graphical colours.
 */
using RT_SchDataModel;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataRoundRectangle : SchDataRectangle, ISchDataRoundRectangle
    {
        public SchDataRoundRectangle(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public int GetCornerXRadius()
        {
            return cornerXRadius;
        }

        public int GetCornerYRadius()
        {
            return cornerYRadius;
        }

        public void SetCornerXRadius(int argValue)
        {
            cornerXRadius = argValue;
        }

        public void SetCornerYRadius(int argValue)
        {
            cornerYRadius = argValue;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            // A plain rectangle target still gets the base rectangle fields, but no radii.
            ISchDataRoundRectangle target = argDataObject as ISchDataRoundRectangle;
            if (target == null)
            {
                return;
            }
            
            target.SetCornerXRadius(cornerXRadius);
            target.SetCornerYRadius(cornerYRadius);
        }

        /// <summary>
        /// Radii are plain integers with no range check in this class; any value set is stored and
        /// copied as it is.
        /// </summary>
        private int cornerXRadius;
        private int cornerYRadius;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // The two radii come from separate per-unit tables, so they can differ; the colours
            // set below overwrite whatever base.SetDefault assigned.
            cornerXRadius = Consts.cDefaultRoundRectCornerXRadius[argUnit];
            cornerYRadius = Consts.cDefaultRoundRectCornerYRadius[argUnit];
            SetColor(Preferences.SchDataColorPreferences.Instance.GetGraphicalBorder());
            SetAreaColor(Preferences.SchDataColorPreferences.Instance.GetGraphicalFill());
        }
    }
}
