namespace MELMELIA.NetList.KiCad;

/// <summary>Hashable reference to one pin of one component: <c>{CompRef}.{PinNum}</c>.</summary>
readonly record struct PinRef(string CompRef, string PinNum)
{
    /// <summary>
    /// Overrides the default record text: CompRef "U1", PinNum "3" gives "U1.3".
    /// </summary>
    public override string ToString() => $"{CompRef}.{PinNum}";
}
