/*
 * Renames nets on a schematic by writing each pin record's normalized external net name into net
 * labels, and records every rename for a report. SetPinsNetNames brackets the batch with
 * PreProcess and PostProcess and sends each record through the inherited UpdatePins to
 * SetPinNetName. If the pin's net already has labels, each of them is given the new text.
 * Otherwise CreateSchNetLabel makes a new label, PlaceNetLabel positions it on the wire touching
 * the pin's hot spot (or at the hot spot itself), and the label is added to the net model. The
 * record's NetName changes and RenamedNets grows only after a successful change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Helpers.Sch;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.Model;
using FPGA.PinMapper.ViewModel;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace FPGA.PinMapper.Updaters.Sch
{
    internal class SchNetNamesUpdater : SchPinUpdater
    {
        /// <summary>
        /// Accumulates across calls and nothing in this class clears it, so a reused instance also
        /// reports the renames from earlier batches.
        /// </summary>
        private readonly List<PinReport.NetNameDiff> renamedNets = new List<PinReport.NetNameDiff>();

        internal SchNetNamesUpdater()
        {
        }

        public IReadOnlyCollection<PinReport.NetNameDiff> RenamedNets => renamedNets;

        /// <summary>
        /// Returns false, after reporting an error, when the label's handle does not resolve to a
        /// schematic net label.
        /// </summary>
        private bool SetSchNetLabelText(NetLabel netLabel, string text)
        {
            var sch_netLabel = GetSchObject<ISch_NetLabel>(netLabel);
            if (sch_netLabel == null)
            {
                Messages.FailedToGetSchNetLabelError(netLabel.Text);
                return false;
            }

            UpdateSchObjectWithBeginEndModifyMessage(sch_netLabel, nl => { nl.SetState_Text(text); });
            
            return true;
        }

        /// <summary>
        /// Every label is attempted even after a failure. The result is true when at least one
        /// label got the new text, and false for an empty sequence.
        /// </summary>
        private bool SetSchNetLabelsText(IEnumerable<NetLabel> netLabels, string text)
        {
            var result = false;
            
            foreach (var netLabel in netLabels)
            {
                if (SetSchNetLabelText(netLabel, text))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Hit-tests the document at the pin's hot spot and returns the first wire whose hit
        /// segment index is above zero and below its vertex count. That range keeps hitSegment + 1
        /// no greater than the count for the two vertex reads in PlaceNetLabel. When the result is
        /// false, the out values carry no meaning.
        /// </summary>
        private bool GetWireSegment(ISch_Document sch_document, TLocation pinHotSpot, out ISch_Wire hitWire, out int hitSegment)
        {
            hitWire = null;
            hitSegment = 0;
            var hitTest = sch_document.CreateHitTest(THitTestMode.HITTEST_ALL, pinHotSpot);
            if (hitTest == null)
            {
                return false;
            }

            var hitCount = hitTest.GetState_HitTestCount();
            for (int i = 0; i < hitCount; i++)
            {
                var hit = hitTest.GetState_HitObject(i);
                hitWire = hit as ISch_Wire;
                if (hitWire != null)
                {
                    var wire = (IWire)hitWire;
                    hitSegment = wire.GetState_HitSegment(pinHotSpot, sch_document.GetState_InternalTolerance());
                    if (0 < hitSegment && hitSegment < wire.GetState_VerticesCount())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void PlaceNetLabel(ISch_NetLabel sch_netLabel, ISch_Pin sch_pin)
        {
            var sch_document = sch_pin.GetState_OwnerSchDocument();

            var sch_schPin = new SchPin(sch_pin);
            var pinHotSpot = sch_schPin.HotSpot;

            // Example: a segment from (0, 0) to (100, 0) puts the label at (50, 0). The X values
            // differ, so the wire is horizontal and the label keeps rotation 0; equal X values
            // mean a vertical wire and a 90-degree turn.
            if (GetWireSegment(sch_document, pinHotSpot, out var hitWire, out var hitSegment))
            {
                var v1 = hitWire.GetState_Vertex(hitSegment);
                var v2 = hitWire.GetState_Vertex(hitSegment + 1);
                var location = new TLocation
                {
                    X = (v1.X + v2.X) / 2,
                    Y = (v1.Y + v2.Y) / 2
                };
                var rotateBy90 = v1.X != v2.X ? TRotationBy90.eRotate0 : TRotationBy90.eRotate90;
                sch_netLabel.SetState_Location(location);
                sch_netLabel.RotateBy90(location, rotateBy90);
            }
            else
            {
                // Without a usable wire the label sits on the hot spot, and it is turned 90
                // degrees only for pins oriented at 90 or 270 degrees.
                sch_netLabel.SetState_Location(pinHotSpot);
                if (CollectionHelper.InSet(sch_schPin.Orientation, TRotationBy90.eRotate90, TRotationBy90.eRotate270))
                {
                    sch_netLabel.RotateBy90(pinHotSpot, TRotationBy90.eRotate90);
                }
            }

            // Registration comes after the text, location and rotation are set.
            sch_document.RegisterSchObjectInContainer(sch_netLabel);
        }

        private bool CreateSchNetLabel(Pin pin, string text)
        {
            var sch_pin = GetSchObject<ISch_Pin>(pin);
            if (sch_pin == null)
            {
                Messages.FailedToGetSchPinError(pin.Name);
                return false;
            }

            // Each failure below reports its own error and returns false, so SetPinNetName records
            // no rename.
            var sch_generisTree = SchHelper.CreateObject(TObjectId.NetLabel, TObjectCreationMode.ObjectCreationMode_UserInterface);
            if (sch_generisTree == null)
            {
                Messages.FailedToCreateObjectError("NetLabel");
                return false;
            }

            var sch_netLabel = sch_generisTree as ISch_NetLabel;
            if (sch_netLabel == null)
            {
                Messages.FailedToGetInterfaceError(nameof(ISch_NetLabel));
                return false;
            }

            sch_netLabel.SetState_Text(text);
            PlaceNetLabel(sch_netLabel, sch_pin);
            // Adds the new label to the pin's net model with its handle, its text and the pin's
            // sub-net index.
            pin.Net.AddNetLabel(new NetLabel
            {
                Handle = sch_netLabel.GetState_Handle(),
                Text = text,
                SubNetIndex = pin.SubNetIndex
            });
            return true;
        }

        /// <summary>
        /// The guards run in order: the pin must be in a net, the external name must be non-empty,
        /// and it must differ from the current NetName by string.Equals, which compares exactly. A
        /// failing guard reports an error and leaves the record unchanged. The net check also keeps
        /// the NetName setter further down from throwing.
        /// </summary>
        private void SetPinNetName(PinRecordViewModel pinRecord)
        {
            if (pinRecord.Pin?.Net == null)
            {
                Infrastructure.Messages.PinIsNotInNetError(pinRecord.Caption);
                return;
            }

            var netName = pinRecord.ExternalData?.NormalizedNetName;
            if (string.IsNullOrEmpty(netName))
            {
                Infrastructure.Messages.ExternalNetNameIsNotDefinedInPinError(pinRecord.Caption);
                return;
            }

            if (string.Equals(pinRecord.NetName, netName))
            {
                Infrastructure.Messages.ExternalNetNameIsTheSameAsTheAdNetNameError(netName);
                return;
            }

            bool isChanged = pinRecord.Pin.NetLabels.Any()
                ? SetSchNetLabelsText(pinRecord.Pin.NetLabels, netName)
                : CreateSchNetLabel(pinRecord.Pin, netName);
            
            if (isChanged)
            {
                // The old name is captured before the setter renames the pin's net, so the diff
                // holds both values.
                string oldNetName = pinRecord.NetName;
                pinRecord.NetName = netName;
                renamedNets.Add(new PinReport.NetNameDiff
                {
                    Pin = pinRecord.Pin,
                    OldNetName = oldNetName,
                    NewNetName = pinRecord.NetName
                });
            }
        }

        internal void SetPinsNetNames(string projectFullPath, PinRecordViewModel[] pins)
        {
            PreProcess();
            try
            {
                UpdatePins(projectFullPath, pins, SetPinNetName);
            }
            finally
            {
                PostProcess();
            }
        }
    }
}
