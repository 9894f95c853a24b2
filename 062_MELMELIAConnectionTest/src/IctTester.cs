using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime;

namespace MELMELIA.ConnectionTest
{
	public class IctTester
	{
		#region Tester Setup
		private readonly ConnTestCommon m_core;
		private CTMode m_mode;

		#region ICT Tests
		public IctTester(ConnTestCommon connTestObject)
		{
			m_core = connTestObject;
		}

		/// <summary>
		/// Drive a test value from the external ICT hardware.
		/// </summary>
		/// <param name="testNo">Test step to drive the values on</param>
		/// <param name="value">Whether to drive a 1 (true) or a 0 (false)</param>
		/// <param name="driverPins">Collection of pins to be driven</param>
		private void DriveIctTestValueFromIct(int testNo, bool value, IEnumerable<IActivePin> driverPins)
		{
			foreach (IActivePin pin in driverPins)
			{
				// Nets with a constant value keep that level whatever value is requested, but the
				// step is still recorded with the requested drive.
				if (pin.Net.ConstantValue == DriveValue.Drive1)
				{
					pin.SetOutput(true);
				}
				else if (pin.Net.ConstantValue == DriveValue.Drive0)
				{
					pin.SetOutput(false);
				}
				else
				{
					pin.SetOutput(value);
				}

				pin.SetEnable(true);

				// Add throws if this net already has an entry for testNo, so each step number must
				// be driven only once per net.
				pin.Net.ConnTest[m_mode].IctTestData.Add(testNo, new CTStepData(testNo,
					(value ? CTNetDrive.DriveHigh : CTNetDrive.DriveLow)));
				// Driving the net confirms the net itself for this step. Reads may mark it as
				// faulty later.
				pin.Net.ConnTest[m_mode].IctTestData[testNo].FaultDisproven = true;

				pin.ConnTest[m_mode].IctTestData.Add(testNo, new CTStepData(testNo,
					(value ? CTNetDrive.DriveHigh : CTNetDrive.DriveLow)));
			}

			m_core.ScanForcedAndUpdateExternalHardware();
		}

		/// <summary>
		/// Drive a test value from the JTAG buffer.
		/// </summary>
		/// <param name="testNo">Test step to drive the values on</param>
		/// <param name="value">Whether to drive a 1 (true) or a 0 (false)</param>
		/// <param name="jtagDrivers">Collection of pins act as the drivers from the JTAG buffer</param>
		private void DriveIctTestValueFromJtag(int testNo, bool value, HashSet<IActivePin> jtagDrivers)
		{
			foreach (IActivePin pin in jtagDrivers)
			{
				RTNet net = pin.Net;
				// Power, ground and disconnected nets are never driven from JTAG.
				if (net.IsPowerGround || net.Category == NetCategory.Disconnected)
				{
					continue;
				}

				m_core.SetNetOutput(net, (value ? DriveValue.Drive1 : DriveValue.Drive0), m_mode);

				if (pin.IsTristateOutputPin)
				{
					pin.SetEnable(true);
				}

				net.ConnTest[m_mode].IctTestData.Add(testNo, new CTStepData(testNo,
					(value ? CTNetDrive.DriveHigh : CTNetDrive.DriveLow)));
				net.ConnTest[m_mode].IctTestData[testNo].FaultDisproven = true;

				pin.ConnTest[m_mode].IctTestData.Add(testNo, new CTStepData(testNo,
					(value ? CTNetDrive.DriveHigh : CTNetDrive.DriveLow)));
			}

			// Only the chain is scanned here; external hardware is updated separately.
			m_core.Chain.ScanForced();
		}

		/// <summary>
		/// Finds all nets which have full input and output pin coverage. These are likely to be
		/// fully JTAG controllable.
		/// </summary>
		/// <returns>Collection of simple nets with full JTAG coverage.</returns>
		internal IEnumerable<RTNetBase> GetFullFuncNetsForIctTests(List<IExternalHardware> avoidMachines)
		{
			var resultNets = new HashSet<RTNetBase>();

			foreach (RTBoard board in m_core.Chain.Circuit.Boards)
			{
				if (!board.IsExternalHardware || avoidMachines.Contains(board.ExternalHardware))
				{
					continue;
				}

				foreach (RTSimpleNet int_net in board.Nets.Values)
				{
					// Nets that are untouchable, constant, disconnected, power or ground, or that
					// have no data for this mode are excluded. The null check must stay last
					// because ConnTest is indexed only after the other checks have passed.
					if (int_net.SuperNet.DontTouch ||
						(int_net.SuperNet.ConstantValue != DriveValue.Undefined) ||
						(int_net.SuperNet.Category == NetCategory.Disconnected) ||
						int_net.SuperNet.IsPowerGround ||
						int_net.SuperNet.ConnTest[m_mode] == null) continue;

					foreach (IActivePin np in int_net.SuperNet.ConnTest[m_mode].ExternalPins)
					{
						if (np.IsInputReady)
						{
							resultNets.Add(np.Net);
						}

					}
				}

			}

			// Nets with any input-ready chain pin that passes the core eligibility check are also
			// included, so the set combines tester-observable nets and JTAG-observable nets
			// without duplicates.
			foreach (RTComponent comp in m_core.Chain.ComponentScanOrder)
			{
				foreach (RTPin pin in comp.Pins)
				{
					if (!pin.IsInputReady) continue;

					RTNet net = pin.Net;

					if (m_core.NetIsEligible(net, true))
					{
						resultNets.Add(net);
					}
				}
			}

			return resultNets;
		}

