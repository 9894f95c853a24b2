/*
 * Orders pins first by the designator of their owning component, then, within one component, by
 * pin id text: numerically when both parse as integers, as text otherwise, and by the numeric Id
 * when either text is blank. One shared instance is handed out through Default.
 */
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Comparers
{
    /// <summary>
    /// Represents a pin comparer
    /// </summary>
    internal class PinComparer : IComparer<Pin>
    {
        /// <summary>
        /// Default instance of the comparer
        /// </summary>
        private static IComparer<Pin> defaultInstance;

        /// <summary>
        /// Stub object used to synchronize default instance creation
        /// </summary>
        private static readonly object defaultCreationLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="PinComparer"/> class
        /// </summary>
        internal PinComparer()
        {
        }

        /// <summary>
        /// Gets default comparer instance
        /// </summary>
        internal static IComparer<Pin> Default
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer one from each
                // creating an instance.
                if (defaultInstance == null)
                {
                    lock (defaultCreationLock)
                    {
                        if (defaultInstance == null)
                        {
                            defaultInstance = new PinComparer();
                        }
                    }
                }

                return defaultInstance;
            }
        }

        /// <summary>
        /// Default comparison implementation
        /// </summary>
        public int Compare(Pin pin1, Pin pin2)
        {
            // Two nulls compare equal here; a single null pin reaches the Component access below
            // and throws.
            if (ReferenceEquals(pin1, pin2))
            {
                return 0;
            }

            // Pins on different components are ordered by component alone, whatever their ids.
            if (!ReferenceEquals(pin1.Component, pin2.Component))
            {
                return CompareComponents(pin1.Component, pin2.Component);
            }

            var description1 = pin1.GetDescription();
            var description2 = pin2.GetDescription();

            if (StringHelper.IsNullOrWhiteSpace(description1) || StringHelper.IsNullOrWhiteSpace(description2))
            {
                return pin1.Id.CompareTo(pin2.Id);
            }

            int number1, number2;
            // Example: ids "2" and "10" compare as 2 before 10, while text order would put "10"
            // first; "A1" against "3" falls through to text comparison.
            if (int.TryParse(description1, out number1) && int.TryParse(description2, out number2))
            {
                return number1.CompareTo(number2);
            }

            return description1.CompareTo(description2);
        }

        private static int CompareComponents(Component component1, Component component2)
        {
            // A null component sorts before any other.
            if (component1 == null)
            {
                return -1;
            }

            if (component2 == null)
            {
                return 1;
            }

            if (ReferenceEquals(component1, component2))
            {
                return 0;
            }

            return string.Compare(component1.Designator, component2.Designator);
        }
    }
}
