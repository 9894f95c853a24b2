/*
 * A part pin tied to its schematic pin data; SetSchData copies that data's position, designator
 * and side into the inherited PinBase properties.
 */
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Core.Design
{
    public class Pin : PinBase, IHasSchData
    {
        #region Public properties
        
        public RT_SchDataModel.ISchDataPin SchData { get; private set; } = null;

        /// <summary>
        /// Casts the owner with "as", so this returns null when the owner is a PartBase that is not
        /// a Part.
        /// </summary>
        public new Part OwnerObject => base.OwnerObject as Part;

        #endregion

        #region Constructors

        public Pin(Layer2Id id) : base(id)
        {

        }

        public Pin(Pin pin) : base(pin)
        {
            // The copy refers to the same pin data object as the source; PinBase copies the
            // geometry.
            this.SchData = pin.SchData;
        }

        #endregion

        #region Public

        public virtual bool IsHidden()
        {
            return false;
        }

        public virtual bool IsInferred()
        {
            return false;
        }

        public override RT_SchDataModel.ISchDataGraphicalObject GetSchData()
        {
            return this.SchData;
        }
        
        public virtual void SetSchData(RT_SchDataModel.ISchDataPin pinData)
        {
            this.SchData = pinData;
            this.Location = SchematicUtils.GetPinLocation(pinData);
            // A missing designator is stored as an empty string, so GetName and BusSignals.Create
            // never see null from this path.
            this.Designator = pinData.GetDesignator() ?? string.Empty;
            this.Orientation = Melnotro.Sch.DataModel.EngineObjects.Utils.GeometryUtils.Convert(pinData.GetOrientation());
        }

        #endregion
    }
}