		/// <summary>
		/// Reads in all the ICT test data from the JTAG pins relevant to the ICT test step.
		/// </summary>
		/// <param name="testNo">The ICT test number</param>
		/// <param name="nets">The nets to be examined</param>
		/// <param name="readOnIctPins">Enables reading on the ICT pin. This flag is used when testing the jtag
		/// buffer and JTAG pins so that all readings on the ICT pins do not overwrite the intended useful data</param>
		/// <param name="ictPinGroup"></param>
		private void ReadIctTestValuesFromRelevantPinType(int testNo, IEnumerable<RTNetBase> nets, bool readOnIctPins, HashSet<IActivePin> ictPinGroup)
		{
			if (!readOnIctPins)
			{
				m_core.Chain.ScanForced();
			}

			foreach (var net in nets)
			{
				var data = net.ConnTest[m_mode].IctTestData;
				CTStepData stepData;

				if (data.ContainsKey(testNo))
				{
					stepData = data[testNo];
				}
				else
				{
					// Nets not driven in this step get a Never entry, so later checks can index
					// every step without missing keys.
					stepData = new CTStepData(testNo, CTNetDrive.Never);
					stepData.FaultDisproven = true;
					data.Add(testNo, stepData);
				}

				bool high = false;
				bool low = false;

				foreach (IActivePin pin in net.ConnTest[m_mode].ActivePins)
				{
					CTStepData pinStepData = null;

					if (!pin.IsInputReady && !(pin.IsSelfMonitoringOutput && pin.IsOutputReady)) continue;

					// The JTAG path scans once above and then reads JTAG-side pins. The ICT path
					// reads only the limited-concurrency pins that are in ictPinGroup, so tester
					// readings do not overwrite JTAG data.
					if (!readOnIctPins)
					{
						// Read if it's not a limited concurrency pin or this is a full scan (e.g. buffer test scan)
						bool val;
						// ReadPin returning false is treated as a successful read.
						// Limited-concurrency pins are skipped here because they are read
						// separately in the readOnIctPins pass.
						if (!pin.IsLimitedConcurrencyPin && !m_core.ReadPin(pin, out val))
						{
							// Update additional pins that are scrossing circuit nets (e.g. connected as part of a bus)
							// against the ICT test data
							if (!pin.ConnTest[m_mode].IctTestData.ContainsKey(testNo))
							{
								pinStepData = new CTStepData(testNo, (val ? CTValue.High : CTValue.Low));
								// Read value also confirms these pins are not at fault e.g. not contributing to an open
								pinStepData.FaultDisproven = true;
								pin.ConnTest[m_mode].IctTestData.Add(testNo, pinStepData);
							}
							else
							{
								pinStepData = pin.ConnTest[m_mode].IctTestData[testNo];
								pinStepData.ReadVal = (val ? CTValue.High : CTValue.Low);
								// Read value also confirms these pins are not at fault e.g. not contributing to an open
								pinStepData.FaultDisproven = true;
							}
						}
					}
					else
					{
						if (!pin.IsLimitedConcurrencyPin)
						{
							continue;
						}

						bool contains = false;

						foreach (IActivePin activePin in ictPinGroup)
						{
							if (activePin == pin)
							{
								contains = true;
								break;
							}
						}

						if (!contains)
						{
							continue;
						}

						bool val;
						if (!m_core.ReadPin(pin, out val))
						{
							// Update additional pins that are scrossing circuit nets (e.g. connected as part of a bus)
							// against the ICT test data
							if (!pin.ConnTest[m_mode].IctTestData.ContainsKey(testNo))
							{
								pinStepData = new CTStepData(testNo, (val ? CTValue.High : CTValue.Low));
								pin.ConnTest[m_mode].IctTestData.Add(testNo, pinStepData);
							}
							else
							{
								pin.ConnTest[m_mode].IctTestData[testNo].ReadVal = (val ? CTValue.High : CTValue.Low);
							}
						}
					}

					// Only the JTAG pass sets pinStepData, so the net-level value is combined only
					// from those reads. A mix of high and low readings gives Dontknow, and with no
					// readings the net value is left unchanged.
					if (pinStepData != null)
					{
						if (pinStepData.ReadVal == CTValue.Low)
						{
							low = true;
						}
						else if (pinStepData.ReadVal == CTValue.High)
						{
							high = true;
						}
					}
				}

				if (low && !high)
				{
					stepData.ReadVal = CTValue.Low;
				}
				else if (high && !low)
				{
					stepData.ReadVal = CTValue.High;
				}
				else if (high & low)
				{
					stepData.ReadVal = CTValue.Dontknow;
				}
			}
		}

		/// <summary>
		/// Runs new connectivity tests controlled by an external tester through an ICT test fixture.
		/// </summary>
		/// <param name="errorList"></param>
		public void RunIctInteractionTests(CTErrorList errorList)
		{
			int testNo = 0;
			m_mode = CTMode.IctBasicConnectivity;

			//*** Stage 1 - Find all Nets that are IO capable and have a connection to ICT tester
			HashSet<IActivePin> ictIOPins = GetIctPins();

			// With no tester I/O pins there is nothing to test, so the method returns before the
			// safe bitstream is loaded.
			if (ictIOPins.Count == 0) { return; }

			m_core.Chain.SafeBitstream();

			// Remove any pins which connect to the board line through to a buffer net, we
			// test this line more comprehensively later on.
			var bufferPins = new HashSet<IActivePin>();
			// Pins are collected first and removed afterwards because a HashSet must not change
			// while it is being enumerated.
			foreach (var pin in ictIOPins)
			{
				if (m_core.BufferNets.Contains(pin.Net))
				{
					bufferPins.Add(pin);
				}
			}
			foreach (var pin in bufferPins)
			{
				ictIOPins.Remove(pin);
			}

			if (ictIOPins.Count == 0) { return; }

			var listOfTestGroups = new List<HashSet<IActivePin>>();

			// add retouch data here
			foreach (RTBoard board in m_core.Chain.Circuit.Boards)
			{
				// Only tester boards other than CicTester are split into drive groups.
				if (!board.IsExternalHardware || (board.Type == BoardType.CicTester)) continue;

				var currentConstDriverSplit = new Dictionary<IActivePin, DriveValue>();

				foreach (IActivePin pin in m_core.ExternalHwConstNetDrivers)
				{
					// only know how to handle constant pins that are limited concurrencyu pins.
					if ((pin.Component.Board == board) && (pin.IsLimitedConcurrencyPin))
					{
						currentConstDriverSplit.Add(pin, pin.Net.ConstantValue);
					}
				}

				// retouch splits the set of pins into multple mutually exclusive sets.
				listOfTestGroups.AddRange(board.ExternalHardware.SplitIntoSimultaneousDriveSets(ictIOPins, currentConstDriverSplit));
			}

			if (listOfTestGroups.Count == 0)
			{
				return;
			}

			//*** Stage 2 - Drive nets through the ICT Tester, read nets back through ICT tester
			//*** and determine results.
			var ictInteractionNets = GetFullFuncNetsForIctTests(m_core.ExternalIctMachines);

			// This is the largest retouch count among the external boards in use, and 0 disables
			// retouching.
			int triesForRetouch = GetRetouchTries();

			// here we iterate over each group in turn
			foreach (var group in listOfTestGroups)
			{
				List<RTNetBase> possOpenNets;
				bool errorFound;

				IctInteractionTestCore(testNo, m_mode, ictInteractionNets, group, out possOpenNets, out errorFound);

				// basic interaction test finds net shorts, then runs the diagnostics
				if (errorFound)
				{
					List<RTNetBase> openNets;
					DiagnoseIctTestError(errorList, ictInteractionNets, group, possOpenNets, group, ref testNo, false, out openNets);

					var allOpenNets = new HashSet<RTNetBase>(openNets);

					if (allOpenNets.Any())
					{
						for (int i = 0; i < triesForRetouch; i++)
						{
							SwitchOffNonConstDrivingProbes(group);
							UpdateExternalHardwareOnly();

							// The retouch pass skips ahead four step numbers so that its readings
							// get fresh keys. IctTestData.Add would throw if a step number were
							// reused.
							testNo += 4;

							ReContactNonConstProbes(group);

							IctInteractionTestCore(testNo, m_mode, ictInteractionNets, group, out possOpenNets, out errorFound);

							if (errorFound)
							{
								DiagnoseIctTestError(errorList, ictInteractionNets, group, possOpenNets, group, ref testNo, false, out openNets);

								if (openNets.Any())
								{
									allOpenNets.AddRange(openNets);
								}
							}

							// Once a retouch pass finds no open, every open recorded for this
							// group, including those from earlier passes, is treated as a probe
							// contact problem and removed from the error list.
							if (!errorFound || !openNets.Any())
							{
								errorList.RemoveAll(item => item.ErrorType == CTErrorType.Open && allOpenNets.Contains(item.Net));
								break;
							}
						}
					}
				}

				// Advance past the last window used before the JTAG buffer test, which starts at
				// the current testNo and writes new entries for those steps.
				testNo += 4;
				SwitchOffNonConstDrivingProbes(group);
				UpdateExternalHardwareOnly();

				// Test JTAG buffer nets to ICT machine and JTAG outputs to ICT machine
				TestJtagBufferAndOutputsToIctMachine(errorList, ref testNo, group);
			}

			// Test any buffers or JTAG outputs which are connected to ICT hardware we could drive through the ICT fixture..
			if (bufferPins.Count > 0)
			{
				var listOfBufferTestGroups = new List<HashSet<IActivePin>>();
				// The first buffer pin's board is taken as the board for all buffer pins, so it is
				// assumed that they all share one fixture.
				IActivePin bufferPin = null;

				foreach (var pin in bufferPins)
				{
					bufferPin = pin;
					break;
				}

				var currentConstDriverSplit = new Dictionary<IActivePin, DriveValue>();

				foreach (IActivePin pin in m_core.ExternalHwConstNetDrivers)
				{
					// only know how to handle constant pins that are limited concurrencyu pins.
					if ((pin.Component.Board == bufferPin.Component.Board) && (pin.IsLimitedConcurrencyPin))
					{
						currentConstDriverSplit.Add(pin, pin.Net.ConstantValue);
					}
				}

				// retouch splits the set of pins into multple mutually exclusive sets.
				listOfBufferTestGroups.AddRange(bufferPin.Component.Board.ExternalHardware.SplitIntoSimultaneousDriveSets(bufferPins, currentConstDriverSplit));

				foreach (var driverSet in listOfBufferTestGroups)
				{
					bufferPin.Component.Board.ExternalHardware.PositionProbes(driverSet);

					TestJtagBufferAndOutputsToIctMachine(errorList, ref testNo, driverSet);
				}
			}

			NumIctBasicTests = testNo;
		}
		internal int NumIctBasicTests { get; private set; }

