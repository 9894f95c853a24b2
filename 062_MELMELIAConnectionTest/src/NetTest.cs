using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.DrivingControl;
using MELMELIA.Runtime.Output;
using MELMELIA.Runtime.BrokenChain;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.ExternalHardware.ChainApplication;
using MELMELIA.Runtime.IO;

namespace MELMELIA.ConnectionTest
{
	/// <summary>
	/// Net stage of the connection test: puts every active net and logic block into a known start
	/// state, then steps through drivers and block states, checking the read-back after each scan
	/// and waiting for the operator when a conflict appears.
	/// </summary>
	public class NetTest : ConnTest, INetTest
	{
		public bool IsViewerAvailable;
		public bool CanViewMultipleNets;

		private NetTestConfig m_netTestConfig;
		private IUserInteraction m_userInteraction;
		private bool m_brokenChainMessagesEnabled;
		private bool m_ownsChain;

		/// <summary>
		/// A null chain leaves the test without external components or collections; the caller must
		/// give a chain before Run. When ownsChain is true, Dispose also disposes the chain.
		/// </summary>
		public NetTest(NetTestConfig config, JtagChain chain, bool ownsChain, IUserInteraction userInteraction)
		{
			m_netTestConfig = config;
			m_userInteraction = userInteraction;
			m_ownsChain = ownsChain;

			if (chain != null)
			{
				Chain = chain;

				ExternalComponents = new List<RTComponent>();
				foreach (RTComponent comp in Chain.Circuit.AllComponents)
				{
					// External hardware pins count only when their hardware type is in use, so
					// unused fixtures are neither initialised nor driven.
					if (comp.Board.IsExternalHardware && HardwareTypeIsBeingUsed(comp))
					{
						ExternalComponents.Add(comp);
						UseExternalPins = true;
					}
				}

				InitialiseCollections();

				ShowDevelopmentWarnings = true;
			}
		}
		private bool m_displayedBrokenChainMessage = false;
		protected bool m_stop;


		/// <summary>
		/// The handler is subscribed or unsubscribed only when the value really changes, so setting
		/// the same value twice never adds the handler twice.
		/// </summary>
		public bool DisplayBrokenChainMessages
		{
			get => m_brokenChainMessagesEnabled;
			set
			{
				if (m_brokenChainMessagesEnabled && !value)
				{
					this.Chain.BrokenChain -= this.BrokenChainHandler;
				}
				else if (!m_brokenChainMessagesEnabled && value)
				{
					// The flags are set before subscribing, so the first broken-chain event
					// already arrives in verbose HTML form.
					this.Chain.BrokenChainFlags = BrokenChainInformation.FormattedWithEmbeddedHtml | BrokenChainInformation.Verbose;
					this.Chain.BrokenChain += this.BrokenChainHandler;
				}
				m_brokenChainMessagesEnabled = value;
			}
		}

		public override bool Run()
		{
			// Reset on every run so each run can show one broken-chain message of its own.
			m_displayedBrokenChainMessage = false;

			Mode = CTMode.NetTest;

			bool originalCheckConflicts = this.Chain.CheckConflictingWrites;
			// Conflicting-write checks are switched off for the whole run because the test drives
			// nets into states the chain would flag; the value read here is put back in the
			// finally block.
			this.Chain.CheckConflictingWrites = false;

			this.GetActiveNets();
			this.GetLogicNets();

			// If any logic blocks are confusing (higher impedance nodes etc) they 
			// are disabled, so double check the nets if any
			foreach (RTNet net in SetLogicBlocksDisabledWherePossible(false))
			{
				// Nets freed by disabling confusing logic blocks are checked again and only those
				// still eligible are added.
				if (NetIsEligible(net, true))
					this.ActiveNets.Add(net);
			}

			this.CheckDisplayIncompleteCategorisationWarning();

			this.PrintText("Testing {0} nets", ActiveNets.Count);
			if (this.LogicBlocks.Count > 0)
				this.PrintText(" and {0} logic blocks", this.LogicBlocks.Count);
			this.PrintText(".\n");

			foreach (RTComponent comp in this.ExternalComponents)
			{
				IExternalHardware hardware = comp.Board.ExternalHardware;
				// Only uninitialised hardware is initialised; the finally block shuts down
				// anything not left uninitialised, including hardware that was already running
				// before this run.
				if (hardware.State == ExternalHardwareStateMachine.HardwareState.Uninitialised)
					hardware.Initialise(this.OutputHandler);
			}

			try
			{
				// Runs inside the try, so if setup throws, the finally cleanup below still runs.
				this.SetNetTestInitialState();

				if (m_netTestConfig.Random)
					this.RunRandomNetTest();
				else
					this.RunNormalNetTest();

				return true;
			}
			finally
			{
				this.ClearLogicConnTestConstraints();

				// The chain goes back to pass-through whether the test ends, throws or is aborted.
				this.Chain.SafeBitstream();

				this.Chain.CheckConflictingWrites = originalCheckConflicts;

				foreach (RTComponent comp in this.ExternalComponents)
				{
					IExternalHardware hardware = comp.Board.ExternalHardware;
					if (hardware.State != ExternalHardwareStateMachine.HardwareState.Uninitialised)
						hardware.Shutdown();
				}
			}
		}

