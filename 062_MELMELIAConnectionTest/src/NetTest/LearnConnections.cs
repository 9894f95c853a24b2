using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.IO;

namespace MELMELIA.ConnectionTest.NetTest
{
	/// <summary>
	/// The Learn Connections test implements 'Session-Based' testing of connectivity between JTAG boundary-scan pins.
	/// Rather than connect to a boundary scan hardware device, JTAG hardware is used to drive a
	/// binary pattern out to the board, and connectivity is determined by reading back a resultant
	/// pattern on the inputs.
	/// </summary>
	public class LearnConnections : NetTest, ILearnConnections, IDisposable
	{
		public virtual event System.EventHandler<CTProgressEventArgs> ProgressEvent;

		public virtual event System.EventHandler<TextEventArgs> DisplayError;

		private void OnProgress(CTProgressEventArgs args)
		{
			if (ProgressEvent != null)
				ProgressEvent(this, args);
		}

		#region Constants
		private const int WritePatternLength = 4;
		#endregion Constants

		/// <summary>
		/// This constructor should be used when the .Net ConnectionTest object is being used as an API without
		/// being driven by any kind of user interface tool.
		/// </summary>
		/// <param name="config">The NetTestConfig object for test config.</param>
		/// <param name="chain">The JTAG chain object.</param>
		/// <param name="ownsChain">Whether NetTest owns the chain object.</param>
		public LearnConnections(NetTestConfig config, JtagChain chain, bool ownsChain, IUserInteraction userInteraction)
			: base(config, chain, ownsChain, userInteraction)
		{
			m_testedNets = new List<RTNetBase>();
			m_foundConnections = new List<ConnectPinsDescriptor>();
			m_breakingChainPins = new List<IActivePin>();

			m_debugSwitch = DiagnosticSwitches.Get("learnConnectionsDebug", "Switch learn connections debug output on and off");
			if (m_debugSwitch.Enabled)
				m_debugPrint = new StringBuilder();

			GetBufferNets();
			GetComCtrlList();

			foreach (RTNetBase net in AllJtagNets)
			{
				CTNetInfo netInfo = new CTNetInfo();
				net.ConnTest[CTMode.Learn] = netInfo;
				netInfo.InitArrays(WritePatternLength, CTMode.Learn);
				netInfo.JtagPins = new List<RTPin>();
				netInfo.ExternalPins = new List<IActivePin>();

				foreach (IActivePin pinIter in net.Pins)
				{
					RTPin pin = pinIter as RTPin;
					if (pin != null)
					{
						if (pin.ScanCellI != null || pin.ScanCellO != null)	// Don't include an external pin in the JTAG pins
							netInfo.JtagPins.Add(pin);
					}
				}
			}
		}

		/// <summary>
		/// Inherited from NetTest, this function will throw an exception as, while LearnConnections is
		/// a net test, it behaves differently to the other derivatives in that it does its own initialisation
		/// and handles exceptions encountered breaking the chain so couldn't be run as a batch.
		/// </summary>
		public override void SetupAndRun()
		{
			throw new InvalidOperationException("Cannot call SetupAndRun on LearnConnections test");
		}

		/// <summary>
		/// A list of pin descriptors of the connections found during the test run.
		/// </summary>
		public List<ConnectPinsDescriptor> GetConnectionsFound()
		{
			return m_foundConnections;
		}

		/// <summary>
		/// A list of pins found that break the JTAG chain. Populated as the learn connections test progresses
		/// </summary>
		public List<IActivePin> GetBreakingChainPins()
		{
			return m_breakingChainPins;
		}

		/// <summary>
		/// Gets the debug log collected during the test.
		/// </summary>
		/// <returns>The debug output as a string</returns>
		public string GetDebugOutput()
		{
			if (m_debugPrint != null)
				return m_debugPrint.ToString();
			else
				return string.Empty;
		}

		#region Main Test Body

