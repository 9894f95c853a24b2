/*
 * Two predicates for system-clock checks: IsValid accepts input-capable pin types, and IsClocked
 * lists the accepted clocked instructions. EXTEST is checked separately by the caller.
 */
using MELMELIA.Bsdl.Parser;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
	static class SysClockExtensions
	{
		public static bool IsValid(this PinType type)
		{
			return type == PinType.In || type == PinType.InOut || type == PinType.LinkageIn || type == PinType.LinkageInOut;
		}
		public static bool IsClocked(this NCInstruction ins)
		{
			return ins == NCInstruction.CLAMP || ins == NCInstruction.HIGHZ || ins == NCInstruction.INTEST
				|| ins == NCInstruction.RUNBIST || ins == NCInstruction.USERCODE || ins == NCInstruction.IDCODE
				|| ins == NCInstruction.ECIDCODE;
		}
	}
}