		public virtual void Stop()
		{
			this.m_stop = true;
		}

		#region Private Functions

		/// <summary>
		/// Builds the start state of every net and logic block and checks it by read-back. Any
		/// begin state other than Low, High or Hi throws before anything is written to the chain.
		/// </summary>
		internal void SetNetTestInitialState()
		{
			this.PrintText("Initial state for nets is: ");

			switch (this.m_netTestConfig.BeginState)
			{
				case DriveValue.Low:
					this.PrintText("Output 0.\n");
					break;

				case DriveValue.High:
					this.PrintText("Output 1.\n");
					break;

				case DriveValue.Hi:
					this.PrintText("Input.\n");
					break;

				default:
					throw new ConnTestSetupException("Invalid initial state.");
			}

			if (this.m_netTestConfig.Wait)
			{
				this.m_userInteraction.Alert();
			}

			// Check if JTAG is still functioning
			try
			{
				// A pass-through scan first shows that the chain still responds, so a dead chain
				// is reported before any net is driven.
				this.Chain.SafeBitstream();
			}
			catch (CircuitException ex)
			{
				throw new ConnTestRuntimeException(string.Format("NetTest Chain error\n{0}", ex.Message));
			}

			// NB: All Values in ConnTest are seen from within the device

			// Initialize each net
			this.SetupLogicConnTestConstraints(true);

			CreateCTinfo(this.AllActiveNets, CTMode.NetTest);
			CreateCTinfo(this.LogicNets, CTMode.NetTest);

			foreach (var netb in this.AllActiveNets)
			{
				foreach (var pin in netb.ConnTest[this.Mode].ActivePins)
				{
					CTPinInfo pinInfo = new CTPinInfo();
					// Each active pin gets fresh pin info for this mode, so nothing is kept from
					// an earlier run.
					pin.ConnTest[this.Mode] = pinInfo;
				}
			}


			// Certain changes only need to be made once, and don't need to be undone
			// - Communication of "client" net drivers to the device - done below
			// - Defaulting enable pins of outputs so they are not tristate - done below
			// - Action and categorisation of nets/pins - done
			foreach (RTNetBase netb in this.ActiveNets)
			{
				RTNet net = (RTNet)netb;
				CTNetInfo netInfo = net.ConnTest[CTMode.NetTest];

				if (netInfo.DefaultDriver != null)
				{
					if (net.LogicBlocks.Count > 0) // Will be controlled by logic blocks
					{
						// Set net state as undefined so logic block pin settings are used
						net.NettestState = DriveValue.Undefined;
					}
					else if (!net.IsConstantNet)
					{
						// If an output is of unknown value, we need to set both the net value and the output enable,
						// otherwise it could leave things in an undefined state

						// Unterminated outputs have no value set - set them to the end state value to prevent overdriving
						if (!net.IsCategorised)
						{
							NetTestSetNetInitialState(net, this.m_netTestConfig);
						}
					}
					else
					{
						// Set the value of a constant net. "Constant low" are already low.
						DriveValue level = net.ConstantValue;
						if (level != DriveValue.Hi)
						{
							this.SetNetOutput(net, level);
							// After the constant level is written the net is marked undefined, so
							// the read-back never compares it.
							net.NettestState = DriveValue.Undefined;

							// Disable enable of normal pins 
							// NB: Could be done before categorisation, but would need to reset enable pin state afterwards.
							if (!netInfo.DefaultDriver.IsBufferPin)
								netInfo.DefaultDriver.SetEnable(true);
						}
					}
				}
				else
				{
					// Only one logic block pin and no net driver/pins, value is uncontrollable
					net.NettestState = DriveValue.Undefined;
				}
			}

			// Get the state of the PBCs
			this.ConstructLinkedAndIndependentBlocksLists();

			// Link the PBC tests on to the linked blocks
			this.ConstructLinkedLogicBlockTests();

			// Disable anything that can be, to avoid overdriver complaints
			this.SetLogicBlocksDisabledWherePossible(false);

			foreach (RTNet net in this.LogicUncontrolledByOtherNets)
				net.NettestState = DriveValue.Undefined;

			foreach (RTLogicBlock block in this.LogicBlocks)
			{
				Boolean allNodesInitialisable = true;

				// A step of -1 applies the block's current state without choosing a new
				// truth-table row.
				SetupValuesOnBlock(block, -1);

				foreach (var node in block.Nodes)
				{
					// We need a way of setting inputs to something - if not, none of them will be set (made
					// to fit in logic block constraint), and the whole block will remain in an indeterminate
					// state. Therefore if there are any inputs on the block, ensure that one of them is 
					// actively driven.
					if (block.CurrentNodeStates[node.NodeIndex].IsActiveInput() && node.RelevantNet.CurrentDriver == null)
					{
						allNodesInitialisable = false;
					}
				}

				if (allNodesInitialisable)
				{
					string message = string.Format("Setting block {0} to default state ({1})\n", block.NodesListString, string.Join(", ", new List<TTPinVal>(block.CurrentNodeStates)));
					this.PrintText(message);
				}

				// Set nets according to block state. If the block has no controllable inputs (i.e. all inputs
				// are high impedance/undriven/overdriven Hi) it is impossible to control and thus we cannot
				// control anything connected to that logic block
				foreach (RTLogicBlockNode node in block.Nodes)
				{
					TTPinVal val = block.CurrentNodeStates[node.NodeIndex];
					if (allNodesInitialisable)
					{
						if (val.IsActiveInput())
						{
							// A pull-up input is expected to read high; every other active input
							// is expected to read low.
							DriveValue level = (val == TTPinVal.Pullup) ? DriveValue.High : DriveValue.Low;
							node.RelevantNet.NettestState = level;
						}
						else if (val.IsActiveOutput())
						{
							DriveValue level = (val == TTPinVal.OutputHigh) ? DriveValue.High : DriveValue.Low;
							node.RelevantNet.NettestState = level;
						}
						else if (val == TTPinVal.HighZ)
						{
							// Non logic nets: set value same as begin state
							if (!node.RelevantNet.IsLogicNet)
							{
								// Reset constant nets if they are still in their default state
								if (node.RelevantNet.IsPowerGround)
								{
									if (node.RelevantNet.Category == NetCategory.Power)
									{
										node.RelevantNet.NettestState = DriveValue.High; // Net state is already high, so this call is not required
									}
									else
									{
										node.RelevantNet.NettestState = DriveValue.Low; // Net state is already low, so this call is not required
									}
								}
								else
								{
									// This will override them from their default states if there are active drivers on them.
									// We should only do this when expecting a pull or similar.
									NetTestSetNetInitialState(node.RelevantNet, this.m_netTestConfig);
								}
							}
						}
						else if (val == TTPinVal.OutputZ)
						{
							// The relevant net should be left alone unless there is a driver
							IActivePin driver = node.RelevantNet.ConnTest[this.Mode].DefaultDriver;
							if (driver != null)
							{
								// If the driver is not a buffer pin, disable it and set the net as undefined to prevent overdriving
								// Otherwise write the net to the default state
								if (!driver.IsBufferPin)
								{
									// The driver is disabled and the net marked undefined, because
									// the block drives this node as tri-state output and a second
									// driver would fight it.
									node.RelevantNet.NettestState = DriveValue.Undefined;
									driver.SetEnable(false);
								}
								else
								{
									NetTestSetNetInitialState(node.RelevantNet, this.m_netTestConfig);
								}
							}
							else
							{
								// We must still set it, otherwise it cannot "clash"
								node.RelevantNet.NettestState = DriveValue.Undefined;
							}
						}
					}
					else
					{
						node.RelevantNet.NettestState = DriveValue.Undefined;
					}
				}
			}
			// Do two scans on the chain to ensure everything is at an initial valid state (18/12/08)
			this.DoubleScanChain("An error occurred during the initialisation of nets to their initial values.\n");

			// Check nets were set to correct level
			// We do this test to ensure that everything is set correctly (i.e. logic blocks are working OK) before the FSC
			// test, only performing this check for logic nets, and not the outputs (pointless - they can be changed by FSC
			// if they're the driving net of an FSC net).

			if (!this.CheckNetValues(this.AllActiveNets, true))
			{
				// Return the chain to pass-through
				this.Chain.SafeBitstream();
				// Every wrong net is listed (listAllErrors is true) before this throws, so the
				// operator sees all setup faults at once.
				throw new ConnTestRuntimeException("\n\nDebug Connection Test detected a problem setting nets to their initial values.\n");
			}
		}