		/// <summary>
		/// Run the actual learn connections test and find all connections between pins
		/// </summary>
		/// <returns>boolean value representing whether or not the learn connections test succeeded.</returns>
		public override Boolean Run()
		{
			DebugWriteLine("Starting Learn Connections\n");

			// Conflict checking on the chain is turned off during the test, because writes on
			// linked nets can disagree on purpose; it is restored however the test ends.
			bool oldConflictingWritesState = Chain.CheckConflictingWrites;
			Chain.CheckConflictingWrites = false;

			uint oldHoldoffDepth = Chain.GetHoldoffDepth();

			// Initialise the chain - JTAG Mode
			Chain.InitialiseHardware(true);
			Chain.Reset();

			bool success = false;

			// Initialise the hardware
			try
			{
				// A broken chain found here is thrown again with its own message rather than
				// reported through DisplayError, because nothing can be tested without devices.
				Chain.CheckIdCodes();
			}
			catch (BrokenChainException e)
			{
				Chain.CheckConflictingWrites = oldConflictingWritesState;
				throw new BrokenChainException("No devices found in\tJTAG chain.", e);
			}

			try
			{
				// Safe bitstream
				Chain.SafeBitstream();

				// Restore the holdoff depth so we only hold off when we do multi-bit scans
				Chain.SetHoldoffDepth(oldHoldoffDepth);

				#region Cycle through the buffer pins first
				// Buffer nets are tested first: their output cannot be set freely, and every net
				// they turn out to be linked to is marked tested so it is not driven again later.
				foreach (RTNetBase bufferNet in BufferNets)
				{
					if (m_stop)
						return false;

					if (!bufferNet.IsConstantNet && !m_testedNets.Contains(bufferNet))
					{
						List<RTNetBase> checkNets = new List<RTNetBase>();
						checkNets.Add(bufferNet);

						IActivePin pin = GetDisplayPin(bufferNet.CurrentDriver.Pin);
						DebugWriteLine(string.Format("Testing buffer pin {0}", pin.DisplayName));

						try
						{
							WritePattern(checkNets);
						}
						catch (BrokenChainException)
						{
							// A net whose drive breaks the chain is recorded and skipped, and the
							// chain is reset and made safe again before the next net is tried.
							m_testedNets.Add(bufferNet);
							m_breakingChainPins.Add(bufferNet.CurrentDriver.Pin);

							Chain.Reset();
							Chain.SafeBitstream();
							continue;
						}

						AnalyseNet(bufferNet);
						m_testedNets.Add(bufferNet);

						foreach (RTNetBase net in bufferNet.ConnTest[CTMode.Learn].PossibleConnections)
						{
							DebugWriteLine(string.Format("Net {0} is connected to buffer pin {1}, so will not be driven during the test", net.DisplayName, pin.DisplayName));
							m_testedNets.Add(net);
						}

						// The percentage can go over 100 because m_testedNets can hold the same
						// net more than once, for example when a buffer's link is also listed as
						// tested later.
						OnProgress(new CTProgressEventArgs((m_testedNets.Count * 100) / ActiveNets.Count));
					}
				}
				#endregion Cycle through the buffer pins first

				#region Cycle through some common controls
				foreach (RTCell commonControlCell in CommonControls)
				{
					if (m_stop)
						return false;

					InvestigateCommonControls(commonControlCell);

					OnProgress(new CTProgressEventArgs((m_testedNets.Count * 100) / ActiveNets.Count));
				}
				#endregion Cycle through some common controls

				#region Cycle through the active nets
				foreach (RTNetBase net in ActiveNets)
				{
					if (m_stop)
						return false;

					// Nets that cannot be written, or that are constant, are marked tested without
					// being driven. They can still be matched as readers in AnalyseNet.
					if (!net.IsWriteable || net.IsConstantNet)
					{
						m_testedNets.Add(net);
					}

					if (!m_testedNets.Contains(net))
					{
						List<RTNetBase> nets = new List<RTNetBase>();
						nets.Add(net);

						// Write the pattern
						try
						{
							WritePattern(nets);
						}
						catch (BrokenChainException)
						{
							m_testedNets.Add(net);
							m_breakingChainPins.Add(net.CurrentDriver.Pin);

							Chain.Reset();
							Chain.SafeBitstream();
							continue;
						}
						AnalyseNet(net);
						m_testedNets.Add(net);
						OnProgress(new CTProgressEventArgs((m_testedNets.Count * 100) / ActiveNets.Count));
					}
				}
				#endregion Cycle through the active nets

				// Restore the old conflict checking state
				Chain.CheckConflictingWrites = oldConflictingWritesState;

				// We've checked all nets, time to find all individual connections
				FindAllConnections();

				success = true;
			}
			#region Catch specific test exceptions
			catch (ConnTestException e)
			{
				if (DisplayError != null)
					DisplayError(this, new TextEventArgs(String.Format("{0}\n", e.Message)));
			}
			catch (HardwareException e)
			{
				// The pin driven when the hardware failed is taken off the chain-breaker list
				// before the error is reported, so the list keeps only pins skipped through
				// BrokenChainException.
				m_breakingChainPins.Remove(m_lastDrivenPin);
				string errorText = string.Format("{0}\n", e.Message);
				if (m_lastDrivenPin != null)
					errorText += string.Format("The last pin driven was {0}", GetDisplayPin(m_lastDrivenPin).DisplayName);
				if (DisplayError != null)
					DisplayError(this, new TextEventArgs(errorText));
			}
			catch (CircuitException e)
			{
				if (DisplayError != null)
					DisplayError(this, new TextEventArgs(String.Format("{0}\n", e.Message)));
			}
			#endregion Catch specific test exceptions
			finally
			{
				Chain.CheckConflictingWrites = oldConflictingWritesState;
			}

			return success;
		}