		/// <summary>
		/// Some external hardware drivers are constant but require scanning before
		/// they are active. This method quickly updates external hardware without affecting
		/// the JTAG driven pins
		/// </summary>
		private void UpdateExternalHardwareOnly()
		{
			foreach (IExternalHardware machine in m_core.ExternalIctMachines)
			{
				// This cast assumes every ICT machine is an ExternalHardwareStateMachine; any
				// other type would throw here.
				ExternalHardwareStateMachine ictMachine = (ExternalHardwareStateMachine)machine;
				ictMachine.PreloadData();
				ictMachine.ApplyChanges();
			}
		}

		/// <summary>
		/// There is a risk that we want to use the same ICT Hardware for two purposes, constant driving and 
		/// net driving. In this case ensure that we reconnect and move constant drivers up to a new logical location
		/// for testing.
		/// </summary>
		/// <param name="testGroup"></param>
		private static void SwitchOffNonConstDrivingProbes(HashSet<IActivePin> testGroup)
		{
			foreach (IActivePin pin in testGroup)
			{
				if (!pin.Net.IsConstantNet)
				{
					pin.SetEnable(false);
				}
			}
		}

		private void IctInteractionTestCore(int testNo, CTMode mode, IEnumerable<RTNetBase> nets, HashSet<IActivePin> testGroup, out List<RTNetBase> possShortNets, out bool errFound)
		{
			// Four steps alternate 0,1,0,1 on the buffer nets and the tester drivers together. Two
			// full cycles are needed so that DetectIctTestErrors can tell a net that follows the
			// drive from one that is stuck.
			for (int i = 0; i < 4; i++)
			{
				m_core.SetBufNets((i % 2 > 0) ? DriveValue.Drive1 : DriveValue.Drive0, mode);
				DriveIctTestValueFromIct(testNo + i, ((i % 2 > 0) ? true : false), testGroup);
				ReadIctTestValuesFromRelevantPinType(testNo + i, nets, false, testGroup);
			}

			possShortNets = new List<RTNetBase>();
			bool inverted;

			// errFound is true if any nets were found wit hfaults. 
			errFound = DetectIctTestErrors(nets, testGroup, testNo, possShortNets, out inverted);
		}

		private void ReContactNonConstProbes(HashSet<IActivePin> driverPins)
		{
			// lift the non const pins
			var nonConstPins = new List<IActivePin>();

			foreach (IActivePin pin in driverPins)
			{
				// Every net without a constant level counts as non-constant, including nets with
				// an Undefined constant value.
				if ((pin.Net.ConstantValue != DriveValue.Drive1) && (pin.Net.ConstantValue != DriveValue.Drive0))
				{
					nonConstPins.Add(pin);
				}
			}

			// All probes are lifted before any are lowered, so no probe touches down while another
			// is still moving.
			foreach (IExternalPin pin in nonConstPins.OfType<IExternalPin>())
			{
				pin.LiftProbe(true);
			}

			foreach (IExternalPin pin in nonConstPins.OfType<IExternalPin>())
			{
				pin.LiftProbe(false);
			}
		}