		protected IActivePin GetDisplayPin(IActivePin pin)
		{
			return this.Chain.Circuit.GetDisplayPin(pin);
		}

		/// <summary>
		/// Polls without sleeping until y, Y or space (true) or q or Q (false). Other keys are
		/// ignored. Stop makes it return false, also when stop is already set on entry.
		/// </summary>
		private bool WaitForKeyPress()
		{
			if (!this.m_stop)
			{
				while (true)
				{
					if (m_userInteraction.Keyboard.KeyAvailable())
					{
						int key = m_userInteraction.Keyboard.GetKey();

						switch (key)
						{
							case 'y':
							case 'Y':
							case ' ':
								return true;
							case 'q':
							case 'Q':
								return false;
						}
					}

					if (this.m_stop)
						break;
				}
			}

			return false;
		}


		/// <summary>
		/// Compares each defined net with the level read on the pin of its current input. When
		/// listAllErrors is false it returns on the first conflict. A conflict is reported only
		/// when ReadPin returns false and the read bit differs from NettestState; the message
		/// prints the read level as the opposite of the written one.
		/// </summary>
		private bool CheckNetValues(List<RTNetBase> daNets, bool listAllErrors)
		{
			var ret = true;

			for (int i = 0; i < daNets.Count; i++)
			{
				RTNet net = (RTNet)daNets[i];
				var input = net.CurrentInput;
				IActivePin driverPin = input != null ? input.Pin : null;

				if (net.NettestState != DriveValue.Undefined && driverPin != null)
				{
					if (this.ReadPin(driverPin, out bool readValue) == false &&
						((DriveValue)(readValue == false ? 0 : 1) != net.NettestState))
					{
						var formatter = new PlainTextNetFormatter();

						IActivePin displayPin = this.Chain.Circuit.GetDisplayPin(driverPin);
						this.OutputHandler.TextOutput(OutputTextType.Error, null, "\nProblem detected with Net ");
						this.WriteNetLink(net.RTNetLink, net.DisplayName);
						this.OutputHandler.TextOutput(OutputTextType.Error, null, String.Format("\n\tNet {0} contains:\n", net.DisplayName));
						this.OutputHandler.TextOutput(OutputTextType.Error, null, $"{formatter.Format(net, false)}\n");
						
						this.OutputHandler.TextOutput(OutputTextType.Error, null, String.Format("Conflict found: Net {0} was written as {1} but pin {2} ({3}) read the net as {4}.\n",
							net.DisplayName, net.NettestState == DriveValue.Low ? 0 : 1, displayPin.DisplayName, driverPin.Name, net.NettestState == DriveValue.Low ? 1 : 0));

						if (!listAllErrors)
							return false;
						else
							ret = false;
					}
				}
			}
			return ret;
		}

