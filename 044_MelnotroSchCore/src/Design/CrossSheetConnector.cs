/*
 * A part that carries a single pin. Its name is that pin's designator, and it counts as floating
 * when the pin has no connection. Assigning sch data copies orientation and the mirror flag from
 * an ISchDataCrossSheetConnector. Mirroring also flips the orientation through CommandUtils.
 */
using Melnotro.Sch.Core.Utils;
using Rt_Schematic;
using RT_SchDataModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    [DebuggerDisplay("{Location,nq}, {GetPin().Designator}")]
    public class CrossSheetConnector : PartBase, ITraceObject, IFloatableObject
    {
        public ISchDataCrossSheetConnector SchData => base.SchData as ISchDataCrossSheetConnector;

        public CrossSheetConnector(Layer2Id id, PinBase pin) : base(id, new List<PinBase>(){pin})
        {
        }

        /// <summary>
        /// Starts with no pins. GetPin, GetName and IsFloating need a pin to have been added,
        /// because First throws on an empty sequence.
        /// </summary>
        public CrossSheetConnector(Layer2Id id) : base(id)
        {
        }

        public CrossSheetConnector(CrossSheetConnector crossSheetConnector) : base(crossSheetConnector)
        {
            // Adds a new PinBase built from the source connector's pin.
            AddPinBase(new PinBase(crossSheetConnector.GetPin()));
        }

        public PinBase GetPin()
        {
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

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void SetSchData(ISchDataGraphicalObject newSchData)
        {
            base.SetSchData(newSchData);

            // Orientation and mirroring are taken over only when the new data is an
            // ISchDataCrossSheetConnector.
            if (SchData != null)
            {
                Orientation = SchData.GetOrientation();
                IsMirrored = SchData.GetIsMirrored();
            }
        }

        public override void Mirror(Point axis)
        {
            base.Mirror(axis);
            // Orientation is flipped after the base mirror so that the symbol faces the mirrored
            // direction.
            Orientation = CommandUtils.MirrorOrientation(Orientation);
        }
    }
}