		/// <summary>
		/// Detect how nets have failed. Tests for divergence 
		/// </summary>
		/// <param name="netsToTest"></param>
		/// <param name="drivers"></param>
		/// <param name="testStart"></param>
		/// <param name="possShortNets"></param>
		/// <param name="inverted"></param>
		/// <returns></returns>
		private bool DetectIctTestErrors(IEnumerable<RTNetBase> netsToTest, IEnumerable<IActivePin> drivers, int testStart, List<RTNetBase> possShortNets, out bool inverted)
		{
			bool foundErrors = false;

			// This stuff is used for looking at Open Nets.
			var orignetsToTest = new List<RTNetBase>(netsToTest);
			inverted = false;

			foreach (var net in orignetsToTest)
			{
				bool driven = false;

				foreach (IActivePin pin in drivers)
				{
					if (pin.Net == net)
					{
						driven = true;
						break;
					}
				}

				// nets which are not driven by the tester should read back all 0s or all 1s, therefore if
				// it reads back something different the net is driving something else! 
				bool updateHigh = true;
				bool updateLow = true;

				var data = net.ConnTest[m_mode].IctTestData;
				// Each step in a four-step window alternates low, high, low, high: odd offsets
				// expect High and even offsets expect Low. For example, with testStart 8, steps 8
				// and 10 expect Low and steps 9 and 11 expect High.
				for (int i = testStart; i < testStart + 4; i++)
				{
					if (driven)
					{
						// If the net is driven, neither short flag can survive, so a driven net is
						// only ever marked Open and never PossibleShort.
						updateHigh = updateLow = false;

						CTValue dval = (i % 2 > 0) ? CTValue.High : CTValue.Low;

						// Dontcare readings are tolerated on driven nets, so a step that was never
						// read does not count as an open.
						if (data[i].ReadVal != dval && data[i].ReadVal != CTValue.Dontcare)
						{
							data[i].ErrorType |= CTErrorType.Open; //net stuck low or high
							foundErrors = true;
						}
					}
					else
					{
						CTValue dval = (i % 2 > 0) ? CTValue.High : CTValue.Low;

						if (data[i].ReadVal != dval)
						{
							updateHigh = false;
						}
						else
						{
							updateLow = false;
						}
					}
				}

				// either net always goes up or always goes down, we need clarification!
				if ((updateHigh | updateLow))
				{
					possShortNets.Add(net);

					// This assumes steps testStart to testStart+3 already exist for the net.
					// ReadIctTestValuesFromRelevantPinType creates any missing step entries, so
					// reads must always run before this check.
					for (int i = testStart; i < testStart + 4; i++)
					{
						data[i].ErrorType |= CTErrorType.PossibleShort;
						data[i].FaultDisproven = false;
					}

					foundErrors = true;

					// updateLow means the undriven net followed the drive pattern exactly, which
					// the caller records as a polarity error rather than a plain short. This
					// covers the inverted short case.
					if (updateLow)
					{
						inverted = true;
					}
				}
			}

			return foundErrors; // something went awry
		}
		private void DiagnoseIctTestError(CTErrorList errors, IEnumerable<RTNetBase> nets, HashSet<IActivePin> ictIOPins,
			List<RTNetBase> possShortNets, IEnumerable<IActivePin> driverPins, ref int testNo, bool jtagDriving, out List<RTNetBase> openNets)
		{
			openNets = new List<RTNetBase>();

			foreach (RTNetBase net in nets)
			{
				// Only the first open step per net is recorded, and each net enters openNets at
				// most once per call.
				for (int i = testNo; i < testNo + 4; i++)
				{
					CTStepData netCTData = net.ConnTest[m_mode].IctTestData[i];

					if ((netCTData.ErrorType & CTErrorType.Open) == CTErrorType.Open)
					{
						openNets.Add(net);

						netCTData.FaultDisproven = false;

						var errorInfo = new CTErrorInfo
						{
							Net = net,
							ErrorType = CTErrorType.Open,
							ErrorFoundMode = m_mode,
							IctTestError = true
						};

						errors.AddIfNotDuplicate(errorInfo);

						break;
					}
				}
			}

			foreach (RTNetBase net in possShortNets)
			{
				// This must be reset for each net, otherwise the bisection for later nets would be
				// skipped.
				bool found = false; //*** don't move this outside of foreach loop

				// set driving pins first time around to all the pins. (initial not null condition)
				var driversToTry = new HashSet<IActivePin>();
				var otherDriversToTry = new HashSet<IActivePin>();

				var workingSetOfDrivePins = new List<IActivePin>(driverPins);

				bool isError1Bit = false;

				while (!found)
				{
					// This is a binary search for the single driver that disturbs this net. The
					// working set is halved each round. It ends when one driver is left, which is
					// recorded as a short or a polarity error, or when neither half reproduces the
					// fault, which ends the search with nothing recorded.
					SplitDriverPins(workingSetOfDrivePins, driversToTry, otherDriversToTry);

					var nextGroupInvolvedNets = new List<RTNetBase>();
					// Only the suspect net is re-checked, so the short flags and the inverted
					// result reflect this net alone.
					var nextGroup = new List<RTNetBase>(net.Singleton());

					// Each bisection round uses a new four-step window for the first half of the
					// drivers, and the step at the start of the next block skips another four for
					// the other half. The window numbers therefore grow by eight per round, and
					// testNo is passed by ref so the caller does not reuse them.
					testNo += 4;
					bool singleBitFound = false;

					if (driversToTry.Count > 0)
					{
						for (int i = 0; i < 4; i++)
						{
							if (jtagDriving)
							{
								DriveIctTestValueFromJtag(testNo + i, ((i % 2 > 0) ? true : false), driversToTry);
							}
							else
							{
								DriveIctTestValueFromIct(testNo + i, (i % 2 > 0), driversToTry);
							}

							ReadIctTestValuesFromRelevantPinType(testNo + i, possShortNets, jtagDriving, jtagDriving ? ictIOPins : driversToTry);
						}

						singleBitFound = DetectIctTestErrors(nextGroup, driversToTry, testNo, nextGroupInvolvedNets, out isError1Bit);
					}

					if (!singleBitFound)
					{
						testNo += 4;
						// If no problem found with the "to try" group try the opposing drivers
						if (otherDriversToTry.Count > 0)
						{
							for (int i = 0; i < 4; i++)
							{
								if (jtagDriving)
								{
									DriveIctTestValueFromJtag(testNo + i, ((i % 2 > 0) ? true : false), otherDriversToTry);
								}
								else
								{
									DriveIctTestValueFromIct(testNo + i, (i % 2 > 0), otherDriversToTry);
								}

								ReadIctTestValuesFromRelevantPinType(testNo + i, possShortNets, jtagDriving, jtagDriving ? ictIOPins : otherDriversToTry);
							}

							var result = DetectIctTestErrors(nextGroup, otherDriversToTry, testNo, nextGroupInvolvedNets, out isError1Bit);

							if (result)
							{
								// switch around and try again on the next iteration
								workingSetOfDrivePins = new List<IActivePin>(otherDriversToTry);
							}
							else
							{
								// this will terminate the loop - no progress has been made past here
								workingSetOfDrivePins = null;
							}
						}
						else
						{
							workingSetOfDrivePins = null;
						}
					}
					else
					{
						// The fault followed the first half, so the search narrows to that half.
						workingSetOfDrivePins = new List<IActivePin>(driversToTry);
					}

					// An empty or null working set ends the search without recording a short for
					// this net.
					if ((workingSetOfDrivePins == null) || (workingSetOfDrivePins.Count == 0))
					{
						found = true;
					}
					else if (workingSetOfDrivePins.Count == 1)
					{
						var errorInfo = new CTErrorInfo();

						if (!isError1Bit)
						{
							errorInfo.ErrorType = CTErrorType.Short;
						}
						else
						{
							errorInfo.ErrorType = CTErrorType.Polarity;
						}

						errorInfo.Net = net;
						errorInfo.ShortNets = new List<RTNetBase> {net};
						errorInfo.ShortNets.Add(workingSetOfDrivePins[0].Net);
						errorInfo.IctTestError = true;

						errors.AddIfNotDuplicate(errorInfo);

						found = true;
					}
				}
			}
		}

		private void SplitDriverPins(List<IActivePin> origList, HashSet<IActivePin> firstHalf, HashSet<IActivePin> secondHalf)
		{
			var origListCopy = new List<IActivePin>();
			origListCopy.AddRange(origList);

			firstHalf.Clear();
			secondHalf.Clear();

			int num = origListCopy.Count;

			for (int i = 0; i < num; i++)
			{
				// With an odd count the second half gets the extra pin. For example, 5 pins split
				// into 2 and 3, and 1 pin splits into 0 and 1, so the first half is then empty.
				if (i < num / 2)
				{
					firstHalf.Add(origListCopy[i]);
				}
				else
				{
					secondHalf.Add(origListCopy[i]);
				}
			}
		}

