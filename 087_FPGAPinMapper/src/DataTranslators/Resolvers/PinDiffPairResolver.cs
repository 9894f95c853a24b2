/*
 * Pairs two pin records by their display names. The names must be the same length and differ at
 * exactly one position, where one holds P and the other N of the same case. The text before that
 * position becomes the pair name. Each record gets a PinDiffPairInfo carrying its sign letter and
 * the text after that position.
 */
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinInfoDataStorage.Groups.DifferentialPairs;

namespace FPGA.PinMapper.DataTranslators.Resolvers
{
    public class PinDiffPairResolver : BaseResolver
    {
        private bool IsDiffPairSignChars(
            char char1, char char2,
            out bool positiveCharIsFirst
        )
        {
            // Only same-case pairs count, 'P'/'N' or 'p'/'n'; 'P'/'n' is rejected. The out flag
            // tells whether char1 is the positive one.
            if (((char1 == 'P') && (char2 == 'N')) ||
                ((char1 == 'p') && (char2 == 'n')))
            {
                positiveCharIsFirst = true;
                return true;
            }
            else if (((char1 == 'N') && (char2 == 'P')) ||
                ((char1 == 'n') && (char2 == 'p')))
            {
                positiveCharIsFirst = false;
                return true;
            }
            positiveCharIsFirst = false;
            return false;
        }

        public virtual DifferentialPair TryToCreateDiffPair(
            PinTableRecord record1,
            PinTableRecord record2
        )
        {
            string pinName1 = record1[Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DisplayName];
            string pinName2 = record2[Rt_PinInfo.Interfaces.TPinReportFileFieldKind.Pdc_DisplayName];
            if (string.IsNullOrEmpty(pinName1) || string.IsNullOrEmpty(pinName2))
                return null;
            if (pinName1.Length != pinName2.Length)
                return null;
            if (string.Equals(pinName1, pinName2))
                return null;
            bool signCharsIsFound = false;
            bool signCharsIsPositional = false;
            string pinName = null;
            char positiveChar = 'P';
            char negativeChar = 'N';
            string suffix1 = null;
            string suffix2 = null;
            // Every position is compared, and a difference that is not a sign pair ends the search
            // with null at once. For example, 'IO_L1P_34' and 'IO_L1N_34' differ only at index 5.
            // That gives pair 'IO_L1' with suffix '_34' on both records, and record1 is positive
            // with 'P'.
            for (int i = 0; i < pinName1.Length; i++)
            {
                if (pinName1[i] != pinName2[i])
                {
                    if (signCharsIsFound)
                    {
                        return null; // для имён контактов более чем один встреченный символ отличия считаем ошибкой
                    }
                    else if (IsDiffPairSignChars(pinName1[i], pinName2[i],
                        out signCharsIsPositional))
                    {
                        signCharsIsFound = true;
                        pinName = pinName1.Substring(0, i);
                        if (signCharsIsPositional)
                        {
                            positiveChar = pinName1[i];
                            negativeChar = pinName2[i];
                            suffix1 = pinName1.Substring(i + 1);
                            suffix2 = pinName2.Substring(i + 1);
                        }
                        else
                        {
                            // Reversed order: record2 holds the positive letter, so its letter and
                            // suffix go into the positive slots.
                            positiveChar = pinName2[i];
                            negativeChar = pinName1[i];
                            suffix1 = pinName2.Substring(i + 1);
                            suffix2 = pinName1.Substring(i + 1);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            if (!signCharsIsFound)
            {
                return null;
            }
            // The positive record is the one whose differing letter was P or p. Its
            // PinDiffPairInfo is overwritten, and so is the negative record's.
            PinTableRecord positive = signCharsIsPositional ? record1 : record2;
            PinTableRecord negative = signCharsIsPositional ? record2 : record1;
            DifferentialPair difPair = new DifferentialPair(pinName, positive, negative);
            positive.PinDiffPairInfo = new PinDiffPairInfo(difPair, positiveChar.ToString(), suffix1);
            negative.PinDiffPairInfo = new PinDiffPairInfo(difPair, negativeChar.ToString(), suffix2);
            return difPair;
        }
    }
}
