/*
 * Orders pin references by device first and by pin second, delegating to DeviceRefComparer and
 * PinComparer. A private constructor leaves Instance as the only way to get a comparer.
 */
namespace MELMELIA.ProjectClasses.Writing
{
    using System.Collections.Generic;
    using MELMELIA.Common;

    internal sealed class PinRefComparer : IComparer<PinRef>
    {
        public static PinRefComparer Instance { get; } = new PinRefComparer();

        private PinRefComparer()
        {
        }

        public int Compare(PinRef x, PinRef y)
        {
            // The same reference, or two nulls, compare equal, and a null sorts before any
            // non-null reference.
            if (ReferenceEquals(x, y))
            {
                return 0;
            }
            else if (x == null)
            {
                return -1;
            }
            else if (y == null)
            {
                return 1;
            }
            else
            {
                int result = DeviceRefComparer.Instance.Compare(x.Device, y.Device);
                if (result != 0)
                {
                    return result;
                }
                else
                {
                    return PinComparer.Instance.Compare(x.Pin, y.Pin);
                }
            }
        }
    }
}
