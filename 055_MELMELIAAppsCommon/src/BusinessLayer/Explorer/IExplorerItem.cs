using System.Collections.Generic;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	/// <summary>
	/// The kind of link between two adjacent pins in an explored chain; None means they are not
	/// linked.
	/// </summary>
	public enum ChainLinkType
	{
		None,
		Component,
		JtagComponent,
		LogicComponent,
		MulticoreComponent,
		Net,
		SuperNet,
		Connection,
        PDDConnection,
		PDDConnectionLoop,
		PDDConnectionRelated,
		HarnessConnection,
		Connector
	}

	/// <summary>
	/// Finds how curPinDescriptor links to nextPinDescriptor in the context of curChain, and
	/// returns through connectingPins the pins the link passes through.
	/// </summary>
	public interface IChainLinkTypeController
	{
		ChainLinkType GetLinkType(List<MELMELIA.Common.PinDescriptor> curChain,
			MELMELIA.Common.PinDescriptor curPinDescriptor,
			MELMELIA.Common.PinDescriptor nextPinDescriptor,
			out IEnumerable<MELMELIA.Common.PinDescriptor> connectingPins);
	}

	public interface IExplorerController : IChainLinkTypeController
	{
		/// <summary>
		/// Subscribers refresh their views; OnUpdateViews raises this event.
		/// </summary>
		event System.Action UpdateViews;

		void OnUpdateViews();

		/// <summary>
		/// Returns an IDisposable object that can be used too tentatively prevent the [Explorer] relationships
		/// controller from doing "anything" with Update events while it temporarily makes changes. After the
		/// given object is disposed the SuspendUpdateViews property will return false, and all controllers will
		/// refresh if they can. This was introduced in support of the debugger, the need being that [Explorer]
		/// controllers subscribe to the Update event invoked by the tree control TreeStateChanged event. This
		/// updates all the controllers but was "eating" updates whenthe debugger was stopped, because the debugger
		/// did "something" with the Pins chain that was then "dispatched" with the
		/// Explorer.RelationshipsControllers.PinsController which took no action on updates because of the
		/// SuspendUpdateViews flag.
		/// </summary>
		System.IDisposable GetUpdateSuspender();
	}

	/// <summary>
	/// One node that can be explored. Every query takes the pin chain that led to it, so the same
	/// item can give different rows depending on the path taken.
	/// </summary>
	public interface IExplorerItem
	{
		IEnumerable<MELMELIA.Controls.TreeList.TreeListComboRow> GetProperties(IEnumerable<MELMELIA.Common.PinDescriptor> pinChain,
			GetPropertiesServices services);

		List<string> Warnings { get; }

		string PropertiesDisplayName { get; }

		MELMELIA.Controls.TreeList.ExpandAndSortDataCollection GetPropertiesDefaultState();

		/// <summary>
		/// False for items that are still referenced but no longer in the circuit.
		/// </summary>
		bool ExistsInCircuit();

		ChainLinkType LinkType { get; }

		IEnumerable<MELMELIA.Controls.TreeList.TreeListComboRow> GetExploreElements(IEnumerable<MELMELIA.Common.PinDescriptor> pinChain,
			bool netFirst);

		/// <summary>
		/// blockCount and connectionCount give the totals, which can differ from the number of rows
		/// returned.
		/// </summary>
		IList<MELMELIA.Controls.TreeList.TreeListComboRow> GetLogicBlockElements(IEnumerable<MELMELIA.Common.PinDescriptor> pinChain,
			out int blockCount);

		IEnumerable<MELMELIA.Controls.TreeList.TreeListComboRow> GetConnectionElements(IEnumerable<MELMELIA.Common.PinDescriptor> pinChain,
			out int connectionCount);
	}

	/// <summary>
	/// Net creation; the flags limit whether a super net or a coupled net may be made in place of a
	/// plain one.
	/// </summary>
	internal interface IExplorerNetFactory
	{
		ExplorerNetBase CreateNet(MELMELIA.Common.NetDescriptor desc, bool canCreateSuperNet, bool canCreateCoupled);

		ExplorerNetBase CreateNet(MELMELIA.Common.LinkedNetDescriptor desc);

		ExplorerNet CreateNetFromPin(ExplorerPin pin);
	}

	internal interface IExplorerPinFactory
	{
		ExplorerPin Create(MELMELIA.Common.PinDescriptor pin);
	}

	/// <summary>
	/// Unlike the net and pin factories, this one is public.
	/// </summary>
	public interface IExplorerBusFactory
	{
		ExplorerBus Create(MELMELIA.Common.DeviceBusDescriptor device);
	}
}
