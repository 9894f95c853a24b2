/*
 * Splits net names into a bus name, an index within the bus and a trailing suffix. External names
 * are split on square brackets. Melnotro names carry no brackets, so they are split using a
 * reference record's bus name, index and suffix as a template. Every out value is empty whenever
 * false is returned.
 */
using FPGA.PinMapper.PinInfoDataStorage;

namespace FPGA.PinMapper.DataTranslators.Resolvers
{
    public class BusResolver : BaseResolver
    {
        public virtual bool GetBusAttributesFromExternalNetName(string externalNetName,
            out string busName, out string inBusIndex, out string suffix)
        {
            busName = string.Empty;
            inBusIndex = string.Empty;
            suffix = string.Empty;

            if (string.IsNullOrEmpty(externalNetName))
            {
                return false;
            }
            // The last '[' and the last ']' are used, so 'A[1][2]' gives bus 'A[1]' and index '2',
            // and 'DATA[7]_n' gives bus 'DATA', index '7' and suffix '_n'. The index is not
            // checked to be numeric.
            int IndexOfBraOpen = externalNetName.LastIndexOf('[');
            if (IndexOfBraOpen == -1)
            {
                return false;
            }
            int IndexOfBraClosed = externalNetName.LastIndexOf(']');
            if (IndexOfBraClosed == -1)
            {
                return false;
            }
            // A ']' before the last '[', as in 'x]y[', is rejected.
            if (IndexOfBraOpen > IndexOfBraClosed)
            {
                return false;
            }
            busName = externalNetName.Substring(0, IndexOfBraOpen);
            inBusIndex = externalNetName.Substring(IndexOfBraOpen + 1, IndexOfBraClosed - IndexOfBraOpen - 1);
            suffix = externalNetName.Substring(IndexOfBraClosed + 1);
            return true;
        }

        /// <summary>
        /// Splits off the leading run of char.IsDigit characters: '12_n' gives '12' and '_n', and
        /// 'x3' gives '' and 'x3'.
        /// </summary>
        private void GetFirstDigits(string str, out string digits, out string residue)
        {
            digits = string.Empty;
            residue = string.Empty;

            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            int i = 0;
            for (; i < str.Length; i++)
            {
                if (!char.IsDigit(str, i))
                {
                    break;
                }
            }
            digits = str.Substring(0, i);
            residue = str.Substring(i);
        }

        public virtual bool GetBusAttributesFromMelnotroNetName(string melnotroNetName, PinTableRecord referenceRecord,
            out string busName, out string inBusIndex, out string suffix)
        {
            busName = string.Empty;
            inBusIndex = string.Empty;
            suffix = string.Empty;

            if (string.IsNullOrEmpty(melnotroNetName))
            {
                return false;
            }
            // Without a bus on the reference record there is no template, so nothing is parsed.
            if (referenceRecord.Bus == null)
            {
                return false;
            }
            string busName1 = referenceRecord.Bus.Name;
            string inBusIndex1 = referenceRecord.BusInfo.InBusIndex;
            string suffix1 = referenceRecord.BusInfo.Suffix;
            // First pattern: the name starts with the reference bus name. For example, with bus
            // 'DATA', suffix '_n' and name 'DATA12_n', the rest '12_n' loses '_n', and its leading
            // digits '12' become the index. Any non-digit remainder is placed before the suffix.
            // This branch returns true even when no digits follow, giving an empty index.
            if (!string.IsNullOrEmpty(busName1) && melnotroNetName.StartsWith(busName1))
            {
                busName = busName1;
                inBusIndex = melnotroNetName.Substring(busName1.Length);
                if (!string.IsNullOrEmpty(suffix1))
                {
                    if (inBusIndex.EndsWith(suffix1))
                    {
                        inBusIndex = inBusIndex.Substring(0, inBusIndex.Length - suffix1.Length);
                        suffix = suffix1;
                    }
                }
                GetFirstDigits(inBusIndex, out inBusIndex, out string suffix2);
                suffix = suffix2 + suffix;
                return true;
            }
            else if (!string.IsNullOrEmpty(inBusIndex1))
            {
                int index1 = melnotroNetName.LastIndexOf(inBusIndex1);

                if (index1 != -1)
                {
                    busName = melnotroNetName.Substring(0, index1);
                    inBusIndex = melnotroNetName.Substring(index1, inBusIndex1.Length);
                    suffix = melnotroNetName.Substring(index1 + inBusIndex1.Length);
                    if (!string.IsNullOrEmpty(suffix))
                    {
                        if (string.IsNullOrEmpty(suffix1))
                        {
                            if (int.TryParse(suffix, out int _))
                            {
                                inBusIndex += suffix;
                                suffix = string.Empty;
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
