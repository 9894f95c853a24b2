namespace MELMELIA.FileDebug
{
    /// <summary>
    /// Sets whether file debug recording is off, replaying or recording.
    /// </summary>
    public enum FDMode
    {
        Normal = 0, // No file debug
        Playback,   // Playback
        Record,     // Record
        Simulation, // Simulation

        // Names other parts use for the value above
        Off = Normal,
        Disabled = Normal,
        Sim = Simulation, // 158 RuntimeClient
    }
}
