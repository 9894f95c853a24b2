using System;
using System.Runtime.InteropServices;

// Host types of Pcbtypes that the parts refer to; members are those the code calls.
namespace Pcbtypes
{
    public enum TV3Layer
    {
        eV3TopLayer,
        eV3BottomLayer,
        eV3MultiLayer,
        eV3ViaHoleLayer,
    }

    public enum TRuleObjectId
    {
    }

}
