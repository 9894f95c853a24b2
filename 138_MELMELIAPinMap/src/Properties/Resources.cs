namespace MELMELIA.PinMap.Properties
{
    /// <summary>
    /// The part's string resources. The built-in pinmap texts are named "{type}_XJLink1" and
    /// "{type}_XJLink2" and read by <see cref="PinmapFactory"/> through reflection; the safe
    /// pinmaps are built in code. Of the other built-in types only the MELMELIA layout is held.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The MELMELIA layout: one TAP (TDI, TDO, TMS, TCK) with ground on the pins that the safe
        /// layout of each XJLink grounds.
        /// </summary>
        internal static string MELMELIA_XJLink1 =>
            "MAPPING\n  TDI := 5;\n  TDO := 13;\n  TMS := 7;\n  TCK := 9;\n  LOW := 4, 20;\nEND;\n";

        internal static string MELMELIA_XJLink2 =>
            "MAPPING_XJLINK2\n  TDI := 5 TERM_100R MED TMS TCK;\n  TDO := 13 I_USE_BANK;\n  TMS := 7 TERM_100R MED;\n" +
            "  TCK := 9 TERM_100R MED;\n  LOW := 10 TERM_100R MED, 20 TERM_100R MED;\nEND;\n";

        internal static string Error_Invalid_PIO_Name => "The PIO pin name is not a valid name.";
        internal static string Error_PIOPins_SameAsPinmapKeyword => "The PIO pin name cannot be a pinmap keyword.";
        internal static string Error_PIOPins_SameName => "A PIO pin with this name already exists.";
        internal static string Error_Name_AlreadyUsedForExternalPin => "This name is already used for an external hardware pin.";
    }
}