		/// <summary>
		/// Writes out a short binary pattern to the JTAG nets and reads the results from the inputs.
		/// This cannot work in nets ended by a buffer as the output cannot be set, so should be
		/// tackled first. Any other nets that loop into such a buffer can then be checked however.
		/// </summary>
		/// <param name="nets">The list of nets to write out the pattern to simultaneously.</param>
		private void WritePattern(List<RTNetBase> nets)
		{
			// write the pattern
			DriveValue[] writeData = new DriveValue[] {DriveValue.One, DriveValue.Zero, DriveValue.One, DriveValue.Zero};

			try
			{
				for (int i = 0; i < WritePatternLength; i++)
				{
					foreach (RTNetBase net in nets)
					{
						IActivePin pin = net.CurrentDriver != null ? net.CurrentDriver.Pin : null;

						// A net with no driving pin ends the whole pattern early, not only this
						// net, and leaves the Write and Read rows partly filled.
						if (pin == null)
							return;

						if (!pin.IsBufferPin)
						{
							m_lastDrivenPin = pin;
							pin.SetEnable(true);
						}

						SetNetOutput(net, writeData[i], CTMode.Learn);
						IActivePin displayPin = GetDisplayPin(pin);
						DebugWriteLine(string.Format("Writing {0} to pin {1}\n", writeData[i], displayPin.DisplayName));
					}

					// Conflicts are checked before any results are stored, so a driver that cannot
					// hold its value leaves stale Write and Read rows for this pass.
					DoubleScanChain("");

					foreach (RTNetBase net in nets)
					{
						IActivePin pin = net.CurrentDriver != null ? net.CurrentDriver.Pin : null;
						// A conflict means the written value did not come back on the same pin.
						// The drivers are disabled, the opposite value is written back, and the
						// method returns early; the finally block still runs its cleanup.
						if (CheckForConflicts(pin, true))
						{
							if (!pin.IsBufferPin)
								pin.SetEnable(false);

							DriveValue newValue = (writeData[i] == DriveValue.One ? DriveValue.Zero : DriveValue.One);

							foreach (RTNetBase checkNet in nets)
							{
								SetNetOutput(checkNet, newValue, CTMode.Learn);
								IActivePin checkPin = GetDisplayPin(checkNet.CurrentDriver != null ? checkNet.CurrentDriver.Pin : null);
								DebugWriteLine(string.Format("Writing {0} to pin {1}\n", newValue, checkPin.DisplayName));
							}

							ScanForcedAndUpdateExternalHardware();
							return;
						}
					}

					foreach (RTNetBase net in nets)
					{
						CTNetInfo netInfo = net.ConnTest[CTMode.Learn];
						// Write keeps what the driver pin reports as output, not the value that
						// was requested, so AnalyseNet compares against the level actually driven.
						netInfo.Write[i] = (CTValue)(net.CurrentDriver.Pin.ReadOutput() ? '1' : '0');
					}

					for (int j = 0; j < ActiveNets.Count; j++)
					{
						RTNetBase testNet = ActiveNets[j];
						IActivePin pinTest = testNet.CurrentInput != null ? testNet.CurrentInput.Pin : null;
						if (pinTest != null)
						{
							Boolean readValue;
							ReadPin(pinTest, out readValue);
							CTNetInfo netInfo = testNet.ConnTest[CTMode.Learn];
							netInfo.Read[i] = (CTValue)(readValue ? '1' : '0');
						}
						else
						{
							CTNetInfo netInfo = testNet.ConnTest[CTMode.Learn];
							// NoInput marks nets with no input pin, so they can never match a
							// driver in AnalyseNet.
							netInfo.Read[i] = CTValue.NoInput;
						}
					}
				} // For loop
			} // Try
			finally
			{
				foreach (RTNetBase net in nets)
				{
					// Buffer pins are never enabled here, so they are not disabled either. A pin
					// on a common control is only disabled when that control is tristate enabled,
					// so other pins on the same cell keep their state.
					if (net.CurrentDriver != null && net.CurrentDriver.Pin != null && !net.CurrentDriver.Pin.IsBufferPin)
					{
						RTPin pin = net.CurrentDriver.Pin as RTPin;
						if (pin != null && pin.HasCommonControl)
						{
							bool outputInUse = false;
							bool tristateEnable = false;
							CheckCommonControl(pin.ScanCellC, out outputInUse, out tristateEnable, -1, CTMode.Learn);

							if (tristateEnable == true)
							{
								net.CurrentDriver.Pin.SetEnable(false);
							}
						}
						else
						{
							net.CurrentDriver.Pin.SetEnable(false);
						}
					}
				}

				// This final scan pushes the disabled enables out to the board even when an
				// exception leaves the loop.
				ScanForcedAndUpdateExternalHardware();
			} // Finally
		}
		

