/*
 * Static numeric helpers for the document views: mapping axis values on linear or log scales,
 * formatting numbers with magnitude suffixes, parsing such text back, inclusive range checks and
 * signed trapezoid areas. The formatter and the parser share the orderedVals table, so a suffix
 * written by ValueToText is read back by TryConvertTextToValue; for example, "2.5k" parses to
 * 2500.
 */
namespace Melnotro.SimData.DocumentViews.Common {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Class with all the general purpose static methods used throughout the code.
    /// </summary>
    internal static class MiscUtils {
        #region Properties
        /// <summary>
        /// Display labels for each delta type, shown for the span between the two cursors.
        /// </summary>
        public static Dictionary<BasicTypes.TDeltaType, string> DeltaTypeStrings { get; set; }
            = new Dictionary<BasicTypes.TDeltaType, string> {
                { BasicTypes.TDeltaType.dtBMinusA, "B - A" },
                { BasicTypes.TDeltaType.dtMin, "Minimum  A . . B" },
                { BasicTypes.TDeltaType.dtMax, "Maximum  A . . B" },
                { BasicTypes.TDeltaType.dtAvg, "Average  A . . B" },
                { BasicTypes.TDeltaType.dtACRMS, "AC RMS  A . . B" },
                { BasicTypes.TDeltaType.dtRMS, "RMS  A . . B" },
                { BasicTypes.TDeltaType.dtFreq, "Frequency  A . . B" },
            };
        #endregion

        #region Public methods
        /// <summary>
        /// With linear scale the value is returned as is, and with log scale it is raised as the
        /// exponent of baseA. Any other mode yields 0.
        /// </summary>
        public static double GetAxisValue(double valueA, BasicTypes.TScaleMode scaleMode, int baseA) {
            switch (scaleMode) {
            case BasicTypes.TScaleMode.smLinear:
                return valueA;

            case BasicTypes.TScaleMode.smLog:
                return InverseLogN(valueA, baseA);

            default:
                return default(double);
            }
        }

        /// <summary>
        /// Caps the exponent at 200 but sets no lower bound: base 10 with 3 gives 1000, and with
        /// 250 gives 1e200.
        /// </summary>
        public static double InverseLogN(double doubleA, int baseA) {
            double cHighestPower = 200;

            double lPower = Math.Min(doubleA, cHighestPower);
            return Math.Pow((double)baseA, lPower);
        }

        public static string ValueToTextWithPrecision(double value, int maxPrecision) {
            string returnString = ValueToTextWithPrecision(value, value, maxPrecision);
            return returnString;
        }

        public static string ValueToText(double value) {
            string returnString = ValueToTextWithPrecision(value, value, 3);
            return returnString;
        }

        /// <summary>
        /// Gives the signed area between the segment and y = 0. For (0,2) to (2,4) it is 2 * (2 +
        /// 0.5*2) = 6, and the same segment below the axis gives -6. If any coordinate equals the
        /// undefinedValue sentinel, the result is 0.
        /// </summary>
        public static double IntegrationSegmentArea(double x1, double y1, double x2, double y2) {
            double currentArea = 0;
            if (x1 == undefinedValue || y1 == undefinedValue || x2 == undefinedValue || y2 == undefinedValue) {
                return currentArea;
            }

            // A y of exactly 0 counts as non-negative, so (0,0) to (2,-2) takes the crossing
            // branch.
            bool sameSigns = (y1 >= 0 && y2 >= 0) || (y1 < 0 && y2 < 0);

            if (sameSigns) {
                currentArea = (Math.Abs(x2 - x1)) * (Math.Min(Math.Abs(y1), Math.Abs(y2)) + 0.5 * Math.Abs(y2 - y1));

                if (y1 < 0 && y2 < 0) {
                    currentArea = -currentArea;
                }
            }
            else {
                // A zero-width segment would divide by zero when finding the crossing point, so it
                // returns 0.
                if (x1 == x2 || y2 == y1) { return currentArea; }

                // Here the segment crosses zero, so two triangles with opposite signs are summed.
                // For (0,-2) to (2,2), xZero = 1 and the area is 0.5*(1*-2 + 1*2) = 0.
                double xZero = x1 + ((0 - y1) * (x2 - x1)) / (y2 - y1);
                currentArea = 0.5 * (Math.Abs(xZero - x1) * y1 + Math.Abs(x2 - xZero) * y2);
            }

            return currentArea;
        }

