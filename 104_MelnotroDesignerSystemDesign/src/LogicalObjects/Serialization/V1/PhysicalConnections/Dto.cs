/*
 * Converts physical connections to and from flat data records. Writing goes through the static
 * FromObject dispatcher on the abstract base, which picks the record type matching the
 * connection's runtime type. Reading goes through the abstract ToObject, which each concrete
 * record implements by creating its own connection type with the saved Id and filling it.
 * Pin-to-pin records store their pins as a pin pair record and resolve them on load through the
 * caller's getPin lookup. Wire and internal connection records add no fields of their own, so they
 * differ from a plain pin-to-pin record only in the connection type they create.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.PhysicalConnections
{
    [LogicalItemTypeSerialization("InternalConnection")]
    internal class InternalConnectionData : PinToPinConnectionData
    {
        internal static InternalConnectionData FromObject(InternalConnection obj)
        {
            var dto = new InternalConnectionData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        /// <summary>
        /// Creates an InternalConnection rather than a plain PinToPinConnection, so the connection
        /// type survives a round trip.
        /// </summary>
        internal override PhysicalConnection ToObject(Func<int, Pin> getPin)
        {
            var obj = new InternalConnection(Id);
            SetDataToObject(obj, getPin);
            return obj;
        }

        protected void GetDataFromObject(InternalConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(InternalConnection obj, Func<int, Pin> getPin)
        {
            base.SetDataToObject(obj, getPin);
        }
    }

    [LogicalItemTypeSerialization("PhysicalConnection")]
    internal abstract class PhysicalConnectionData : ParametrizedObjectData
    {
        /// <summary>
        /// getPin turns a stored pin id back into a Pin; the caller decides where pins come from.
        /// </summary>
        internal abstract PhysicalConnection ToObject(Func<int, Pin> getPin);

        public string Designator { get; set; }

        internal static PhysicalConnectionData FromObject(PhysicalConnection obj)
        {
            // The first matching test wins. A type that also passes the PinToPinConnection test
            // has to be tested above it, or it would be saved as a plain PinToPinConnectionData.
            if (obj is Wire)
                return WireData.FromObject((Wire)obj);

            if (obj is InternalConnection)
                return InternalConnectionData.FromObject((InternalConnection)obj);

            if (obj is PinToPinConnection)
                return PinToPinConnectionData.FromObject((PinToPinConnection)obj);

            // Any other connection type, including a null argument, ends here with
            // NotImplementedException.
            throw new NotImplementedException(nameof(FromObject));
        }

        protected void GetDataFromObject(PhysicalConnection obj)
        {
            base.GetDataFromObject(obj);
            Designator = obj.Designator;
        }

        protected void SetDataToObject(PhysicalConnection obj)
        {
			// Copies the shared base fields before the designator.
			base.SetDataToObject(obj);
			obj.Designator = Designator;
		}
    }

    [LogicalItemTypeSerialization("PinToPinConnection")]
    internal class PinToPinConnectionData : PhysicalConnectionData
    {
        public PinPairData PinPair { get; set; }

        internal static PinToPinConnectionData FromObject(PinToPinConnection obj)
        {
            var dto = new PinToPinConnectionData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        internal override PhysicalConnection ToObject(Func<int, Pin> getPin)
        {
            var obj = new PinToPinConnection(Id);
            SetDataToObject(obj, getPin);
            return obj;
        }

        protected void GetDataFromObject(PinToPinConnection obj)
        {
            base.GetDataFromObject(obj);
            PinPair = PinPairData.FromObject(obj.PinPair);
        }

        protected void SetDataToObject(PinToPinConnection obj, Func<int, Pin> getPin)
        {
            // This single-argument call binds to PhysicalConnectionData's overload, which copies
            // the base fields and the designator.
            SetDataToObject(obj);
            // The pin pair record resolves its pin ids through getPin, and the result is cast to
            // PinPair.
            obj.PinPair = (PinPair)PinPair.ToObject(getPin);
        }
    }

    [LogicalItemTypeSerialization("Wire")]
    internal class WireData : PinToPinConnectionData
    {
        internal static WireData FromObject(Wire obj)
        {
            var dto = new WireData();
            dto.GetDataFromObject(obj);
            return dto;
        }

        internal override PhysicalConnection ToObject(Func<int, Pin> getPin)
        {
            // As with internal connections, creating a Wire here keeps the type across a round
            // trip even though the record holds no extra fields.
            var obj = new Wire(Id);
            SetDataToObject(obj, getPin);
            return obj;
        }

        protected void GetDataFromObject(Wire obj)
        {
            // Binds to the PinToPinConnection overload, so the pin pair is captured for wires too.
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(Wire obj, Func<int, Pin> getPin)
        {
            base.SetDataToObject(obj, getPin);
        }
    }
}
