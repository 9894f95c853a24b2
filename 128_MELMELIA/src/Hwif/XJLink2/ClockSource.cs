namespace MELMELIA.Hwif.XJLink2
{
    /// <summary>
    /// Represents possible clock sources for a Si5351A multisynth output.
    /// </summary>
    enum ClockSource
    {
        /// <summary>
        /// An internal 48 MHz clock.
        /// </summary>
        Internal48MHzClock = 0b00,

        /// <summary>
        /// A generated clock from PLLA.
        /// </summary>
        Pll0ClockInput = 0b01,

        /// <summary>
        /// A generated clock from PLLB.
        /// </summary>
        Pll1ClockInput = 0b10
    };
}