		private void TestJtagBufferAndOutputsToIctMachine(CTErrorList errorList, ref int testNo, HashSet<IActivePin> ictIOPins)
		{
			var jtagNets = new HashSet<IActivePin>();

			foreach (RTNetBase net in m_core.OutputOnlyAndBufferJtagNets)
			{
				// There is one default driver per output-only or buffer JTAG net. Duplicate
				// drivers collapse in the set.
				jtagNets.Add(net.ConnTest[m_mode].DefaultDriver);
			}

			if (jtagNets.Count == 0)
			{
				return;
			}

			var missingCompleteJtagNets = new List<RTNetBase>();

			foreach (IActivePin pin in ictIOPins)
			{
				missingCompleteJtagNets.Add(pin.Net);
			}

			for (int i = 0; i < 4; i++)
			{
				DriveIctTestValueFromJtag(testNo + i, ((i % 2 > 0) ? true : false), jtagNets);

				// read all external pins 
				ReadIctTestValuesFromRelevantPinType(testNo + i, missingCompleteJtagNets, true, ictIOPins);
			}

			//*** Diagnose JTAG net analysis
			var shortNets = new List<RTNetBase>();

			// Here the JTAG drivers are compared against the tester-side nets, so a tester net
			// that tracks a JTAG pattern shows that the two are connected.
			bool foundErrors = DetectIctTestErrors(missingCompleteJtagNets, jtagNets, testNo, shortNets, out _);

			if (foundErrors)
			{
				DiagnoseIctTestError(errorList, missingCompleteJtagNets, ictIOPins, shortNets, jtagNets, ref testNo, true, out _);
			}

			testNo += 4;

			// remove jtag drivers
			foreach (IActivePin pin in jtagNets)
			{
				// Only tristate outputs can be released; other JTAG outputs keep driving until the
				// next safe state.
				if (pin.IsTristateOutputPin)
				{
					pin.SetEnable(false);
				}
			}

			m_core.Chain.ScanForced();
		}
		#endregion

		#region Logic Connectivity Tests
		internal int NumIctIndependentLogicTests { get; private set; }
		internal int NumIctLinkedLogicTests { get; private set; }
		public void RunIctLogicTests(CTErrorList errorList)
		{
			// The mode is restored afterwards because each logic test sets its own mode and the
			// caller's mode must survive.
			CTMode previousMode = m_mode;

			if (m_core.ExternalDrivenIndependentBlocks.Count > 0)
			{
				m_mode = CTMode.IctIndependenctLogic;
				TestIctIndependentLogic(errorList);
			}

			if (m_core.LinkedIctDrivenBlockGroups.Count > 0)
			{
				m_mode = CTMode.IctSpecialLinkedIndependentLogic;
				TestIctLinkedLogic(errorList);
			}

			m_mode = previousMode;
		}

		private void TestIctIndependentLogic(CTErrorList errorList)
		{
			int testNo = 0;

			IctLogicSetupInitialStateAndConstantOutputs();

			foreach (var block in m_core.ExternalDrivenIndependentBlocks)
			{
				//*** Stage 1 - Determine and initalise driver states
				HashSet<IActivePin> utilisedDrivers = null;

				bool ictDriveable = CheckIfBlockIctDriveable(block, out RTBoard board, out HashSet<IActivePin> testGroup);

				if (ictDriveable)
				{
					// Retouch stuff here
					var ictdrives = new Dictionary<IActivePin, DriveValue>();

					foreach (IActivePin pin in m_core.ExternalHwConstNetDrivers)
					{
						if ((pin.Component.Board == board) && (pin.IsLimitedConcurrencyPin))
						{
							ictdrives.Add(pin, pin.Net.ConstantValue);
						}
					}

					var retouchList = new List<HashSet<IActivePin>>(board.ExternalHardware.SplitIntoSimultaneousDriveSets(testGroup, ictdrives));

					// A block is tested only if all its tester pins can be driven in a single
					// probe placement. An empty test group still yields one set, so retouchList[0]
					// is assumed to exist.
					if (testGroup.Count == 0 || ((retouchList.Count == 1) && retouchList[0].Count == testGroup.Count))
					{
						utilisedDrivers = retouchList[0];

						//*** Stage 2 - Configure all difference possible run states of this network
						block.ClearTemporaryConstraints();
						// The first row selects the first valid truth-table row, and each later
						// row walks from the currently selected one, so the row order depends on
						// the state of the block.
						int numRows = block.ConstrainedNumTTRows;

						for (int index = 0; index < numRows; index++)
						{
							if (index == 0)
							{
								block.SetNthValidTTValue(0);
							}
							else
							{
								block.WalkNextTTValue(block.CurrentlySelectedRowIndex);
							}

							//*** Stage 3 - Set the IC's state up correctly on the loop back network and read the results
							SetIctControlledBlockValuesOntoNets(block, testNo + index);

							if (!m_core.GenerateOnly)
							{
								// The double scan lets constant external drivers, which need a
								// scan before they become active, take effect before the values
								// are read.
								m_core.ScanForcedAndUpdateExternalHardware();
								m_core.ScanForcedAndUpdateExternalHardware();
							}

							// The JTAG pass runs first, then the tester pass. In the tester pass
							// only the utilised drivers are read, so the two sources do not
							// overwrite each other.
							ReadIctTestValuesFromRelevantPinType(testNo + index, m_core.AllActiveNets, false, utilisedDrivers);
							ReadIctTestValuesFromRelevantPinType(testNo + index, m_core.AllActiveNets, true, utilisedDrivers);
						}

						var possShorts = new MultiValueDictionary<RTNet, RTNetBase>();

						bool errorFound = DetectIctLogicFaults(block, testNo, numRows, possShorts);

						if (errorFound)
						{
							DiagnoseIctLogicFaults(errorList, block, testNo, numRows, possShorts);
						}

						// Each block uses numRows consecutive step numbers.
						testNo += numRows;

						SwitchOffExternalOutputs(utilisedDrivers, null);
					}
				}
			}

			NumIctIndependentLogicTests = testNo;
		}

