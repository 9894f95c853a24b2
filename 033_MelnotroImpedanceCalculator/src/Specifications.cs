/*
 * Defines the exception type for impedance calculation failures and a named layer with a
 * thickness. Layers compare and hash by both name and thickness, and can be copied through a typed
 * or an ICloneable clone.
 */
using System;
using Melnotro.Data.Dimensional;

namespace Melnotro.ImpedanceCalculator
{
    public class ImpedanceCalculationException : Exception
    {
        public ImpedanceCalculationException(string message) : base(message)
        {
        }

        public ImpedanceCalculationException(string message, Exception innerException) : base(message,
            innerException)
        {
        }
    }

    public class TLLayer : ICloneable
    {
        public TLLayer()
        {
            // Name starts as an empty string rather than null, so Equals and GetHashCode, which
            // call methods on Name, work on a fresh layer.
            Name = "";
            Thickness = LengthValue.Zero;
        }

        public string Name { get; set; }

        public LengthValue Thickness { get; set; }

        public static bool operator ==(TLLayer layer1, TLLayer layer2)
        {
            // The object casts keep this check from calling the operator again; two nulls are
            // equal, and null against a layer is not.
            if ((object)layer1 == null)
            {
                if ((object)layer2 == null)
                    return true;

                return false;
            }

            return layer1.Equals((object)layer2);
        }

        public static bool operator !=(TLLayer layer1, TLLayer layer2)
        {
            return !(layer1 == layer2);
        }

        public override bool Equals(object obj)
        {
            if ((object)this == obj)
                return true;

            if (obj == null || !(obj is TLLayer))
                return false;

            var layer = (TLLayer) obj;
            // Layers match only when both thickness and name are equal, with names compared
            // case-sensitively.
            return Thickness.Equals((object)layer.Thickness) && Name.Equals(layer.Name);
        }

        public override int GetHashCode()
        {
            // Combining both hashes with XOR gives equal layers equal hash codes.
            return Thickness.GetHashCode() ^ Name.GetHashCode();
        }

        public virtual TLLayer Clone()
        {
            return new TLLayer
            {
                Name = Name,
                Thickness = Thickness
            };
        }

        object ICloneable.Clone()
        {
            // Forwards to the virtual typed Clone, so an override in a derived class is used here
            // too.
            return Clone();
        }
    }
}
