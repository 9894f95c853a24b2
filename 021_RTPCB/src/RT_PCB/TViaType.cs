namespace RT_PCB
{
    /// <summary>
    /// Zero is an invalid marker, so a zeroed value never reads as a through via.
    /// </summary>
    public enum TViaType : byte
    {
        InvalidVia = 0,
        Thru = 1,
        Blind = 2,
        Buried = 3,
        BackdrillHole = 4,
        MicroVia = 5,
        SkipVia = 6,
    }
}