		/// <summary>
		/// Analyse a net, using the results of the binary pattern read back to select the pin with
		/// the same results read back as the net that is driven into.
		/// </summary>
		/// <param name="net">The net to check read results for.</param>
		private void AnalyseNet(RTNetBase net)
		{
			CTNetInfo netInfo = net.ConnTest[CTMode.Learn];
			CTValue[] write = netInfo.Write;

			foreach (RTNetBase compareNet in ActiveNets)
			{
				if (compareNet != net)
				{
					CTValue[] compareRead = compareNet.ConnTest[CTMode.Learn].Read;

					bool matched = true;
					for (int i = 0; i < WritePatternLength; i++)
					{
						// A candidate needs all four reads equal to the values written; a NoInput
						// slot in the driver's Write row also rules the match out, so nets whose
						// driver gave no readback never pair with anything.
						if (write[i] != compareRead[i] || write[i] == CTValue.NoInput)
							matched = false;
					}

					if (matched)
					{
						DebugWriteLine(string.Format("About to check connection between {0} and {1}\n", net.DisplayName, compareNet.DisplayName));

						// The four-bit match only marks a candidate, since any input that happens
						// to toggle 1010 would pass; ConfirmConnection drives a random sequence
						// before the pair is recorded.
						if (ConfirmConnection(net, compareNet))
						{
							netInfo.PossibleConnections.Add(compareNet);
						}
					}
				}
			}
		}

