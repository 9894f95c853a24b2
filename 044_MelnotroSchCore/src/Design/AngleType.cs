using System.Diagnostics.CodeAnalysis;

namespace Melnotro.Sch.Core.Design;

/// <summary>
/// Describes orientation. eOther covers every angle other than the two drawn cases.
/// </summary>
public enum AngleType
{
    /// <summary>
    /// 0
    ///  ----- 
    /// | P1  P2
    /// </summary>
    eDeg0,

    /// <summary>
    /// 90
    ///  ----- 
    /// |      |
    /// | P1   P2
    /// </summary>
    eDeg90,

    eOther
}
