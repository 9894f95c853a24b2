using System.Linq;

namespace MELMELIA.Hwif.XJLink1
{
    /// <summary>
    /// Static tables only, so entries are shared by every caller and any change to a row affects
    /// every frequency setting that maps to it.
    /// </summary>
    static class SkewConstants
    {
        /// <summary>
        /// Highest valid cell number; cells run 0..3, matching the four SOL_A to SOL_D columns.
        /// </summary>
        public const int MaxRegVal = 3;
        /// <summary>
        /// Marks a register value with no matching cell; it lies outside 0..MaxRegVal, so it can
        /// never be mistaken for a real cell number.
        /// </summary>
        public const byte InvalidRegVal = 0xFF;
        /// <summary>
        /// Don't-care entry in OffsetLookup; being negative, it must be checked before any SOL
        /// value is used as an array index.
        /// </summary>
        public const int SOL_X = -1;
        /// <summary>
        /// SOL_A to SOL_D equal cell numbers 0 to MaxRegVal, so a looked-up value can be compared
        /// directly with an entry from TranslateSkew or TranslateSkew2.
        /// </summary>
        public const int SOL_A = 0;
        /// <summary>
        /// Row index is the frequency setting 0-51 and every row has five columns, so
        /// OffsetLookup[f, c] needs f &lt; 52 and c &lt; 5.
        /// </summary>
        public const int SOL_B = 1;
        public const int SOL_C = 2;
        public const int SOL_D = 3;
        // Transform a byte (as returned from the API call to read DLR input skews) to a 4 element array
        // where each element is a number 0-3 corresponding to a cell in the DLR (XJLinkCalibration.DLR_CONFIG_SKEW_*).
        public static byte[] TranslateSkew = { 0, 1, 2, 3 };
        /// <summary>
        /// Indexed by the raw register value 0-7: only even values map to a cell (value / 2), odd
        /// values give InvalidRegVal, so callers must check for 0xFF before using the result as a
        /// cell index.
        /// </summary>
        public static byte[] TranslateSkew2 = { 0, InvalidRegVal, 1, InvalidRegVal, 2, InvalidRegVal, 3, InvalidRegVal };

