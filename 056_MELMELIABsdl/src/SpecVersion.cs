namespace MELMELIA.Bsdl
{
    /// <summary>
    /// The standard a BSDL description or package is written to, as named by its use statement;
    /// Unknown is another name for None, the value for a name that is not recognised.
    /// </summary>
    public enum SpecVersion
    {
        None = 0,
        Unknown = None,
        Std_1149_1_1990,
        Std_1149_1_1994,
        Std_1149_1_2001,
        Std_1149_1_2013,
        Std_1532_2001,
        Std_1149_6_2003,
        Std_1149_6_2015,
        Std_1149_7_2009,
    }
}
