/*
 * Lists via kinds as one-byte codes 0 to 10, with extra names that alias the same values.
 */
namespace RT_PCB
{
    public enum TViaType : byte
    {
        InvalidVia = 0,
        Thru = 1,
        Blind = 2,
        Buried = 3,
        BackdrillHole = 4,
        MicroVia = 5,
        SkipVia = 6,
        // Names the callers use for these members.
        eBlindAndBuriedVia = 7,
        eMechanicalVia = 8,
        eMicroVia = MicroVia,
        eNestedMicroVia = 9,
        eSingleLayerMode = 10,
        eThruHoleVia = Thru,
        /// <summary>
        /// Aliases share values, so ToString on 5 may give any of its three names.
        /// </summary>
        eBlindViaSingleLayer = eSingleLayerMode,
        eBlindViaMultiLayer = Blind,
        eBuriedVia = Buried,
        eMicroViaSingleLayer = MicroVia,
        eMicroViaMultiLayer = SkipVia,
    }
}