		private bool CheckNetValues(List<RTNetBase> daNets)
		{
			return CheckNetValues(daNets, false);
		}

		/// <summary>
		/// Scans the reverted blocks back into their first state and then waits for the operator. A
		/// null block means several blocks were reverted. Q throws a conflict exception, so callers
		/// only go on after Space or y.
		/// </summary>
		private void DoRevertScanAndPrompt(RTLogicBlock block)
		{
			try
			{
				this.ScanForcedAndUpdateExternalHardware();
			}
			catch (CircuitException ex)
			{
				string message;
				if (block != null)
				{
					message = string.Format("NetTest chain error\n{0}\nA problem occurred whilst setting logic block {1} back to its initial state.\n\n", ex.Message, block.NodesListString);
				}
				else
				{
					message = string.Format("NetTest chain error\n{0}\nA problem occurred whilst setting logic blocks back to their initial states.\n\n", ex.Message);
				}
				throw new ConnTestRuntimeException(message);
			}

			this.PrintText("\n\nPress Space to continue or Q to terminate.\n\n");

			// With Wait off, the operator is not paused at each step, so an alert marks this
			// conflict stop.
			if (!this.m_netTestConfig.Wait)
			{
				this.m_userInteraction.Alert();
			}

			if (!this.WaitForKeyPress())
			{
				this.ThrowConflictMessage(block);
			}
		}

