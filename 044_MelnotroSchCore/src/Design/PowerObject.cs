/*
 * A power symbol part with exactly one pin, which gives it its name and decides whether it is
 * floating. Its orientation and mirror flag are read from power schematic data when that data is
 * set, and mirroring also flips the orientation.
 */
using System.Diagnostics;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    [DebuggerDisplay("{Location,nq}, {GetPin().Designator}")]
    public class PowerObject : PartBase, ITraceObject, IFloatableObject
    {
        #region Public properties

        public new RT_SchDataModel.ISchDataPower SchData => base.SchData as RT_SchDataModel.ISchDataPower;

        #endregion

        #region Constructors

        public PowerObject(Layer2Id id, PinBase pin) : base(id, 
            new System.Collections.Generic.List<PinBase>() { pin }
            )
        {

        }

        /// <summary>
        /// The pin is copied as a plain PinBase, keeping its position, designator and connection
        /// id.
        /// </summary>
        public PowerObject(PowerObject powerObject) : base(powerObject)
        {
            AddPinBase(new PinBase(powerObject.GetPin()));
        }

        #endregion

        #region Base

        public PinBase GetPin()
        {
            // First throws if the part has no pins, so a PowerObject always needs its single pin.
            return GetPinsBase(false).First();
        }

        public override string GetName()
        {
            return GetPin().Designator;
        }

        public bool IsFloating()
        {
            return !GetPin().HasConnection();
        }

        #endregion
       
        #region Public methods

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void SetSchData(RT_SchDataModel.ISchDataGraphicalObject newSchData)
        {
            base.SetSchData(newSchData);
            // SchData is null when the new data is not power data, and in that case the existing
            // orientation and mirror flag are kept.
            if (SchData != null)
            {
                Orientation = SchData.GetOrientation();
                IsMirrored = SchData.GetIsMirrored();
            }
        }

        public override void Mirror(Point axis)
        {
            base.Mirror(axis);
            // The base mirror moves the geometry; the orientation is then flipped here so the
            // symbol points the mirrored way.
            Orientation = Utils.CommandUtils.MirrorOrientation(Orientation);
        }
        #endregion
    }
}
