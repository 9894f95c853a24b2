/*
 * Is the base for the sources a bus override reads or writes through. Each subclass supplies a
 * source type and, if needed, a device and pin number. Equality and hashing use only those three
 * values, so two sources of the same type on the same pin compare equal whatever else they hold.
 * The Null singleton has type None and always resolves with no error.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public abstract class BusAccessSource : IEquatable<BusAccessSource>, IBusAccessSource
    {
        public abstract BusAccessSourceType BusAccessSourceType { get; }

        /// <summary>
        /// One shared instance, so callers can test for "no source" by reference.
        /// </summary>
        public static readonly BusAccessSource Null = new NullSource();

        public abstract Error Resolve(Project project);

        public virtual string PinNum => null;
        public virtual DeviceRef Device => null;

        public virtual void Detach()
        {
            Device?.Detach();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BusAccessSource);
        }

        public bool Equals(BusAccessSource other)
        {
            if (other == null)
            {
                return false;
            }

            return Equals(Device, other.Device) && PinNum == other.PinNum && BusAccessSourceType == other.BusAccessSourceType;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BusAccessSourceType, Device, PinNum);
        }

        private sealed class NullSource : BusAccessSource
        {
            public override Error Resolve(Project project)
            {
                return null;
            }

            public override BusAccessSourceType BusAccessSourceType => BusAccessSourceType.None;

            public override string ToString()
            {
                return "None";
            }
        }
    }
}