		/// <summary>
		/// Investigates connections between any pins found possibly connected when checking  
		/// </summary>
		private void FindAllConnections()
		{
			foreach (RTNetBase net in ActiveNets)
			{
				// Nets that saw a conflict are skipped both as source and as target, because their
				// readback cannot be trusted.
				if (net.ConnTest[CTMode.Learn].ConflictSeen == false && net.CurrentDriver != null && net.CurrentDriver.Pin != null)
				{
					// Info already calculated from previously investigated nets
					foreach (RTNetBase connection in net.ConnTest[CTMode.Learn].PossibleConnections)
					{
						if(m_stop)
							return;

						if(!connection.ConnTest[CTMode.Learn].ConflictSeen)
						{
							DebugWriteLine(string.Format("Pin {0} is possibly connected to pin {1}\n", net.DisplayName, connection.DisplayName));

							// If either side has no usable driver or input, a one-way match is
							// enough. Otherwise the connection is only recorded when each net
							// lists the other, which means the link was confirmed in both
							// directions.
							if (connection.CurrentDriver == null || connection.CurrentDriver.Pin == null || net.CurrentInput == null || net.CurrentInput.Pin == null)
							{
								m_foundConnections.Add(new ConnectPinsDescriptor(GetPinDescriptor(net.CurrentDriver.Pin), GetPinDescriptor(connection.CurrentInput.Pin), "", true));
							}
							else if (connection.ConnTest[CTMode.Learn].PossibleConnections.Contains(net) && net.CurrentDriver.Pin != null && connection.CurrentInput.Pin != null)
							{
								m_foundConnections.Add(new ConnectPinsDescriptor(GetPinDescriptor(net.CurrentDriver.Pin), GetPinDescriptor(connection.CurrentInput.Pin), "", true));
							}
						}
					}

					// The candidates are cleared once a net has been processed, so the reverse
					// lookup for later nets no longer sees this net's list.
					net.ConnTest[CTMode.Learn].PossibleConnections.Clear();
				}
			}

			foreach (ConnectPinsDescriptor found in m_foundConnections)
			{
				DebugWriteLine(string.Format("Found connection from pin {0} to pin {1}\n", found.FromPin.ToString(true), found.ToPin.ToString(true)));
			}

			OnProgress(new CTProgressEventArgs(100));
		}

		private PinDescriptor GetPinDescriptor(IActivePin pin)
		{
			return new PinDescriptor(pin.Component.Board.Name, pin.Component.Reference, pin.PinNum);
		}

