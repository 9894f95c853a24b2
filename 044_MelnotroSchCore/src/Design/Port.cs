/*
 * A port part with exactly two pin slots that are built at construction: the first pin gives the
 * name and the last gives the second end. Its Location is the lower corner of the box spanned by
 * the two pins. After rotating, mirroring or snapping to the grid it recomputes that corner from
 * the pins' new positions. A port is floating when neither pin is connected.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    [DebuggerDisplay("{Location,nq}, {GetPin1().Designator}")]
    public class Port : PartBase, IHasHarnessType, ITraceObject, IFloatableObject
    {
        #region Private fields

        private readonly string harnessType;

        #endregion

        #region Public properties

        public new RT_SchDataModel.ISchDataPort SchData => base.SchData as RT_SchDataModel.ISchDataPort;

        /// <summary>
        /// Parsed lazily from the first pin's designator, through GetName, on first access.
        /// </summary>
        public Lazy<BusSignals> Signals { get; }
        #endregion
        #region Constructors

        /// <summary>
        /// The pin order here decides which pin GetPin1 and GetPin2 return.
        /// </summary>
        public Port(Layer2Id id, string harnessType, PinBase pin1, PinBase pin2) : base(id, new List<PinBase>()
        {
            pin1,
            pin2
        })
        {
            this.harnessType = harnessType;
            this.Signals = new Lazy<BusSignals>(() => BusSignals.Create(GetName()));
        }

        public Port(Port port) : base(port)
        {
            harnessType = port.harnessType;
            // Shares the source's Lazy, so the copy reports the signals parsed from the source's
            // name.
            Signals = port.Signals;
            // The pins are copied as plain PinBase objects whatever their original type, and they
            // keep their positions and connection ids.
            AddPinBase(new PinBase(port.GetPin1()));
            AddPinBase(new PinBase(port.GetPin2()));
        }

        #endregion

        #region Public methods

        public string GetHarnessType()
        {
            return harnessType;
        }

        public PinBase GetPin1()
        {
            return GetPins()[0];
        }

        public PinBase GetPin2()
        {
            List<PinBase> pins = GetPins();
            // Takes the last pin rather than index 1, so with a single pin this returns the same
            // pin as GetPin1.
            return pins[pins.Count - 1];
        }

        public override string GetName()
        {
            return GetPin1().Designator;
        }

        /// <summary>
        /// Floating means none of the pins has a connection.
        /// </summary>
        public bool IsFloating()
        {
            return !GetPin1().HasConnection() && !GetPin2().HasConnection();
        }

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
        {
            base.Rotate(centerPoint, rotation);
            UpdateLocation();
        }

        public override void Mirror(Point axis)
        {
            base.Mirror(axis);
            UpdateLocation();
        }

        /// <summary>
        /// Takes the smaller X and the smaller Y separately. For pins at (10,50) and (30,20),
        /// Location becomes (10,20).
        /// </summary>
        private void UpdateLocation()
        {
            Point p1 = GetPin1().Location;
            Point p2 = GetPin2().Location;
            int x = Math.Min(p1.X, p2.X);
            int y = Math.Min(p1.Y, p2.Y);
            Location = new Point(x, y);
        }

        /// <summary>
        /// Each pin is snapped on its own offset and moved with MoveBy, so the two pins can shift
        /// by different amounts. Location is recomputed only after all pins have moved.
        /// </summary>
        public override void AlignToGrid(int gridSize)
        {
            if (gridSize <= 0) throw new ArgumentException("Negative grid size");
            IHotSpotArray hotSpotArray = HotSpotArrayFactory.Instance.CreateHotSpotArray();
            foreach (PinBase pin in GetPins())
            {
                hotSpotArray.Reset();
                hotSpotArray.AddSingleLocation(pin.Location.ToLocation());
                rt_basic.TLocation locationToAlign = HotSpotUtils.GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);
                pin.MoveBy(locationToAlign.X, locationToAlign.Y);
            }
            UpdateLocation();
        }

        #endregion
    }
}
