namespace MELMELIA.Hwif.XJLink2
{
    /// <summary>
    /// The TCK frequencies of the XJLink2's four TAPs. Working them out needs the XJLink2 PLL and
    /// clock-source registers of the XJLink2 driver layer, which is not in the code base, so only
    /// the type the saved frequency data names is here.
    /// </summary>
    [ProtoBuf.ProtoContract]
    internal abstract class XJLink2TapFrequencyCollection : TapFrequencyCollection
    {
    }
}
