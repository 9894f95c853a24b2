using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Errors;
using System;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
	/// <summary>
	///     A single PCB.
	/// </summary>
	/// <remarks>This is a collection of nets and components and can have one test fixture.</remarks>
	public class NCBoard : IHasKey, IErrorAndWarningObservable
	{
		/// <summary>
		///     Construct an NCBoard with the specified name. And initialize the net, component and test lists.
		/// </summary>
		/// <param name="name">The name of the board.</param>
		public NCBoard(string name) : this(name, BoardType.Normal)
		{
		}

		/// <summary>
		///     Construct an NCBoard with the specified name and type. And initialize the net, component and test lists.
		/// </summary>
		/// <param name="name">The name of the board.</param>
		/// <param name="type">The type (fixture, DUT etc)</param>
		public NCBoard(string name, BoardType type)
		{
			// Name is the board key, so a null name is rejected here.
			Name = Common.Guard.AgainstNull(name, nameof(name));
			Type = type;
		}

		/// <summary>
		///     A name that can be displayed to the user.
		/// </summary>
		public string DisplayName => Name;

		/// <summary>
		///     Remove all analog hardware data from the specified board.
		/// </summary>
		public void RemoveExternalHwInfo()
		{
			void RemovePinFromNet(NCPin p)
			{
				// Every pin of the component is assumed to be on a net; a null Net throws here.
				p.Net.RemovePin(p);
			}

			// ToList takes a snapshot because RemoveComponent changes m_components during the
			// loop.
			foreach (var eho in m_components.OfType<ExternalHardwareOnlyComponent>().ToList()) {
				// The component leaves the board first, and then each of its pins is detached from
				// its net.
				RemoveComponent(eho.Key);
				eho.Pins.ForEach(RemovePinFromNet);
			}
		}

		/// <summary>
		///     Enumerable of all components on the board.
		/// </summary>
		public IEnumerable<NCComponent> Components => m_components;

		/// <summary>
		///     Add a component to the board.
		/// </summary>
		/// <param name="comp">The new component</param>
		/// <returns>The new component, or null if a component with the same name already exists.</returns>
		public NCComponent AddComponent(NCComponent comp)
		{
			// A duplicate is rejected with null and the board is left unchanged, so callers must
			// check the result.
			if (m_components.Contains(comp)) {
				return null;
			}

			m_components.Add(comp);
			// Observers already attached to the board are passed on, so the new component's errors
			// and warnings reach them too.
			m_observers.AttachAllTo(comp);
			comp.Board = this;
			// A board that is not yet in a circuit leaves the component's DoChecks as it is.
			if (Circuit != null) {
				comp.DoChecks = Circuit.DoChecks;
			}

			// Picks up BOM details already loaded for this reference; a component without an entry
			// keeps its current Bom.
			SetComponentBomData(comp);

			return comp;
		}

		/// <summary>
		///     Add a function test to this board
		/// </summary>
		/// <param name="test">The function test to add</param>
		public void AddFuncTest(NCFuncTest test)
		{
			m_funcTestsList.Add(test);
		}

		/// <summary>
		///     Add a net to the board.
		/// </summary>
		/// <param name="net">The new net.</param>
		/// <returns>The new net, or null if a net with the same name already exists.</returns>
		public NCNet AddNet(NCNet net)
		{
			if (m_nets.Contains(net)) {
				return null;
			}

			// The board subscribes to renames so it can re-key the net; RemoveNet unsubscribes
			// again.
			net.NameChanged += net_NameChanged;
			m_nets.AddToCollection(net);
			m_observers.AttachAllTo(net);
			net.Board = this;
			// Checks run only once the board is in a circuit; EnableChecks follows the circuit
			// setting, but RunAllChecks is called either way.
			if (Circuit != null) {
				if (Circuit.DoChecks) {
					net.EnableChecks();
				}

				net.RunAllChecks();
			}

			return net;
		}

		/// <summary>
		///     Remove a component from the board.
		/// </summary>
		/// <param name="reference">The key of the component to remove.</param>
		/// <returns>True if the component was removed.</returns>
		public bool RemoveComponent(string reference)
		{
			if (!m_components.ContainsKey(reference)) {
				return false;
			}

			// Checks are cleared while the component can still be reached by its key.
			m_components[reference].ClearAllChecks();
			m_components.RemoveKey(reference);

			return true;
		}

		/// <summary>
		///     Remove a net from the board.
		/// </summary>
		/// <param name="name">The key of the net to remove.</param>
		/// <returns>True if the net is removed.</returns>
		public bool RemoveNet(string name)
		{
			if (!m_nets.ContainsKey(name)) {
				return false;
			}

			m_nets[name].ClearAllChecks();
			// Unsubscribing stops a later rename of the removed net from re-keying it on this
			// board.
			m_nets[name].NameChanged -= net_NameChanged;
			m_nets.RemoveKey(name);

			return true;
		}

		/// <summary>
		///     Re-key a net in the collection when its name changes.
		/// </summary>
		/// <param name="sender">The renamed net.</param>
		/// <param name="e">Holds the previous name of the net.</param>
		private void net_NameChanged(object sender, NCNetBase.NameChangedEventArgs e)
		{
			// The net is still stored under its old name. Removing and re-adding it puts it under
			// the new key, re-subscribes the handler, and reruns its checks when the board is in a
			// circuit.
			RemoveNet(e.OldName);
			AddNet((NCNet)sender);
		}

		/// <summary>
		///     Return the number of nets.
		/// </summary>
		public int GetNetCount()
		{
			return m_nets.Count;
		}

		/// <summary>
		///     Return a sorted list of the nets on the board.
		/// </summary>
		public SortedListOfNets GetNetSortedList()
		{
			return m_nets.GenerateSortedList();
		}

		/// <summary>
		///     Return the number of components.
		/// </summary>
		public int GetComponentCount()
		{
			return m_components.Count;
		}

		/// <summary>
		///     Return a component with the specified reference.
		/// </summary>
		/// <param name="reference">The reference of the component to get.</param>
		/// <returns>The component or null.</returns>
		public NCComponent GetComponent(string reference)
		{
			// An unknown reference gives null rather than an exception.
			var ok = m_components.TryGetValue(reference, out var into);
			return ok ? into : null;
		}

		/// <summary>
		///     Set some BOM data for this board and reset each component to have the specified data if its reference is a match
		/// </summary>
		/// <param name="data"></param>
		public void SetBomData(Dictionary<string, BomDetails> data)
		{
			// Replaces the whole BOM dictionary. A component without an entry in the new data
			// keeps its previous Bom, because SetComponentBomData assigns only on a match.
			m_bomData = Common.Guard.AgainstNull(data, nameof(data));
			foreach (var cpt in m_components) {
				SetComponentBomData(cpt);
			}
		}

		/// <summary>
		///     Wipe any BOM information for this board
		/// </summary>
		public void ClearBomData()
		{
			// Unlike SetBomData, every component is reset to BomDetails.Empty.
			m_bomData = new Dictionary<string, BomDetails>();
			foreach (var cpt in m_components) {
				cpt.Bom = BomDetails.Empty;
			}
		}

		/// <summary>
		///     Set up some Bom info for a component - this will use whatever data that we have
		/// </summary>
		/// <param name="cpt"></param>
		private void SetComponentBomData(NCComponent cpt)
		{
			if (m_bomData.TryGetValue(cpt.Reference, out var item)) {
				cpt.Bom = item;
			}
		}

		/// <summary>
		///     Enumerable of the name hash of all nets on the board.
		/// </summary>
		public NCNetHash Nets => m_nets;

		/// <summary>
		///     Return the connection to a net with the specified name.
		/// </summary>
		/// <param name="name">The name of the net (same case as shown by Explorer).</param>
		/// <returns>The net or null.</returns>
		public NCNet GetNet(string name)
		{
			return Nets[name];
		}

		/// <summary>
		///     Resolve a net, by name, on this board - include supernets in the resolve
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public NCNetBase ResolveNet(string name)
		{
			if (m_nets[name] != null) {
				return m_nets[name];
			}

			// Falls back to the supernet that has a member net of this name on this board. This
			// requires Circuit to be set.
			foreach (var sn in Circuit.SuperNets) {
				foreach (var mn in sn.MemberNets) {
					// The cast assumes every supernet member is an NCNet.
					if (mn.Name == name && ((NCNet)mn).Board == this) {
						return sn;
					}
				}
			}

			return null;
		}

		/// <summary>
		///     Remove a function test from the board.
		/// </summary>
		/// <param name="test">The function test to remove.</param>
		public void RemoveFuncTest(NCFuncTest test)
		{
			m_funcTestsList.Remove(test);
		}

		/// <summary>
		///     Get the first function test which matches the specified name
		/// </summary>
		/// <param name="name">The function test name to look for</param>
		/// <returns>The function test with the specified name, or null</returns>
		public NCFuncTest GetFuncTest(string name)
		{
			// Tests are not keyed by name; duplicates are allowed and the first one added wins.
			foreach (var test in m_funcTestsList) {
				if (test.Name == name) {
					return test;
				}
			}

			return null;
		}

		/// <summary>
		///     Remove all nets from the board.
		/// </summary>
		public void RemoveAllNets()
		{
			foreach (var n in m_nets) {
				n.ClearAllChecks();
			}

			m_nets.Clear();
		}

		/// <summary>
		///     Remove all components from the board.
		/// </summary>
		public void RemoveAllComponents()
		{
			m_components.Clear();
		}

		/// <summary>
		///     Convert to a string with the class name and the board name.
		/// </summary>
		/// <returns>The string</returns>
		public override string ToString()
		{
			return "{NCBoard: " + Name + "}";
		}

		/// <inheritdoc/>
		public bool Attach(IErrorAndWarningObserver observer)
		{
			// The observer is stored for nets and components added later and is attached to all
			// current ones now.
			bool alreadyObserving = m_observers.Add(observer);
			foreach (var n in Nets) {
				n.Attach(observer);
			}
			foreach (var n in m_components) {
				n.Attach(observer);
			}
			return alreadyObserving;
		}
		#region Properties

		/// <summary>
		///     Get or set the name of the board.
		/// </summary>
		public string Name { get; internal set; }

		/// <summary>
		///     Get or set the circuit of which this board is a part.
		/// </summary>
		public NCCircuit Circuit { get; internal set; }

		private BoardType m_boardType;
		/// <summary>
		///     Get or set the board type (for example, fixture or DUT).
		/// </summary>
		public BoardType Type
		{
			get => m_boardType;
			set {
				// ShouldDisplayBoardName depends on Type, so the circuit's cached display value is
				// invalidated.
				m_boardType = value;
				Circuit?.InvalidateDisplayBoardNameValue();
			}
		}

		/// <summary>
		///     Whether this board exists externally to the circuit.
		/// </summary>
		/// <remarks>For example, if connected to an oscilloscope or power supply</remarks>
		public bool IsExternalHardware => (Type & BoardType.ExternalMask) != 0;

		/// <summary>
		///     Gets or sets the flying probe retouch attempts (this may be overridden at test time)
		/// </summary>
		public int FlyingProbeRetouchAttempts { get; set; }

		/// <summary>
		/// Whether or not this board can be tested.
		/// </summary>
		public bool IsTestable => !IsExternalHardware && Type != BoardType.MulticoreDevice;

		/// <summary>
		///     Extra information about the board, the type of which depends on the board type.
		/// </summary>
		public IBoardInformation ExtraInformation { get; init; }

		/// <summary>
		///     Whether or not the board name should be displayed for the components on the board, at the front-end.
		/// </summary>
		public bool ShouldDisplayBoardName
		{
			get
			{
				// The board name is shown for any board with an ExternalMask bit set, for test
				// fixtures, or when the circuit asks for board names on all components.
				return (Type & BoardType.ExternalMask) != 0 || Type == BoardType.TestFixture || (Circuit != null && Circuit.ShouldDisplayBoardNamesForComponents);
			}
		}

		/// <summary>
		/// Get a component on this board in an indexer-friendly way
		/// </summary>
		/// <param name="reference"></param>
		/// <returns></returns>
		public NCComponent this[string reference] => GetComponent(reference);

		/// <summary>
		///     Get a count of the function tests from the board.
		/// </summary>
		public int FuncTestCount => m_funcTestsList.Count;

		/// <summary>
		///     Gets the function tests defined on the board.
		/// </summary>
		public IEnumerable<NCFuncTest> FuncTests => m_funcTestsList;

		/// <summary>
		///     Whether the BOM uploader has uploaded any BOM info to this board.
		/// </summary>
		public bool HasBomData => m_bomData.Count > 0;

		/// <summary>
		///     A string key of Name.
		/// </summary>
		public string Key => Name;
		#endregion

		#region Member variables

		private readonly StringKeyCollection<NCComponent> m_components = new StringKeyCollection<NCComponent>();
		private readonly NCNetHash m_nets = new NCNetHash();
		private readonly List<NCFuncTest> m_funcTestsList = new List<NCFuncTest>();
		private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
		/// <summary>
		/// Starts empty, so HasBomData is false and lookups work before SetBomData is called.
		/// </summary>
		private Dictionary<string, BomDetails> m_bomData = new Dictionary<string, BomDetails>();
		#endregion
	}
}