        /// <summary>
        /// An empty string sets result to 0 and returns false. A parse failure returns false and
        /// leaves result unchanged.
        /// </summary>
        public static bool TryConvertTextToValue(string text, ref double result) {
            int textLength = text.Length;
            if (textLength == 0) {
                result = default(double);
                return false;
            }

            char lastChar = text[textLength - 1];
            double resultExponent = 1;

            // A trailing letter is always removed, but it scales the value only when it matches a
            // single-character suffix. "5x" parses as 5.
            if (Char.IsLetter(lastChar)) {
                text = text.Remove(textLength - 1);
                string unitString = lastChar.ToString();
                var matches = orderedVals.Where(x => x.DisplayName.Equals(unitString, StringComparison.CurrentCultureIgnoreCase));
                // A case-insensitive match is ambiguous for M versus m, so the exact-case entry
                // wins. "3M" gives 3e6 and "3m" gives 0.003, while "3K" still finds k.
                if (matches.Count() == 1) {
                    resultExponent = matches.First().Value;
                }
                else if (matches.Count() > 1) {
                    var exactMatch = matches.FirstOrDefault(v => v.DisplayName.Equals(unitString));
                    resultExponent = (exactMatch ?? matches.First()).Value;
                }
            }

            double realValue = 0;
            if (Double.TryParse(text, out realValue)) {
                result = realValue * resultExponent;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Both bounds are inclusive, so if bottom is greater than top the result is false.
        /// </summary>
        public static bool IsBetween(double targetValue, double bottom, double top) {
            return targetValue >= bottom && targetValue <= top;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Takes the sign from value and picks the suffix from refVal. The public overloads pass
        /// the same number for both.
        /// </summary>
        private static string ValueToTextWithPrecision(double value, double refVal, int maxPrecision) {
            string resultText = String.Empty;
            string negativeSign = String.Empty;
            if (value < 0) {
                negativeSign = "-";
                value = -value;
            }

            // orderedVals starts at 1e51, so any magnitude of 1e54 or more switches to exponent
            // notation.
            double lhsLimit = orderedVals.First().Value * 1000.0;
            if ((Math.Abs(value) >= lhsLimit) || (Math.Abs(refVal) >= lhsLimit)) {
                string rawString = value.ToString("E4");
                int expIndex = rawString.IndexOf("E+");
                // Splits "E4" output such as "1.2345E+054" into a mantissa and an exponent with
                // one leading zero removed, which gives " 1.2345 54" with a leading space or the
                // sign. Text without "E+" is returned unchanged.
                if (expIndex > 0) {
                    int rawLength = rawString.Length;
                    int nextCharIndex = expIndex + 2;
                    if (nextCharIndex < rawLength) {
                        if (rawString[nextCharIndex].Equals('0')) {
                            nextCharIndex++;
                        }
                        resultText = negativeSign + " " + rawString.Substring(0, expIndex) + " " +
                            rawString.Substring(nextCharIndex, rawLength - nextCharIndex);
                    }
                }
                else {
                    resultText = rawString;
                }

                return resultText;
            }

            // The suffix comes from the largest table entry not above |refVal|. For 2500 that is
            // k, so the value becomes 2.5 and prints as "2.500k" with precision 3.
            var orderInfo = GetOrderInfo(Math.Abs(refVal));
            if (orderInfo.Key > 0) {
                value /= orderInfo.Key;
            }

            // Drops one decimal per extra integer digit, so 250000 prints "250.0k" with
            // maxPrecision 3. The precision never goes below 0.
            int precision;
            if (value >= 100) {
                precision = maxPrecision - 2;
            }
            else if (value >= 10) {
                precision = maxPrecision - 1;
            }
            else {
                precision = maxPrecision;
            }

            if (precision < 0) {
                precision = 0;
            }

            resultText = negativeSign + value.ToString(String.Format("F{0}", precision)) + orderInfo.Value;
            return resultText;
        }

        /// <summary>
        /// Relies on orderedVals being sorted from largest to smallest. Zero, or anything below
        /// 1e-24, gets factor 0 and an empty suffix, so no scaling happens: 0 prints "0.000".
        /// </summary>
        private static KeyValuePair<double, string> GetOrderInfo(double refValue) {
            foreach (MeasurementValue mv in orderedVals) {
                if (refValue >= mv.Value) {
                    return new KeyValuePair<double, string>(mv.Value, mv.DisplayName);
                }
            }

            return new KeyValuePair<double, string>(0, String.Empty);
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Sentinel coordinate value. IntegrationSegmentArea compares against it by exact equality.
        /// </summary>
        private static double undefinedValue = 0.12345678987654321;
        /// <summary>
        /// Must stay ordered from largest to smallest for GetOrderInfo and the exponent-notation
        /// limit. Single letters are the ones TryConvertTextToValue can parse, and 1e0 maps to a
        /// blank suffix.
        /// </summary>
        private static List<MeasurementValue> orderedVals = new List<MeasurementValue> {
            new MeasurementValue(1e51, "e51"),
            new MeasurementValue(1e48, "e48"),
            new MeasurementValue(1e45, "e45"),
            new MeasurementValue(1e42, "e42"),
            new MeasurementValue(1e39, "e39"),
            new MeasurementValue(1e36, "e36"),
            new MeasurementValue(1e33, "e33"),
            new MeasurementValue(1e30, "e30"),
            new MeasurementValue(1e27, "e27"),
            new MeasurementValue(1e24, "e24"),
            new MeasurementValue(1e21, "e21"),
            new MeasurementValue(1e18, "e18"),
            new MeasurementValue(1e15, "e15"),
            new MeasurementValue(1e12, "T"),
            new MeasurementValue(1e9, "G"),
            new MeasurementValue(1e6, "M"),
            new MeasurementValue(1e3, "k"),
            new MeasurementValue(1e0, " "),
            new MeasurementValue(1e-3, "m"),
            new MeasurementValue(1e-6, "u"),
            new MeasurementValue(1e-9, "n"),
            new MeasurementValue(1e-12, "p"),
            new MeasurementValue(1e-15, "f"),
            new MeasurementValue(1e-18, "e-18"),
            new MeasurementValue(1e-21, "e-21"),
            new MeasurementValue(1e-24, "e-24")
        };
        #endregion
    }
}