		/// <summary>
		/// With begin state Hi, buffer pins drive the net opposite to the end state (end Low gives
		/// High, otherwise Low) and normal drivers are disabled. A normal driver seen before any
		/// buffer pin marks the net undefined, while a buffer pin found later sets the level again.
		/// With any other begin state, the default driver must not be null.
		/// </summary>
		private void NetTestSetNetInitialState(RTNet net, NetTestConfig config)
		{
			if (config.BeginState == DriveValue.Hi)
			{
				bool foundBufferPin = false;

				foreach (RTNetDriver driver in net.NetDrivers)
				{
					if (!driver.IsPin)
						continue;

					if (driver.Pin.IsBufferPin)
					{
						foundBufferPin = true;

						// Opposite to the end state, so the later move to the end state shows up
						// as a change in the read-back.
						DriveValue val = (config.EndState != DriveValue.Low) ? DriveValue.Low : DriveValue.High;
						net.NettestState = val;

						this.SetNetOutput(net, val);
					}
					else
					{
						// Mark this net as undefined, so it is not set incorrectly
						if (!foundBufferPin)
							net.NettestState = DriveValue.Undefined;
						driver.Pin.SetEnable(false);
					}
				}
			}
			else
			{
				DriveValue val = (config.BeginState != DriveValue.Low) ? DriveValue.High : DriveValue.Low;

				this.SetNetOutput(net, val);
				net.NettestState = config.BeginState;

				// Any normal pin must have its enable set so driving this net - nets can be left in Hi
				// if switched at a different time to the value
				IActivePin pin = net.ConnTest[this.Mode].DefaultDriver;
				if (pin != null && !pin.IsBufferPin)
					pin.SetEnable(true);
			}
		}

		private void NetTestCheckRevert(NetTestConfig config, RTNet net)
		{
			DriveValue originalValue = net.NettestState;

			this.PrintText("Reverting value of net ");
			this.WriteNetLink(net.RTNetLink, net.DisplayName);
			this.PrintText(" to original value\n");
			NetTestSetNetInitialState(net, config);
			try
			{
				this.ScanForcedAndUpdateExternalHardware();
			}
			catch (CircuitException ex)
			{
				throw new ConnTestRuntimeException("NetTest chain error\n{0}\nA problem occurred whilst setting net {1} back to its initial value\n\n", ex.Message, net.DisplayName);
			}

			this.PrintText("\n\nPress Space to continue or Q to terminate.\n\n");

			if (!config.Wait)
			{
				m_userInteraction.Alert();
			}
			
			if (!this.WaitForKeyPress())
			{
				// Reports the level the net held before the revert: anything not Low is given as
				// 1.
				int val = (originalValue != DriveValue.Low) ? 1 : 0;
				throw new ConnTestRuntimeException("Conflict found while writing {0} to net {1}", val, net.DisplayName);
			}
		}

		private void NetTestCheckRevertLogic(RTLogicBlock block)
		{
			this.PrintText("Reverting value of block {0} to initial value\n", block.NodesListString);

			// Row 0 of the valid truth-table values is taken as the block's start state.
			block.SetNthValidTTValue(0);
			SetupValuesOnBlock(block, -1);

			this.DoRevertScanAndPrompt(block);
		}