		private void TestIctLinkedLogic(CTErrorList errorList)
		{
			int testNo = 0;

			IctLogicSetupInitialStateAndConstantOutputs();

			foreach (var blockGroup in m_core.LinkedIctDrivenBlockGroups)
			{
				// Find a group of linked nets
				var linkedNets = m_core.GetLogicLinkNets(blockGroup);

				//find no jtag connected nets. These rely on the external hardware being free for constrol. 
				// The related pins are added to partialCoverageComponents.
				var partialCoveredNets = new Dictionary<RTNet, IActivePin>();

				foreach (RTNet linkedNet in linkedNets)
				{
					IActivePin netPin = null;

					if (linkedNet.ConnTest[m_mode].JtagPins.Count == 0)
					{
						// allLimited is actually true when any external pin is not
						// limited-concurrency. Such nets are excluded, so only nets reached solely
						// through limited-concurrency pins use the last such pin as their driver.
						bool allLimited = false;

						foreach (IActivePin pin in linkedNet.ConnTest[m_mode].ExternalPins)
						{
							if (!pin.IsLimitedConcurrencyPin)
							{
								allLimited = true;
							}
							else
							{
								netPin = pin;
							}
						}

						if (!allLimited && (netPin != null))
						{
							partialCoveredNets.Add(linkedNet, netPin);
						}
					}
				}

				// array has room for one defaultnodestate for every single linked net. 
				var outputStates = Enumerable.Repeat(DriveValue.DontCare, linkedNets.Count).ToArray();

				foreach (var block in blockGroup)
				{
					//*** Stage 1 - Determine and initalise driver states
					bool ictDriveable = CheckIfBlockIctDriveable(block, out RTBoard board, out HashSet<IActivePin> testGroup);

					if (ictDriveable)
					{
						// Add the default external pins for each connected but not JTAG driveable Net
						foreach (RTNet net in partialCoveredNets.Keys)
						{
							testGroup.Add(partialCoveredNets[net]);
						}

						var retouchList = new List<HashSet<IActivePin>>();

						if (board != null)
						{
							var ictdrives = new Dictionary<IActivePin, DriveValue>();

							foreach (IActivePin pin in m_core.ExternalHwConstNetDrivers)
							{
								if ((pin.Component.Board == board) && (pin.IsLimitedConcurrencyPin))
								{
									ictdrives.Add(pin, pin.Net.ConstantValue);
								}
							}

							retouchList.AddRange(board.ExternalHardware.SplitIntoSimultaneousDriveSets(testGroup, ictdrives));

							// The block is skipped when its pins, including the added
							// partial-coverage pins, need more than one probe placement.
							if (testGroup.Count > 0 && (retouchList.Count != 1 || retouchList[0].Count != testGroup.Count))
							{
								continue;
							}
						}

						//*** Stage 2 - Configure all difference possible run states of this network
						block.ClearTemporaryConstraints();
						int numRows = block.ConstrainedNumTTRows;

						for (int index = 0; index < numRows; index++)
						{
							var toUpdateLinks = new Dictionary<RTNet, DriveValue>();

							if (index == 0)
							{
								block.SetNthValidTTValue(0);
							}
							else
							{
								block.WalkNextTTValue(block.CurrentlySelectedRowIndex);
							}

							//*** Stage 3 - Set the IC's state up correctly on the loop back network and read the results
							SetIctControlledBlockValuesOntoNets(block, testNo + index);

							//Keeps track of the thing we are actually driving -> if they are different for walknexttt, we have to update.
							foreach (RTLogicBlockNode node in block.Nodes)
							{
								if (linkedNets.Contains(node.RelevantNet))
								{
									int linkedIndex = linkedNets.IndexOf(node.RelevantNet);
									TTPinVal netState = block.CurrentNodeStates[node.NodeIndex];

									// Any state other than ConstHigh or ActiveHigh is driven as 0,
									// including inactive and unknown states.
									var val = (netState == TTPinVal.ConstHigh) || (netState == TTPinVal.ActiveHigh) ? DriveValue.Drive1 : DriveValue.Drive0;

									if (outputStates[linkedIndex] != val)
									{
										outputStates[linkedIndex] = val;

										if (!toUpdateLinks.ContainsKey(node.RelevantNet))
										{
											toUpdateLinks.Add(node.RelevantNet, val);
										}
										else
										{
											toUpdateLinks[node.RelevantNet] = val;
										}
									}
								}
							}

							//*** Stage 4 - Set the missing links, references to internal net drivers and JTAG mains
							IctPartialSetLinkBlocks(toUpdateLinks, block, testNo + index);

							if (!m_core.GenerateOnly)
							{
								m_core.ScanForcedAndUpdateExternalHardware();

								// Read without scan to avoid extends readings on pins having being observed by existing scans.
								if (retouchList.Count > 0)
								{
									ReadIctTestValuesFromRelevantPinType(testNo + index, m_core.AllActiveNets, false, retouchList[0]);
									ReadIctTestValuesFromRelevantPinType(testNo + index, m_core.AllActiveNets, true, retouchList[0]);
								}
								else
								{
									ReadIctTestValuesFromRelevantPinType(testNo + index, m_core.AllActiveNets, false, new HashSet<IActivePin>());
								}
							}
						}

						var possShorts = new MultiValueDictionary<RTNet, RTNetBase>();

						bool errorFound = DetectIctLogicFaults(block, testNo, numRows, possShorts);

						if (errorFound)
						{
							DiagnoseIctLogicFaults(errorList, block, testNo, numRows, possShorts);
						}

						testNo += numRows;

						SwitchOffExternalOutputs(testGroup, partialCoveredNets.Keys);
					}
				}
			}

			NumIctLinkedLogicTests = testNo;
		}

		private bool SetIctControlledBlockValuesOntoNets(RTLogicBlock b, int testNo)
		{
			return m_core.SetBlockValuesOntoNets(b, true, m_mode, testNo, true);
		}

		private void IctPartialSetLinkBlocks(Dictionary<RTNet, DriveValue> updateLinks, RTLogicBlock skippedBlock, int testNo)
		{
			// This logic is to set anything which hasn't been driven by the external ICT hardware
			var toBeSet = new HashSet<RTLogicBlock>();

			// clear out all the temporary constraints going in, as we are in the middle of testing this network.
			foreach (RTNet net in updateLinks.Keys)
			{
				foreach (RTLogicBlock block in net.LogicBlocks)
				{
					if (block != skippedBlock )
					{
						toBeSet.Add(block);
						block.ClearTemporaryConstraints();

					}
				}
			}

			// set external hardware driven pins back to how we need them.
			foreach (RTNet net in updateLinks.Keys)
			{
				foreach (RTLogicBlock block in net.LogicBlocks)
				{
					if (block != skippedBlock)
					{
						block.AddConstraint(new RTLogicConstraint(block.GetRTNode(net), updateLinks[net], false, false, new FileLocation()), true);
					}
				}
			}

			// let the temporary constraint solver handle the rest of the actual connection test behaviour (driven by internal states)
			foreach (RTLogicBlock block in toBeSet)
			{
				block.PickDefaultState();

				// some previoulsy jtag driven nets should remain driven.
				if (BlockIsJtagDriveableApartFromLinkednodes(block, new List<RTNet>(updateLinks.Keys)))
				{
					// false as it would stomp on the driven linkednodes
					m_core.SetBlockValuesOntoNets(block, false, m_mode, testNo, true);
				}
			}
		}

		// diagnose whether the block will still lead to desired outputs based upon the disproven faults on a net list
		private bool BlockIsJtagDriveableApartFromLinkednodes(RTLogicBlock blk, List<RTNet> links)
		{
			foreach (RTLogicBlockNode node in blk.Nodes)
			{
				if (links.Contains(node.RelevantNet))
					continue;

				if (blk.CurrentNodeStates[node.NodeIndex].IsInput())
				{
					if (!node.RelevantNet.IsJtagNet)
					{
						// it can't jtag drive
						return false;
					}
					else
					{
						// Only the first net driver is examined. A pin driver that is not a chain
						// pin makes the block undriveable.
						if (node.RelevantNet.NetDrivers.Count > 0 && node.RelevantNet.NetDrivers[0].IsPin)
						{
							if (!(node.RelevantNet.NetDrivers[0].Pin is RTPin))
							{
								return false;
							}
						}
					}
				}
			}

			return true;
		}

