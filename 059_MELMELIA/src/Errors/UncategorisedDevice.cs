using System;
using JetBrains.Annotations;
using MELMELIA.NetClasses;

namespace MELMELIA.Errors
{
    /// <summary>
    /// This class holds the <see cref="NCComponent"/> that the library couldn't assign and XJLab has indentified.
    ///
    /// This codifies the concept of an uncategorised device: a <see cref="Net"/> is a potential scan chain that
    /// could not be assigned to any <see cref="RealChain"/>es by the library. XJLab knows that it is a scan chain because
    /// it is identified as a link to other scan chains.
    /// </summary>
    public class UncategorisedDevice : EventArgs, IEquatable<UncategorisedDevice>, IComparable<UncategorisedDevice>
    {
        /// <summary>
        /// Gets the uncategorised <see cref="NCComponent"/>.
        /// </summary>
        [CanBeNull]
        public NCComponent Component { get; set; }

        /// <summary>
        /// Creates an instance of <see cref="UncategorisedDevice"/>
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="comp"/> is <see langword="null"/>.</exception>
        public UncategorisedDevice(NCComponent comp)
        {
            // Only the private constructor may leave the component null.
            Component = comp ?? throw new ArgumentNullException(nameof(comp));
        }

        public static UncategorisedDevice CreateTooManyDevicesItem()
        {
            return new UncategorisedDevice();
        }

        /// <summary>
        /// Create a <see cref="UncategorisedDevice"/> without a <see cref="Component"/>.  This is used to indicate
        /// that there are too many devices to add all of them to the Uncategorised device list.
        /// This is the only case where <see cref="Component"/> can be null.
        /// </summary>
        private UncategorisedDevice()
        {
            Component = null;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UncategorisedDevice);
        }

        public bool Equals(UncategorisedDevice other)
        {
            if (other == null) return false;
            // Compares components by reference unless the component type overloads the operator;
            // two placeholder items are equal.
            return Component == other.Component;
        }

        public override int GetHashCode()
        {
            return Component?.GetHashCode() ?? 0;
        }

        public int CompareTo(UncategorisedDevice other)
        {
            if (other == null) return 1;
            // The placeholder with no component sorts before every real device.
            if (Component == null)
                return other.Component == null ? 0 : -1;
            return Component.CompareTo(other.Component);
        }
    }
}