		private void NetTestCheckRevertMultipleLogicBlocks(IEnumerable<RTLogicBlock> blocks)
		{
			foreach (RTLogicBlock block in blocks)
			{
				this.PrintText("Reverting value of block {0} to initial value\n", block.NodesListString);

				block.SetNthValidTTValue(0);
				SetupValuesOnBlock(block, -1);
			}

			this.DoRevertScanAndPrompt(null);
		}

		/// <summary>
		/// Only a non-buffer default driver hands over to each other pin driver in turn. For each
		/// one the net is first set opposite to the end state on the old driver, then switched to
		/// the new driver at the end state, and read back after every step.
		/// </summary>
		private void DriveNetFromAlternativeDrivers(RTNet net, IActivePin defaultDriver, bool skipKeyPress, string outValue, string msg)
		{
			// Only cycle through the other pins attached to the net when the default driver is not a buffer
			if (!defaultDriver.IsBufferPin)
			{
				IActivePin previousDriver = defaultDriver;
				foreach (RTNetDriver driver in net.NetDrivers)
				{
					if (driver.IsPin && driver.Pin != defaultDriver)
					{
						// Will throw if conflict and reverted, meaning we don't need to return an error code.
						this.CheckForAbortOrKeypress(skipKeyPress);

						DriveValue level = (this.m_netTestConfig.EndState != DriveValue.Low) ? DriveValue.Low : DriveValue.High;

						this.SetNetOutput(net, level);
						net.NettestState = level;

						this.PrintText("\tSetting net {0}.\n", (level == DriveValue.Low) ? "low" : "high");
						this.DoubleScanChain("A problem occurred setting net.\n");

						if (!this.CheckNetValues(this.AllActiveNets, false))
						{
							// The prompt has already been given before this write, so the revert
							// waits only once.
							skipKeyPress = true; // The keypress has already been performed before writing it
							this.NetTestCheckRevert(this.m_netTestConfig, net);
						}

						this.CheckForAbortOrKeypress(skipKeyPress);
						skipKeyPress = false; // Only wait the first time, the rest will be multiple outputs.

						this.PrintText("\tSwitching driver to {0}.\n", driver.Pin.DisplayName);
						// The old driver is disabled before the new one is enabled, so both are
						// never set to drive in the same scan.
						previousDriver.SetEnable(false);
						driver.Pin.SetEnable(true);
						previousDriver = driver.Pin;

						this.DoubleScanChain("A problem occurred changing driver.\n");

						// Alter the value of the net at the same time
						DriveValue valB = (this.m_netTestConfig.EndState != DriveValue.Low) ? DriveValue.High : DriveValue.Low;
						this.SetNetOutput(net, valB);
						net.NettestState = this.m_netTestConfig.EndState;

						this.PrintText("\tSetting net {0}.\n", outValue);
						this.DoubleScanChain(msg);

						if (!this.CheckNetValues(this.AllActiveNets, false))
						{
							skipKeyPress = true;
							this.NetTestCheckRevert(this.m_netTestConfig, net);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when the block cannot reach stepNo. A conflict is reverted and
		/// prompted inside, so it still returns true.
		/// </summary>
		private bool DoNetTestLogicStep(RTLogicBlock b, int stepNo)
		{
			bool hadErrors = false;
			if (!this.SetBlockToPosition(b, stepNo, false, this.m_netTestConfig.Forwards))
				return false;

			string msg = string.Format("A problem occurred whilst setting logic block {0}.\n\n", b.NodesListString);
			DoubleScanChain(msg);

			if (!CheckNetValues(this.AllActiveNets, false))
			{
				hadErrors = true;
				NetTestCheckRevertLogic(b);
			}

			// After a conflict the revert has already waited for a key, so no second wait.
			CheckForAbortOrKeypress(hadErrors);

			return true;
		}


		/// <summary>
		/// JTAGHAL should really handle all the output from the NetTest, 
		/// but currently the dll is being called as a raw library.
		/// </summary>
		private void PrintError(string format, params object[] args)
		{
			string text = string.Format(format, args);
			PrintError(text);
		}

		private void PrintError(string text)
		{
			OutputHandler.TextOutput(OutputTextType.Error, null, text);
		}

		private void WriteFormattedOutput(IHtmlFormatter formatter)
		{
			OutputHandler.FormattedOutput(formatter);
		}

		private void WriteNetsLink(List<RTNetLink> nets, string message)
		{
			var formatter = new NetLinkFormatter(message, nets);
			formatter.IsViewerAvailable = IsViewerAvailable;
			formatter.CanViewMultipleNets = CanViewMultipleNets;

			OutputHandler.FormattedOutput(formatter);
		}

		private void WriteNetLink(RTNetLink net, string message)
		{
			var nets = new List<RTNetLink>();
			nets.Add(net);

			var formatter = new NetLinkFormatter(message, nets);
			formatter.IsViewerAvailable = IsViewerAvailable;
			formatter.CanViewMultipleNets = CanViewMultipleNets;

			OutputHandler.FormattedOutput(formatter);
		}
		private void WritePinsLink(List<IActivePin> pins, string message)
		{
			var formatter = new PinLinkFormatter(message, pins);
			formatter.IsViewerAvailable = IsViewerAvailable;
			formatter.CanViewMultipleNets = CanViewMultipleNets;

			OutputHandler.FormattedOutput(formatter);
		}

		private void WritePinLink(IActivePin pin, string message)
		{
			var pins = new List<IActivePin>();
			pins.Add(pin);

			WritePinsLink(pins, message);
		}
		
		/// <summary>
		/// Only the first broken-chain message of a run is shown; later events are dropped until
		/// Run resets the flag.
		/// </summary>
		private void BrokenChainHandler(object sender, BrokenChainFormatter formatter)
		{
			if (!m_displayedBrokenChainMessage)
			{
				this.OutputHandler.FormattedOutput(formatter);
				m_displayedBrokenChainMessage = true;
			}
		}

		private void ThrowConflictMessage(RTLogicBlock block)
		{
			if (block != null)
			{
				throw new ConnTestRuntimeException("Conflict found whilst setting logic block {0}.", block.NodesListString);
			}
			else
			{
				throw new ConnTestRuntimeException("Conflict found whilst setting logic blocks.");
			}
		}

		/// <summary>
		/// Stop aborts at once. With Wait on and skipKeypress false it blocks until any key,
		/// polling every 100 ms; q or Q aborts and every other key goes on.
		/// </summary>
		private void CheckForAbortOrKeypress(bool skipKeypress)
		{
			string abortMessage = "Execution has been terminated by the user";

			if (m_stop)
				throw new ConnTestRuntimeException(abortMessage);

			if (m_netTestConfig.Wait && !skipKeypress)
			{
				bool bKeyWaiting = m_userInteraction.Keyboard.KeyAvailable();

				while (!bKeyWaiting)
				{
					if (m_stop)
						throw new ConnTestRuntimeException(abortMessage);

					bKeyWaiting = m_userInteraction.Keyboard.KeyAvailable();

					Thread.Sleep(100);
				}

				int key = m_userInteraction.Keyboard.GetKey();
				if (key == 'q' || key == 'Q')
				{
					throw new ConnTestRuntimeException(abortMessage);
				}
			}
		}

		private bool IsPinAvailable(IActivePin pin)
		{
			// We only limit to the pins marked as ready when running FixBoardTest
			if (!pin.IsOutputReady)
				return false;

			if (pin.Component.Board.IsExternalHardware &&
				!this.HardwareTypeIsBeingUsed(pin.Component))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Hack to fix problems with read/write of verify only pins during normal CT to NT test transition.
		/// </summary>
		protected void DoubleScanChain(string errMsg)
		{
			try
			{
				this.ScanForcedAndUpdateExternalHardware();
				this.ScanForcedAndUpdateExternalHardware();
			}
			catch (CircuitException ex)
			{
				throw new ConnTestRuntimeException(string.Format("JTAG chain error\n{0}\n{1}", ex.Message, errMsg));
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseChain();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The chain is disposed only when this test owns it.
		/// </summary>
		private void ReleaseChain()
		{
			if (this.m_ownsChain)
			{
				IDisposable disposable = Chain;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		#endregion

	}
}
