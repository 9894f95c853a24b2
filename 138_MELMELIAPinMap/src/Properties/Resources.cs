namespace MELMELIA.PinMap.Properties
{
    /// <summary>
    /// The part's string resources. The built-in pinmap texts (named "{type}_XJLink1" and
    /// "{type}_XJLink2", read by <see cref="PinmapFactory"/> through reflection) are not in the
    /// code base, so only the safe pinmaps, which are built in code, are available.
    /// </summary>
    internal static class Resources
    {
        internal static string Error_Invalid_PIO_Name => "The PIO pin name is not a valid name.";
        internal static string Error_PIOPins_SameAsPinmapKeyword => "The PIO pin name cannot be a pinmap keyword.";
        internal static string Error_PIOPins_SameName => "A PIO pin with this name already exists.";
        internal static string Error_Name_AlreadyUsedForExternalPin => "This name is already used for an external hardware pin.";
    }
}
