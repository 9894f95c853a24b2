/*
 * Pairs two pin records into a differential pair when their normalised net names are identical
 * except that one carries '_P' where the other carries '_N'. A successful match also writes a
 * NetDiffPairInfo, holding the sign marker and the suffix, onto each record. Subclasses can change
 * both the matching and the reverse renaming.
 */
using System;

using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.DataTranslators.Resolvers
{
    public class NetDiffPairResolver : BaseResolver
    {
        protected bool GetDiffPairAttributesFromExternalValue(string externalValue, string signChars,
            out string diffPairName, out string suffix)
        {
            diffPairName = null;
            suffix = null;
            // Splits at the last occurrence of the marker; for example, 'RX_P3' with '_P' gives
            // name 'RX' and suffix '3'. externalValue must not be null; callers check for empty
            // first.
            int signCharsIndex = externalValue.LastIndexOf(signChars);
            if (signCharsIndex == -1)
            {
                return false;
            }
            diffPairName = externalValue.Substring(0, signCharsIndex);
            suffix = externalValue.Substring(signCharsIndex + signChars.Length);
            return true;
        }

        protected DifferentialPair CreateDiffPair(string diffPairName,
            PinTableRecord positive, string positiveSignChars, string positiveSuffix,
            PinTableRecord negative, string negativeSignChars, string negativeSuffix)
        {
            DifferentialPair difPair = new DifferentialPair(diffPairName, positive, negative);
            // Any earlier NetDiffPairInfo on either record is overwritten by these assignments.
            positive.NetDiffPairInfo = new PinDiffPairInfo(difPair, positiveSignChars, positiveSuffix);
            negative.NetDiffPairInfo = new PinDiffPairInfo(difPair, negativeSignChars, negativeSuffix);
            return difPair;
        }

        protected string GetRecordValueToDiffPairCalculate(PinTableRecord record)
        {
            return record.NormalizedNetName;
        }

        public virtual DifferentialPair TryToCreateDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            string resultString1 = GetRecordValueToDiffPairCalculate(record1);
            string resultString2 = GetRecordValueToDiffPairCalculate(record2);
            if (string.IsNullOrEmpty(resultString1) || string.IsNullOrEmpty(resultString2))
                return null;
            // Equal length and differing text are required because '_P' and '_N' differ in only
            // one character.
            if (resultString1.Length != resultString2.Length)
                return null;
            if (string.Equals(resultString1, resultString2))
                return null;
            string diffPairName1, diffPairName2;
            string suffix1, suffix2;
            // Either order is accepted: 'RX_P3'/'RX_N3' makes record1 positive, and
            // 'RX_N3'/'RX_P3' makes record2 positive. Name and suffix must both match, so
            // 'RX_P3'/'TX_N3' gives null.
            if (GetDiffPairAttributesFromExternalValue(resultString1, "_P", out diffPairName1, out suffix1) &&
                GetDiffPairAttributesFromExternalValue(resultString2, "_N", out diffPairName2, out suffix2))
            {
                if (string.Equals(diffPairName1, diffPairName2) && string.Equals(suffix1, suffix2))
                {
                    return CreateDiffPair(diffPairName1, record1, "_P", suffix1, record2, "_N", suffix2);
                }
                return null;
            }
            else if (GetDiffPairAttributesFromExternalValue(resultString1, "_N", out diffPairName1, out suffix1) &&
                GetDiffPairAttributesFromExternalValue(resultString2, "_P", out diffPairName2, out suffix2))
            {
                if (string.Equals(diffPairName1, diffPairName2) && string.Equals(suffix1, suffix2))
                {
                    return CreateDiffPair(diffPairName1, record2, "_P", suffix2, record1, "_N", suffix1);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Net names are kept as they are unless a subclass overrides this.
        /// </summary>
        public virtual string RebuiltNetName(string melnotroNetName, PinTableRecord referenceRecord)
        {
            return melnotroNetName;
        }
    }
}
