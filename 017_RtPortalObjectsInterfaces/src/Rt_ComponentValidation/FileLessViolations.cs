using System;
using System.Runtime.InteropServices;

// Host types of Rt_ComponentValidation that the parts refer to; members are those the code calls.
namespace Rt_ComponentValidation
{
    public enum TFileLessViolationKind
    {
    }

    public enum TFileLessViolationGroup
    {
        cUndefinedViolationsGroup,
        cComponentViolationsGroup,
        cSymbolViolationsGroup,
        cModelViolationsGroup,
    }

}