		private bool DetectIctLogicFaults(RTLogicBlock b, int testNo, int numSteps, MultiValueDictionary<RTNet, RTNetBase> possShorts)
		{
			bool foundFaults = false;

			// test method here, also looking for shortage cases, these are handled at the top
			foreach (RTNetBase net in m_core.AllActiveNets)
			{
				foreach (RTLogicBlockNode node in b.Nodes)
				{
					// This is the 'Good' case for the RTNet, we are heavily driving through the IC Tester.
					if (node.RelevantNet == net)
					{
						for (int i = testNo; i < testNo + numSteps; i++)
						{
							if (net.ConnTest[m_mode].IctTestData.TryGetValue(i, out CTStepData data))
							{
								// Bad case for nets, the tester read back something invalid
								if (data.ReadVal == CTValue.Dontknow ||
									(!data.LogicDriven && (
									 ((data.DrivenVal == CTNetDrive.DriveLow) && (data.ReadVal == CTValue.High)) ||
									 ((data.DrivenVal == CTNetDrive.DriveHigh) && (data.ReadVal == CTValue.Low)))))
								{
									data.ErrorType |= CTErrorType.Open;
									foundFaults = true;
								}

								// Bad case for Nets, a med-strength driver drove a net which predicted undriven (in ICT
								// mode only a net driven by logic can be undriven).
								if (data.LogicDriven)
								{
									if (((data.DrivenVal == CTNetDrive.DriveLow) && ((data.ReadVal == CTValue.High) || (data.ReadVal == CTValue.Dontknow))) ||
										((data.DrivenVal == CTNetDrive.DriveHigh) && ((data.ReadVal == CTValue.Low) || (data.ReadVal == CTValue.Dontknow))))
									{
										data.ErrorType |= CTErrorType.StuckMed;
										foundFaults = true;
									}
								}
							}
						}
					}
					else
					{
						bool foundDrive = false;
						bool allHigh = true;
						bool allLow = true;

						bool oneHigh = false;
						bool oneLow = false;

						//*** The following code is a little confusing as it involves nets we did 
						//*** not attempt to drive with the IC Tester instead these nets were simultaneously
						//*** driven by logic. 
						//*** The following case handles q) interactions with Nets not yet processed by the IC Tester

						for (int i = testNo; i < testNo + numSteps; i++)
						{
							CTValue netData = CTValue.Dontcare;
							if (net.ConnTest[m_mode].IctTestData.TryGetValue(i, out CTStepData data))
							{
								netData = data.ReadVal;
							}

							// Checking stops at the first step with no reading, so later steps are
							// never compared.
							if (netData == CTValue.Dontcare)
							{
								break;
							}

							if (node.RelevantNet.ConnTest[m_mode].IctTestData.TryGetValue(i, out CTStepData linkData))
							{
								if (linkData.DrivenVal != CTNetDrive.Never)
								{
									foundDrive = true;

									if (linkData.DrivenVal == CTNetDrive.DriveHigh)
									{
										oneHigh = true;
									}
									else if (linkData.DrivenVal == CTNetDrive.DriveLow)
									{
										oneLow = true;
									}

									if (((linkData.DrivenVal == CTNetDrive.DriveLow) && (netData == CTValue.High)) ||
										((linkData.DrivenVal == CTNetDrive.DriveHigh) && (netData == CTValue.Low)))
									{
										allHigh = false;
									}
									else
									{
										allLow = false;
									}

									if (linkData.ReadVal != netData)
									{
										allHigh = false;
									}
								}
							}

							// Stop checking the case - it doesn't apply
							if (!allLow && !allHigh)
							{
								break;
							}
						}

						// A possible short needs drive on the node net at both levels, with the
						// other net either following the node's reading every time or always
						// opposing it.
						if (foundDrive && (allLow || allHigh) && oneHigh && oneLow)
						{
							foundFaults = true;

							for (int i = testNo; i < testNo + numSteps; i++)
							{
								if (node.RelevantNet.ConnTest[m_mode].IctTestData.TryGetValue(i, out CTStepData linkData))
								{
									linkData.ErrorType |= CTErrorType.PossibleShort;
								}

								if (net.ConnTest[m_mode].IctTestData.TryGetValue(i, out CTStepData netData))
								{
									netData.ErrorType |= CTErrorType.PossibleShort;
								}
							}

							// The recorded key is the block's node net and the value is the other
							// net. Duplicate pairs are skipped.
							if (!possShorts[node.RelevantNet].Contains(net))
							{
								possShorts.Add(node.RelevantNet, net);
							}
						}
					}
				}
			}

			return foundFaults;
		}

		private void DiagnoseIctLogicFaults(CTErrorList errors, RTLogicBlock b, int testNo, int numSteps, MultiValueDictionary<RTNet, RTNetBase> possShorts)
		{
			foreach (RTLogicBlockNode node in b.Nodes)
			{
				RTNet net = node.RelevantNet;
				var stepData = net.ConnTest[m_mode].IctTestData;

				foreach (int i in stepData.Keys)
				{
					if (stepData[i].ErrorType != CTErrorType.Unknown)
					{
						// Open takes priority, so a net gets at most one Open error per call and
						// its scan stops at that point. StuckMed errors rely on AddIfNotDuplicate
						// to avoid repeats.
						if ((stepData[i].ErrorType & CTErrorType.Open) == CTErrorType.Open)
						{
							var errorInfo = new CTErrorInfo();

							errorInfo.Net = net;
							errorInfo.ErrorType = CTErrorType.Open;
							errorInfo.ErrorFoundMode = m_mode;
							errorInfo.IctTestError = true;

							errors.AddIfNotDuplicate(errorInfo);

							break;
						}
						else if ((stepData[i].ErrorType & CTErrorType.StuckMed) == CTErrorType.StuckMed)
						{
							var errorInfo = new CTErrorInfo();

							errorInfo.Net = net;
							errorInfo.ErrorType = CTErrorType.StuckMed;
							errorInfo.ErrorFoundMode = m_mode;
							errorInfo.IctTestError = true;

							errors.AddIfNotDuplicate(errorInfo);
						}
					}
				}
			}

			// Process the shorts.
			foreach (RTNet driverNet in possShorts.Keys)
			{
				foreach (RTNet mainNet in possShorts[driverNet])
				{
					//Nets can't be short circuited against nodes that are part of the same block!
					bool foundDriverNetOnMainNet = true;

					// A pair is never reported as a short when both nets touch the same block,
					// because their values are linked by logic rather than by a fault.
					if (b.GetRTNode(mainNet) != null)
					{
						foundDriverNetOnMainNet = false;
					}

					foreach (RTLogicBlock block in mainNet.LogicBlocks)
					{
						if (block.GetRTNode(driverNet) != null)
						{
							foundDriverNetOnMainNet = false;
							break;
						}
					}

					if (foundDriverNetOnMainNet)
					{
						var mainNetData = mainNet.ConnTest[m_mode].IctTestData;
						var driverNetData = driverNet.ConnTest[m_mode].IctTestData;

						bool allHigh = true;
						bool allLow = true;

						for (int i = testNo; i < testNo + numSteps; i++)
						{
							// This assumes both nets have entries for every step in the window;
							// otherwise the indexer throws.
							var testStep = mainNetData[i];
							var linkStep = driverNetData[i];

							if (testStep.DrivenVal != CTNetDrive.Never || linkStep.DrivenVal != CTNetDrive.Never)
							{
								if (testStep.ReadVal != linkStep.ReadVal)
								{
									allHigh = false;
								}
								else
								{
									allLow = false;
								}
							}
						}

						if (allLow | allHigh)
						{
							var ictInfo = new CTErrorInfo();

							ictInfo.Net = driverNet;
							ictInfo.ShortNets = new List<RTNetBase>();
							ictInfo.ShortNets.Add(driverNet);
							ictInfo.ShortNets.Add(mainNet);

							ictInfo.ErrorType = CTErrorType.Short;
							ictInfo.ErrorFoundMode = m_mode;
							ictInfo.IctTestError = true;

							errors.AddIfNotDuplicate(ictInfo);
						}
					}
				}
			}
		}

