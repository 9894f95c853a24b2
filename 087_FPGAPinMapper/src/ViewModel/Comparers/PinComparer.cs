/*
 * Orders pins by name. Null or empty names go after non-empty ones in ascending order, and the
 * alphanumeric comparer decides the rest.
 */
using System.Collections;
using System.Collections.Generic;
using Melnotro.Dxp.Classes;
using FPGA.PinMapper.Model;
using Melnotro.Controls.Wpf;

namespace FPGA.PinMapper.ViewModel.Comparers
{
    public class PinComparer : IComparer<Pin>
    {
        private static readonly IComparer alphaNumericComparator = new AlphaNumericComparator();

        public PinComparer()
        {
        }

        public int Compare(Pin pin1, Pin pin2)
        {
            return CompareCaptions(pin1?.Name, pin2?.Name, true);
        }

        /// <summary>
        /// Example in ascending order: ("", "A1") returns 1, so the empty caption sorts after "A1";
        /// descending order returns -1 instead. Values that string.Compare rates equal return 0
        /// before either check.
        /// </summary>
        internal static int CompareCaptions(string value1, string value2, bool isAscendingSortOrder)
        {
            var compareResult = string.Compare(value1, value2);
            if (compareResult == 0)
            {
                return compareResult;
            }

            if (string.IsNullOrEmpty(value1))
            {
                return isAscendingSortOrder ? 1 : -1;
            }

            if (string.IsNullOrEmpty(value2))
            {
                return isAscendingSortOrder ? -1 : 1;
            }

            return alphaNumericComparator.Compare(value1, value2);
        }
    }
}
