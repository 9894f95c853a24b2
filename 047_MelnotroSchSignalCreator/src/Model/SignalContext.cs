/*
 * Holds the pins and non-pin objects of one signal and binds every added item to the single
 * SignalInfo attached through SetSignal, which must happen before AddPin or AddObjects. Subclasses
 * report another signal type by overriding GetSignalType. Pin lookups can fold duplicates that
 * arise from multi-part components, and the two sort methods reorder the stored lists in place.
 */
using System.Collections.Generic;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class SignalContext
    {
        public IReadOnlyList<ObjectInfo> Objects
        {
            get { return objects; }
        }

        public virtual SignalType GetSignalType()
        {
            return SignalType.eNormal;
        }

        /// <summary>
        /// By default a designator is returned once, and again only when it comes from a different
        /// owner part; matching ignores case. Example: three pins keyed U1.1 with owners A, A and B
        /// give two entries, the first and the third. When no multi-part pin was ever added, the
        /// stored list itself is returned unfiltered.
        /// </summary>
        public IReadOnlyList<PinInfo> GetPins(bool withDuplicates = false)
        {
            if(withDuplicates || !canContainDuplicatedPins)
            {
                return pins;
            }
            else
            {
                var result = new List<PinInfo>();
                var existingPins = new Dictionary<string, PinInfo>(System.StringComparer.OrdinalIgnoreCase);
                Dictionary<string, List<Layer3Id>> existingPinsOwnerPartIds = null;
                foreach(var pin in pins)
                {
                    var key = pin.GetDesignator(".");
                    if(!existingPins.ContainsKey(key))
                    {
                        result.Add(pin);
                        existingPins.Add(key, pin);
                    }
                    else
                    {
                        // The owner-id map is built only once a repeated key appears, and is
                        // seeded with the owner of the first pin kept for that key.
                        if(existingPinsOwnerPartIds is null)
                        {
                            existingPinsOwnerPartIds = new Dictionary<string, List<Layer3Id>>(System.StringComparer.OrdinalIgnoreCase);
                        }
                        if(!existingPinsOwnerPartIds.TryGetValue(key, out var ownerPartIds))
                        {
                            existingPinsOwnerPartIds.Add(key, ownerPartIds = new List<Layer3Id>());
                            ownerPartIds.Add(existingPins[key].Part.GetOwnerPart().Id);
                        }
                        var ownerPartId = pin.Part.GetOwnerPart().Id;
                        if(!ownerPartIds.Contains(ownerPartId))
                        {
                            result.Add(pin);
                            ownerPartIds.Add(ownerPartId);
                        }
                    }
                }
                return result;
            }
        }

        public void AddPin(PinInfo newPin)
        {
            if(signal is null)
            {
                throw new System.InvalidOperationException($"There is no {nameof(SignalInfo)} attached to this {nameof(SignalContext)}.");
            }
            newPin.SetSignal(signal);
            pins.Add(newPin);
            // Once any multi-part pin is added the flag stays set, so later GetPins calls filter
            // duplicates.
            canContainDuplicatedPins |= newPin.Value.OwnerObject.IsMultiPart();
        }

        private void AddObject(ObjectInfo newObject)
        {
            if(signal is null)
            {
                throw new System.InvalidOperationException($"There is no {nameof(SignalInfo)} attached to this {nameof(SignalContext)}.");
            }
            newObject.SetSignal(signal);
            objects.Add(newObject);
        }

        public void AddObjects(IEnumerable<ObjectInfo> newObjects)
        {
            foreach(var @object in newObjects)
            {
                AddObject(@object);
            }
        }

        public void SetSignal(SignalInfo signal)
        {
            // SignalInfo's constructor calls this, so attaching the same context to a second
            // signal throws.
            if(!(this.signal is null))
            {
                throw new System.InvalidOperationException($"There is already one {nameof(SignalInfo)} attached to this {nameof(SignalContext)}.");
            }
            this.signal = signal;
        }

        public void SortPins()
        {
            pins.Sort((pin1, pin2) =>
            {
                var comp = AlphaNumericComparatorFast.Instance.Compare(pin1.ComponentDesignator, pin2.ComponentDesignator);
                if (comp != 0) return comp;
                return AlphaNumericComparatorFast.Instance.Compare(pin1.PinName, pin2.PinName);
            });
        }

        public void SortObjects()
        {
            objects.Sort((object1, object2) =>
            {
                // Objects group by Type's enum order first; two connection items of the same type
                // then order by location, and any other pair by schematic name, compared
                // ordinally.
                var typeOrder = (int) object1.Type - (int) object2.Type;
                if(typeOrder != 0) return typeOrder;

                if(object1.Value is Core.Design.IConnectionItem connectionItem1 && object2.Value is Core.Design.IConnectionItem connectionItem2)
                {
                    return connectionItem1.Location.CompareTo(connectionItem2.Location);
                }
                
                return string.Compare(object1.Value.GetSchematicName(), object2.Value.GetSchematicName(), System.StringComparison.Ordinal);
            });
        }

        private readonly List<PinInfo> pins = new List<PinInfo>();
        private readonly List<ObjectInfo> objects = new List<ObjectInfo>();
        private SignalInfo signal;
        private bool canContainDuplicatedPins;
    }
}