		/// <summary>
		/// Cycles through pin with common controls, and writes pattern including them, then checks output pins of the same common group and finds connections.
		/// From the connections found the control pin(s) are then checked to see if there is an input, otherwise they will need to be tested separately.
		/// </summary>
		private void InvestigateCommonControls(RTCell commonControlCell)
		{
			DebugWriteLine("Checking pin with common controls");

			bool outputInUse;
			bool tristateEnable;
			CalculateControlCellDisableValue(commonControlCell);

			CheckCommonControl(commonControlCell, out outputInUse, out tristateEnable, -1, CTMode.Learn);
			// A control cell whose output is not in use gets all its pins marked tested, so they
			// are never driven in the active-net pass.
			if (!outputInUse)
			{
				foreach (RTPin pin in commonControlCell.ControlledPins)
				{
					m_testedNets.Add(pin.Net);
				}
				return;
			}

			// Write 0 to each controlled pin
			// Save the initial output value for restoring after pattern write later
			List<bool> initialOutputValue = new List<bool>();
			foreach (RTPin pin in commonControlCell.ControlledPins)
			{
				initialOutputValue.Add(Chain.ReadOutput(pin));
				SetNetOutput(pin.Net, DriveValue.Zero, CTMode.Learn);
				DebugWriteLine(string.Format("Writing 0 to pin {0}\n", GetDisplayPin(pin).DisplayName));
			}

			m_lastDrivenPin = commonControlCell.ControlledPins[0];

			// Write the values
			Chain.SetCellEnable(commonControlCell, true);
			DoubleScanChain("");

			List<RTPin> pinsToCheck = new List<RTPin>(commonControlCell.ControlledPins);

			// Cycle round the controlled pins and invert those that cause a conflict
			foreach (RTPin controlPin in commonControlCell.ControlledPins)
			{
				// A pin that conflicts on a 0 is set to 1 and dropped from pinsToCheck, because
				// its level is forced from outside rather than set by the cell.
				if (CheckForConflicts(controlPin, true))
				{
					SetNetOutput(controlPin.Net, DriveValue.One, CTMode.Learn);
					DebugWriteLine(string.Format("Writing 1 to pin {0}\n", GetDisplayPin(controlPin).DisplayName));
					pinsToCheck.Remove(controlPin);
				}
			}

			// Attempt another scan with the conflicting values inverted
			// to see if they were all writable
			DoubleScanChain("");
			foreach (RTPin controlPin in commonControlCell.ControlledPins)
			{
				// If a pin still conflicts after being inverted, the cell cannot be driven
				// cleanly. It is disabled when tristate, or its pins go back to their saved
				// values, and the cell is left for the active-net pass.
				if (CheckForConflicts(controlPin, true))
				{
					if(tristateEnable)
						Chain.SetCellEnable(commonControlCell, false);
					else
					{
						for (int i = 0; i < commonControlCell.ControlledPins.Count; i++)
						{
							DriveValue initial = initialOutputValue[i] ? DriveValue.One : DriveValue.Zero;
							SetNetOutput(commonControlCell.ControlledPins[i].Net, initial, CTMode.Learn);
							DebugWriteLine(string.Format("Writing {0} to pin {1}\n", initial, GetDisplayPin(commonControlCell.ControlledPins[i]).DisplayName));
						}
					}
					ScanForcedAndUpdateExternalHardware();
					return;
				}
			}

			// Cycle through the pins we haven't already seen as affected by the common control to see if any of them were dependent on it
			foreach (RTPin plainPin in pinsToCheck)
			{
				// Check the net of the pin couldn't have been ruled out, i.e. is part of an I/O net
				if (!m_testedNets.Contains(plainPin.Net))
				{
					Chain.SetCellEnable(commonControlCell, true);
					SetNetOutput(plainPin.Net, DriveValue.One, CTMode.Learn);
					DebugWriteLine(string.Format("Writing 1 to pin {0}\n", GetDisplayPin(plainPin).DisplayName));
					DoubleScanChain("");

					List<RTNetBase> commonNets = new List<RTNetBase>();
					commonNets.Add(plainPin.Net);

					// A pin that cannot hold a 1 is put back to 0 and not tested further in this
					// group.
					if (CheckForConflicts(plainPin, false))
					{
						SetNetOutput(plainPin.Net, DriveValue.Zero, CTMode.Learn);
						DebugWriteLine(string.Format("Writing 0 to pin {0}\n", GetDisplayPin(plainPin).DisplayName));
						ScanForcedAndUpdateExternalHardware();
					}
					else
					{
						foreach (RTPin pin in pinsToCheck)
						{
							if (pin != plainPin && CheckForConflicts(pin, false))
							{
								commonNets.Add(pin.Net);
								SetNetOutput(pin.Net, DriveValue.One, CTMode.Learn);
								DebugWriteLine(string.Format("Writing 1 to pin {0}\n", GetDisplayPin(pin).DisplayName));
							}
						}

						DoubleScanChain("");

						foreach (RTPin pin in pinsToCheck)
						{
							if (CheckForConflicts(pin, true))
							{
								if(tristateEnable)
									Chain.SetCellEnable(commonControlCell, false);
								else
								{
									for (int i = 0; i < commonControlCell.ControlledPins.Count; i++)
									{
										DriveValue initial = initialOutputValue[i] ? DriveValue.One : DriveValue.Zero;
										SetNetOutput(commonControlCell.ControlledPins[i].Net, initial, CTMode.Learn);
										DebugWriteLine(string.Format("Writing {0} to pin {1}\n", initial, GetDisplayPin(commonControlCell.ControlledPins[i]).DisplayName));
									}
								}
								ScanForcedAndUpdateExternalHardware();
								return;
							}
						}

						WritePattern(commonNets);

						foreach (RTNetBase net in commonNets)
						{
							foreach (RTNetBase connection in commonNets)
							{
								if (net != connection)
									net.ConnTest[CTMode.Learn].PossibleConnections.Add(connection);
							}

							AnalyseNet(net);
							m_testedNets.Add(net);
						}
					}
				}
			}
		}