        // Register values for Tdis or skewouts where edge select is 1.
        public static int[,] OffsetLookup = {
//            freqIndex    a   b   c   d      (letter indicates cell state for freqTiming[2], X = don't care)
            //--------------X-------------
            {   SOL_X,   SOL_X, SOL_X, SOL_X, SOL_X  }, // 0
            //--------------A-------------
            {   SOL_X,   SOL_X, SOL_X, SOL_A, SOL_D  }, // 1
            {   SOL_X,   SOL_X, SOL_A, SOL_A, SOL_D  }, // 2
            {   SOL_X,   SOL_X, SOL_A, SOL_X, SOL_C  }, // 3
            {   SOL_X,   SOL_X, SOL_A, SOL_B, SOL_D  }, // 4
            //--------------B-------------
            {   SOL_X,   SOL_A, SOL_A, SOL_A, SOL_C  }, // 5
            {   SOL_X,   SOL_A, SOL_A, SOL_X, SOL_C  }, // 6
            {   SOL_X,   SOL_A, SOL_A, SOL_B, SOL_C  }, // 7
            {   SOL_X,   SOL_A, SOL_X, SOL_A, SOL_D  }, // 8
            {   SOL_X,   SOL_A, SOL_X, SOL_X, SOL_B  }, // 9
            {   SOL_X,   SOL_A, SOL_X, SOL_B, SOL_D  }, // 10
            {   SOL_X,   SOL_A, SOL_B, SOL_A, SOL_D  }, // 11
            {   SOL_X,   SOL_A, SOL_B, SOL_B, SOL_D  }, // 12
            {   SOL_X,   SOL_A, SOL_B, SOL_X, SOL_C  }, // 13
            {   SOL_X,   SOL_A, SOL_B, SOL_C, SOL_X  }, // 14
            {   SOL_A,   SOL_A, SOL_A, SOL_A, SOL_C  }, // 15
            {   SOL_A,   SOL_A, SOL_A, SOL_X, SOL_B  }, // 16
            {   SOL_A,   SOL_A, SOL_A, SOL_B, SOL_B  }, // 17
            {   SOL_A,   SOL_A, SOL_X, SOL_A, SOL_B  }, // 18
            {   SOL_A,   SOL_A, SOL_X, SOL_X, SOL_B  }, // 19
            {   SOL_A,   SOL_A, SOL_X, SOL_B, SOL_B  }, // 20
            {   SOL_A,   SOL_A, SOL_B, SOL_A, SOL_B  }, // 21
            {   SOL_A,   SOL_A, SOL_B, SOL_B, SOL_D  }, // 22
            {   SOL_A,   SOL_A, SOL_B, SOL_X, SOL_B  }, // 23
            {   SOL_A,   SOL_A, SOL_B, SOL_C, SOL_B  }, // 24
            //--------------C-------------
            {   SOL_A,   SOL_X, SOL_A, SOL_A, SOL_D  }, // 25
            {   SOL_A,   SOL_X, SOL_A, SOL_X, SOL_C  }, // 26
            {   SOL_A,   SOL_X, SOL_A, SOL_B, SOL_D  }, // 27
            {   SOL_A,   SOL_X, SOL_X, SOL_A, SOL_D  }, // 28
            {   SOL_A,   SOL_X, SOL_X, SOL_X, SOL_A  }, // 29
            {   SOL_A,   SOL_X, SOL_X, SOL_B, SOL_D  }, // 30
            {   SOL_A,   SOL_X, SOL_B, SOL_A, SOL_D  }, // 31
            {   SOL_A,   SOL_X, SOL_B, SOL_B, SOL_D  }, // 32
            {   SOL_A,   SOL_X, SOL_B, SOL_X, SOL_C  }, // 33
            {   SOL_A,   SOL_X, SOL_B, SOL_C, SOL_X  }, // 34
            //--------------D-------------
            {   SOL_A,   SOL_B, SOL_A, SOL_A, SOL_D  }, // 35
            {   SOL_A,   SOL_B, SOL_A, SOL_B, SOL_X  }, // 36
            {   SOL_A,   SOL_B, SOL_A, SOL_X, SOL_X  }, // 37
            {   SOL_A,   SOL_B, SOL_A, SOL_C, SOL_X  }, // 38
            {   SOL_A,   SOL_B, SOL_B, SOL_A, SOL_C  }, // 39
            {   SOL_A,   SOL_B, SOL_B, SOL_B, SOL_C  }, // 40
            {   SOL_A,   SOL_B, SOL_B, SOL_X, SOL_C  }, // 41
            {   SOL_A,   SOL_B, SOL_B, SOL_C, SOL_C  }, // 42
            {   SOL_A,   SOL_B, SOL_X, SOL_A, SOL_X  }, // 43
            {   SOL_A,   SOL_B, SOL_X, SOL_B, SOL_X  }, // 44
            {   SOL_A,   SOL_B, SOL_X, SOL_X, SOL_B  }, // 45
            {   SOL_A,   SOL_B, SOL_X, SOL_C, SOL_X  }, // 46
            {   SOL_A,   SOL_B, SOL_C, SOL_A, SOL_X  }, // 47
            {   SOL_A,   SOL_B, SOL_C, SOL_B, SOL_X  }, // 48
            {   SOL_A,   SOL_B, SOL_C, SOL_C, SOL_D  }, // 49
            {   SOL_A,   SOL_B, SOL_C, SOL_X, SOL_X  }, // 50
            {   SOL_A,   SOL_B, SOL_C, SOL_D, SOL_X  }  // 51


            // For each line, the Ls value selects which column contains the value to use (0=a, 1=b, 2=c, 3=d invalid value depending on Tctrl),
            // then selects a value to use.
            // Letter is A, B, C or D - the cell from which to select the first value to use.  2nd letter is optional second preference cell from which to select the value.
    };
    }

}
