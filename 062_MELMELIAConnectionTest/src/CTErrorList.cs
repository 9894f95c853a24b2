using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Utils;
using MELMELIA.NetClasses;
using MELMELIA.Collections;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    public class CTErrorList : List<CTErrorInfo>
    {
        public void AddIfNotDuplicate(CTErrorInfo err)
        {
            // The check is strict and does not update, so a PossibleOpen is stored alongside a
            // related concrete fault and the stored entry is never altered.
            if (!ContainsSameError(err, true, false))
            {
                Add(err);
            }
        }

        public bool ContainsSameError(CTErrorInfo newErr, bool strict, bool checking)
        {
            return ContainsUpdatesSameErrorCore(newErr, strict, checking, false);
        }

        /// <summary>
        /// Checks if contains the same error, but also updates error report with the new found error data
        /// </summary>
        public bool ContainsUpdatesSameError(CTErrorInfo info, bool strict, bool checking)
        {
            return ContainsUpdatesSameErrorCore(info, strict, checking, true);
        }

        /// <summary>
        /// Only the first matching entry is considered. When checking, only that entry is marked
        /// RequiredErrorFound; it is never set when not checking.
        /// </summary>
        private bool ContainsUpdatesSameErrorCore(CTErrorInfo newErr, bool strict, bool checking, bool performUpdate)
        {
            bool found = false;
            foreach (CTErrorInfo info in this)
            {
                if (info.IsSameError(newErr, strict, performUpdate))
                {
                    found = true;
                    if (!checking)
                        break;

                    // SAT-4150 Only flag required error for the row it was found in
                    info.RequiredErrorFound = true;
                    break;
                }
            }

            return found;
        }

        public bool TryFindRelatedError(CTErrorInfo possRelatedErr, out CTErrorInfo foundErr)
        {
            // SAT-4150 They're only related if the nets are linked
            RTCoupledNet net = possRelatedErr.Net as RTCoupledNet;
            // A coupled net is expanded to its member nets. A plain net becomes a one-element
            // list, and a net of any other type gives a single null, which can then match a stored
            // error whose Net is null.
            IEnumerable<RTNet> netsToCheck = net != null ? net.Nets : IEnumerableExtensions.Singleton(possRelatedErr.Net as RTNet);

            // Only the first related error is returned, in list order.
            foundErr = this.FirstOrDefault(err => err.Net == possRelatedErr.Net || netsToCheck.Contains(err.Net));
           
            return foundErr != null; 
        }
    }   
}
