/*
 * Pairs Altera net names where the negative net carries '(n)' and the positive net is the same
 * name without it. It also turns '_P' and '_N' endings back into that form.
 */
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.DataTranslators.Resolvers
{
    public class AlteraNetDiffPairResolver : NetDiffPairResolver
    {
        public override DifferentialPair TryToCreateDiffPair(PinTableRecord record1, PinTableRecord record2)
        {
            string resultString1 = GetRecordValueToDiffPairCalculate(record1);
            string resultString2 = GetRecordValueToDiffPairCalculate(record2);
            if (string.IsNullOrEmpty(resultString1) || string.IsNullOrEmpty(resultString2))
                return null;
            string diffPairName1, diffPairName2;
            string suffix;
            // record2 is tried as the negative first, and once it holds '(n)' the pair stands or
            // falls on that order. For example, 'CLK' and 'CLK(n)' give pair 'CLK' with record1
            // positive. 'DQS0' and 'DQS(n)0' match because the text after '(n)' is appended to the
            // positive name.
            if (GetDiffPairAttributesFromExternalValue(resultString2, "(n)", out diffPairName2, out suffix))
            {
                if (resultString1 == diffPairName2 + suffix)
                {
                    return CreateDiffPair(diffPairName2, record1, "", suffix, record2, "(n)", suffix);
                }
                return null;
            }
            else if (GetDiffPairAttributesFromExternalValue(resultString1, "(n)", out diffPairName1, out suffix))
            {
                if (resultString2 == diffPairName1 + suffix)
                {
                    return CreateDiffPair(diffPairName1, record2, "", suffix, record1, "(n)", suffix);
                }
                return null;
            }
            return null;
        }

        public override string RebuiltNetName(string melnotroNetName, PinTableRecord referenceRecord)
        {
            if (string.IsNullOrEmpty(melnotroNetName))
                return melnotroNetName;
            // Only nets already in a differential pair are renamed. For example, 'CLK_N' becomes
            // 'CLK(n)' and 'CLK_P' becomes 'CLK'; other names come back unchanged.
            if (referenceRecord.NetDiffPair == null)
                return melnotroNetName;
            if (melnotroNetName.EndsWithIgnoreCase("_P"))
            {
                string base1 = melnotroNetName.Substring(0, melnotroNetName.Length - "_P".Length);
                return base1;
            }
            else if (melnotroNetName.EndsWithIgnoreCase("_N"))
            {
                string base1 = melnotroNetName.Substring(0, melnotroNetName.Length - "_N".Length);
                return base1 + "(n)";
            }
            return melnotroNetName;
        }
    }
}