		private void IctLogicSetupInitialStateAndConstantOutputs()
		{
			m_core.Chain.SafeBitstream();

			// set the const netdrivers outputs first
			foreach (IActivePin pin in m_core.ConstNetDrivers)
			{
				pin.Net.ConnTest[m_mode].IctLogicTestConstValue = pin.Net.ConstantValue == DriveValue.Drive1
					? CTNetDrive.DriveHigh
					: CTNetDrive.DriveLow;
			}

			// Set virtual nets to their appropriate values (so they don't affect
			// driveability)
			foreach (RTNetBase virtualNet in m_core.BufferNets)
			{
				CTNetInfo info = virtualNet.ConnTest[m_mode];

				if (virtualNet.IsConstantNet)
				{
					if (virtualNet.ConstantValue == DriveValue.Drive1)
					{
						info.IctLogicTestConstValue = CTNetDrive.DriveHigh;
					}
					else if (virtualNet.ConstantValue == DriveValue.Drive0)
					{
						info.IctLogicTestConstValue = CTNetDrive.DriveLow;
					}
				}

				// This assumes that every buffer net is an RTNet, otherwise the loop below would
				// fault.
				var net = virtualNet as RTNet;

				bool inLinkedBlock = false;
				foreach (RTLogicBlock i in net.LogicBlocks)
				{
					if (m_core.LinkedBlocks.Contains(i))
					{
						inLinkedBlock = true;
					}
				}

				// Buffer nets outside linked blocks are set to their bias level, high for pull-ups
				// and low otherwise, and this overrides the constant value set above.
				if (!inLinkedBlock)
				{
					if (virtualNet.Category == NetCategory.Pullup)
					{
						info.IctLogicTestConstValue = CTNetDrive.DriveHigh;
					}
					else
					{
						info.IctLogicTestConstValue = CTNetDrive.DriveLow;
					}
				}
			}

			m_core.ScanForcedAndUpdateExternalHardware();
		}

		private bool CheckIfBlockIctDriveable(RTLogicBlock b, out RTBoard externalHardwareBoard, out HashSet<IActivePin> ictDrivePins)
		{
			ictDrivePins = new HashSet<IActivePin>();
			externalHardwareBoard = null;

			bool externallyDrivableBlock = true;

			// Iterate through all available nets
			foreach (RTLogicBlockNode node in b.Nodes)
			{
				RTNet net = node.RelevantNet;

				bool hasInternalOutput = false;
				bool hasInternalInput = false;

				foreach (IActivePin pin in net.OutputPins)
				{
					if ((pin is RTPin))
					{
						hasInternalOutput = true;
						break;
					}
				}

				foreach (IActivePin pin in net.InputPins)
				{
					if ((pin is RTPin))
					{
						hasInternalInput = true;
						break;
					}
				}

				// A node is treated as externally driven when it drives outward with no chain
				// input, or reads inward with no chain output.
				if ((node.IsOutputCapable && !hasInternalInput) || (node.IsInputCapable && !hasInternalOutput))
				{
					// This is an external hardware driven net
					if (net.ConnTest[m_mode].ExternalPins.Count > 0)
					{
						bool netDriveable = false;
						IActivePin bestPin = null;

						foreach (IActivePin pin in net.ConnTest[m_mode].ExternalPins)
						{
							// A non-limited pin on hardware in use can be driven freely and needs
							// no probe. Otherwise the first limited pin on a board in use is
							// chosen for the test group.
							if (!pin.IsLimitedConcurrencyPin && m_core.HardwareTypeIsBeingUsed(pin.Component))
							{
								netDriveable = true;
								break;
							}
							else
							{
								externalHardwareBoard = pin.Component.Board;

								if ((bestPin == null) && m_core.HardwareTypeIsBeingUsed(externalHardwareBoard))
								{
									bestPin = pin;
								}
							}
						}

						if (netDriveable)
						{
							continue;
						}
						else if (bestPin != null)
						{
							ictDrivePins.Add(bestPin);
							continue;
						}
						else
						{
							// If the external pins exist but none is usable, the whole block
							// cannot be driven by the tester.
							return false;
						}
					}

					// An external-dependent node with no external pins makes the block
					// undriveable, but the loop still goes on to collect pins from the other
					// nodes.
					externallyDrivableBlock = false;
				}
			}

			return externallyDrivableBlock;
		}

		private void SwitchOffExternalOutputs(IEnumerable<IActivePin> drivenPins, IEnumerable<RTNet> ictLinkNets)
		{
			if (ictLinkNets != null)
			{
				foreach (RTNet net in ictLinkNets)
				{
					foreach (RTLogicBlock block in net.LogicBlocks)
					{
						block.ClearTemporaryConstraints();
						block.PickDefaultState();
						// Step -1 restores the default block values without recording them as part
						// of any test step.
						m_core.SetBlockValuesOntoNets(block, false, m_mode, -1, false);
					}
				}
			}

			foreach (IActivePin pin in drivenPins)
			{
				pin.SetEnable(false);
			}

			m_core.ScanForcedAndUpdateExternalHardware();
		}
		#endregion

		#region Utility Methods

		/// <summary>
		/// Get IO pins for the ICT machinery where there is a high chance that we'd able to test the pin
		/// using both JTAG and IC.
		/// </summary>
		internal HashSet<IActivePin> GetIctPins()
		{
			var ictIOPins = new HashSet<IActivePin>();

			foreach (RTBoard board in m_core.Chain.Circuit.Boards)
			{
				if (!board.IsExternalHardware) continue;

				foreach (RTSimpleNet int_net in board.Nets.Values)
				{
					if (!m_core.NetIsEligible(int_net.SuperNet, true) ||
						int_net.SuperNet.IsConstantNet ||
						int_net.SuperNet.DontTouch ||
						int_net.SuperNet.HasExcludedDevice ||
						int_net.SuperNet.IsPowerGround) continue;

					// Iterate through each net pin until a pin is found on functional hardware
					foreach (IActivePin pin in int_net.SuperNet.ConnTest[m_mode].ExternalPins)
					{
						// Only limited-concurrency probes on hardware in use are chosen, and only
						// on nets with no logic blocks. At most one pin is chosen per net, and its
						// machine is registered for later hardware updates.
						if (!m_core.HardwareTypeIsBeingUsed(pin.Component) ||
							!pin.IsLimitedConcurrencyPin ||
							pin.Net.LogicBlocks.Count != 0)
						{
							continue;
						}

						ictIOPins.Add(pin);

						if (!m_core.ExternalIctMachines.Contains(pin.Component.Board.ExternalHardware))
						{
							m_core.ExternalIctMachines.Add(pin.Component.Board.ExternalHardware);
						}
						// just one is enough
						break;
					}
				}
			}

			return ictIOPins;
		}

		/// <summary>
		/// Get retouch parameters, used when the larger ict hardware is too low resolution to avoid touching
		/// two probes.
		/// </summary>
		/// <returns></returns>
		private int GetRetouchTries()
		{
			int triesForRetouch = 0;

			foreach (RTBoard board in m_core.Chain.Circuit.Boards)
			{
				// Only boards in use count, and the highest retouch count among them wins.
				if (!board.IsExternalHardware || !m_core.HardwareTypeIsBeingUsed(board) ||
					board.FlyingProbeRetouchAttempts <= triesForRetouch)
				{
					continue;
				}

				triesForRetouch = board.FlyingProbeRetouchAttempts;
			}

			return triesForRetouch;
		}
		#endregion
		#endregion
	}
}
