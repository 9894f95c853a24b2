/*
 * Declares the operations a target performs on runtime busses, each over an optional bit range:
 * setting up reads or inputs, writing integer values and reading them back. It also declares the
 * JTAG scan steps, a read setup and the scan itself.
 */
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.UnitTest;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Target
{
	public interface ITargetJtagBusses
	{
		void BusSetRead(RuntimeBus bus, BitRange? range);

		void BusSetInRead(RuntimeBus bus, BitRange? range, FileLocation location);
		void BusIn(RuntimeBus bus, BitRange? range, FileLocation location);
		void BusWrite(RuntimeBus bus, BitRange? range, IntValue value, FileLocation location);

		void JtagScanReadSetup();

		IntValue BusRead(RuntimeBus bus, BitRange? range);

		void JtagScan();
	}
}
