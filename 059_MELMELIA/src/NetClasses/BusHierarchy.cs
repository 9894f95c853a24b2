using System.Linq;
using MELMELIA.Common;
using MELMELIA.Collections;

namespace MELMELIA.NetClasses
{
	/// <summary>
	/// A keyed provider of bus coverage; each bus is also looked up by its key.
	/// </summary>
	public interface ITestCoverProvider : IHasKey
	{
		ReadOnlyStringKeyCollection<IBusTestCoverProvider> Busses { get; }
		void AddBus(IBusTestCoverProvider bus);
	}

	/// <summary>
	/// Provides coverage information from a NC Test Coverage Result.
	/// </summary>
	public interface IBusTestCoverProvider : IHasKey
	{
		/// <summary>
		/// Each bus holds its coverage result and the pins that result covers.
		/// </summary>
		string BusName { get; }
		NcTestCoverage Cover { get; set; }
		System.Collections.ObjectModel.ReadOnlyCollection<NCPin> PinsCovered { get; }
		void AddPin(NCPin pin);
	}
}