		private bool CheckForConflicts(IActivePin pin, bool markConflict)
		{
			Boolean readValue;
			bool writeValue = pin.ReadOutput();
			if (pin.IsInputReady)
			{
				// A bidirectional pin is only read back when it monitors its own output while in
				// output mode; otherwise its input would not show what was driven.
				if (!pin.IsBidir || (pin.IsSelfMonitoringOutput && pin.IsOutputReady))
				{
					// The conflict comparison only runs when ReadPin returns false.
					if (!ReadPin(pin, out readValue))
					{
						if (readValue != writeValue)
						{
							char temp = readValue ? '0' : '1';
							DebugWriteLine(string.Format("Conflict found writing pin {0} to {1}\n", GetDisplayPin(pin).DisplayName, temp));
							if(markConflict)
								pin.Net.ConnTest[CTMode.Learn].ConflictSeen = true;
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Retrieves the control cells which affects this net, including checking is this net can be controlled itself.
		/// </summary>
		private bool GetConnectedCommonControls(RTNetBase fromNet, RTPin fromDrv, List<RTNetBase> netsOfInterest)
		{
			bool outputInUse;
			bool tristateEnable;

			if (fromDrv.ScanCellC != null)
			{
				CheckCommonControl(fromDrv.ScanCellC, out outputInUse, out tristateEnable, -1, CTMode.Learn);
				if (!outputInUse)
					return false;

				if (fromDrv.HasCommonControl)
				{
					foreach (RTNetBase net in fromNet.ConnTest[CTMode.Learn].PossibleConnections)
					{
						if (net.CurrentDriver != null && net.CurrentDriver.IsPin)
						{
							RTPin pin = net.CurrentDriver.Pin as RTPin;
							if (pin != null && pin.ScanCellC == fromDrv.ScanCellC)
								netsOfInterest.Add(net);
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Confirms a possible connection by driving a random sequence onto the source net and reading it back on both nets.
		/// </summary>
		private bool ConfirmConnection(RTNetBase fromNet, RTNetBase toNet)
		{
			Guard.AgainstNull(fromNet, "fromNet");
			Guard.AgainstNull(toNet, "toNet");

			List<RTNetBase> netsOfInterest = new List<RTNetBase>();
			netsOfInterest.Add(fromNet);

			// Need to check whether there is a shared logic between the common pin cells of the source net and the destination net
			// If so, cannot correctly determine if they are the same as each affects each other
			// E.g. 74LVC32 where the A and Y pins are controlled by either control pin A or B. D0 controls A and D1 controls B
			// Because we don't have Y drive control, if D0 is on D1 must be off as one controls both, so if saw D-A = D1-B we wouldn't know for sure
			// if D0-D1 was serial or was single-ended on the device

			RTPin sourcePin = null;
			if (fromNet.CurrentDriver != null)
				sourcePin = fromNet.CurrentDriver.Pin as RTPin;

			if (sourcePin != null && sourcePin.ScanCellC != null)
			{
				// If the destination's driver shares the source's control cell, enabling one also
				// enables the other, so their readback cannot tell a real link from the shared
				// enable and the pair is rejected.
				if (toNet.CurrentDriver != null && toNet.CurrentDriver.Pin != null && sourcePin.ScanCellC.ControlledPins.Contains(toNet.CurrentDriver.Pin as RTPin))
					return false;

				// GetConnectedCommonControls returns false when the control cell's output is not
				// in use, and the pair is then not confirmed; otherwise it adds the nets on the
				// same control cell to netsOfInterest so they are driven together.
				if (!GetConnectedCommonControls(fromNet, sourcePin, netsOfInterest))
					return false;
			}

			Random rand = new Random();

			// Get an array of values to use to drive the driver net
			bool[] values = new bool[20];

			for (int i = 0; i < 20; i++)
				values[i] = rand.Next(0, 2) == 0;

			if (fromNet.CurrentDriver != null)
			{
				m_lastDrivenPin = fromNet.CurrentDriver.Pin;

				if (m_lastDrivenPin != null && !fromNet.CurrentDriver.Pin.IsBufferPin)
					fromNet.CurrentDriver.Pin.SetEnable(true);
			}

			Boolean connectionValid = false;
			// The loop stops at the first mismatch and clears connectionValid, so the result is
			// only true when all twenty steps match.
			for (int k = 0; k < 20; k++)
			{
				// We're writing a set of data to the net containing the commone control pin, do do that as generically as possible by cycling through
				// the common control nets and controlled nets
				foreach (RTNetBase net in netsOfInterest)
				{
					SetNetOutput(net, values[k] ? DriveValue.One : DriveValue.Zero, CTMode.Learn);
					if (net.CurrentDriver.IsPin)
						DebugWriteLine(string.Format("Writing {0} to pin {1}\n", values[k], GetDisplayPin(net.CurrentDriver.Pin).DisplayName));
					else
						DebugWriteLine(string.Format("Writing {0} to net {1} as best as can\n", values[k], net.DisplayName));
				}
				DoubleScanChain("");

				// Get the value from the driver net - if it's got an input, use that, otherwise try reading back the same data
				Boolean readDriverValue;
				// When the source net has a usable input its real level is read back, so a driver
				// that cannot hold the written value fails the check; otherwise the written value
				// is assumed.
				if (fromNet.CurrentInput != null && fromNet.CurrentInput.IsPin && (!fromNet.CurrentInput.Pin.IsBidir || fromNet.CurrentInput.Pin.IsSelfMonitoringOutput))
					ReadPin(fromNet.CurrentInput.Pin, out readDriverValue);
				else
					readDriverValue = values[k];

				// Can't do meaningful test if not input
				if (!toNet.CurrentInput.IsPin)
					break;

				// Get the value from the destination net
				Boolean readDestValue;
				ReadPin(toNet.CurrentInput.Pin, out readDestValue);

				if (readDriverValue != values[k] || readDestValue != values[k])
				{
					DebugWriteLine("Connection ruled out\n");
					connectionValid = false;
					break;
				}
				else
				{
					DebugWriteLine("Connection confirmed\n");
					connectionValid = true;
				}
			}

			// Restore the flags
			bool outputInUse = false;
			bool tristateEnable = false;

			if (sourcePin != null && sourcePin.ScanCellC != null)
				CheckCommonControl(sourcePin.ScanCellC, out outputInUse, out tristateEnable, -1, CTMode.Learn);

			// The source driver is only disabled again when its control cell reports tristate
			// enable; otherwise it is left as it is.
			if (tristateEnable && fromNet.CurrentDriver != null && fromNet.CurrentDriver.IsPin && !fromNet.CurrentDriver.Pin.IsBufferPin)
			{
				fromNet.CurrentDriver.Pin.SetEnable(false);
				ScanForcedAndUpdateExternalHardware();
			}

			return connectionValid;
		}

		#endregion Main Test Body

		private void DebugWriteLine(string text)
		{
			if (m_debugPrint != null)
				m_debugPrint.AppendLine(text);
		}

		#region Attributes
		/// <summary>
		/// Used during learn connections to store pins that break the JTAG chain, i.e. turn TDO into PASSIVE
		/// </summary>
		List<IActivePin> m_breakingChainPins;

		/// <summary>
		/// Object containing a log of all lower-level operations which occurred during the test.
		/// NOTE: This string will be empty unless the debug switch is enabled.
		/// </summary>
		StringBuilder m_debugPrint;

		/// <summary>
		/// Keeps track of the nets that have been tested
		/// </summary>
		List<RTNetBase> m_testedNets;

		/// <summary>
		/// Contains the connections that were located during the test
		/// </summary>
		List<ConnectPinsDescriptor> m_foundConnections;

		/// <summary>
		/// Store the last pin driven to set the previousDirty boolean
		/// </summary>
		IActivePin m_lastDrivenPin;

		/// <summary>
		/// If switched on, the debug output is stored in <c>m_debugPrint</c>.
		/// Switch can be enabled using the "learnConnectionsDebug" key in the application config file.
		/// </summary>
		BooleanSwitch m_debugSwitch;

		#endregion Attributes
	}
}
