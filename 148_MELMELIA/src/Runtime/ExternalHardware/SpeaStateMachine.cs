/*
 * Drives and reads board nets through a SPEA tester, passing each hardware action to an
 * ISpeaMachine that SpeaMachineFactory builds from the board type, machine information and the
 * pins' test points. The base class queues pins to change in PinsToModify. DoPreloadData sends the
 * tester a map from test point and probe index to drive value, and DoApplyChanges commits it and
 * empties the queue. Drive-set splitting lets the tester group test points and writes each pin's
 * position in its group into ExternalPinIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Circuit;
using MELMELIA.SpeaCommon;

namespace MELMELIA.Runtime.ExternalHardware
{
	/// <summary>
	/// State machine to control the SPEA test unit electronically probing a board.
	/// </summary>
	public class SpeaStateMachine : ExternalHardwareMachine, IExternalHardware
	{
		private readonly ISpeaMachine m_speaMachine;

		/// <summary>The probes move on the tester's own time, not with the XJLink's scans.</summary>
		public bool IsLinkSynchronised => false;

		/// <summary>
		/// The chained constructors run SetupPins and build AvailablePins before this body runs, so
		/// m_speaMachine is only assigned after all pin setup is done.
		/// </summary>
		public SpeaStateMachine(IEnumerable<SpeaPin> pins, NetClasses.BoardType type, SpeaMachineInformation info) : this(pins)
		{
			var testPoints = pins.Select(p => p.TestPoint);
			m_speaMachine = SpeaMachineFactory.CreateSpeaMachine(type, info, testPoints);
		}

		protected SpeaStateMachine(IEnumerable<SpeaPin> pins) : base(pins) { }

		protected override void SetupPins(IEnumerable<IActivePin> pins)
		{
			m_pins = pins.ToList();
			foreach (var pin in m_pins.OfType<SpeaPin>())
			{
				pin.Hardware = this;

				// This control does not use an RTHardware object, but it needs to be non-null
				// for now so that we can indicate if rats nest tests have been done.
				pin.ConnTest = new ConnTestArray<CTPinInfo>();
			}
		}

		protected override void DoInitialisation()
		{
			try
			{
				m_speaMachine.Initialise();
				base.DoInitialisation();
			}
			catch (DllNotFoundException)
			{
				// When the native library is missing, the message lists the nets whose safe values
				// depend on the tester; if there are none, it tells the user to disable the tester
				// instead. Other exceptions from Initialise pass through unchanged.
				var pinsForSafe = PinsUsedInSafeBitstream();
				var message = new System.Text.StringBuilder();
				message.AppendLine("Unable to initialise SPEA machine. Tests that require the SPEA machine can only be run from XJRunnerSpeaIntegration.exe through Leonardo.");
				if (pinsForSafe.Any())
				{
					message.AppendLine("The SPEA machine is required to set safe values on the following nets:");
					foreach (var pin in pinsForSafe)
						message.AppendLine($"  - {pin.Net.Name}");
				}
				else
				{
					message.AppendLine("To run the Connection Test from within Developer, disable the SPEA machine in the Connection Test Settings on the XJRunner Setup screen");
				}
				throw new HardwareException(message.ToString());
			}
		}

		protected override void DoSetSafeValues()
		{
			// The base pass handles pins on nets with a ttk-priority 0 or 1 constant. Such pins
			// are never in AvailablePins, so the loop below, which enables only the pins
			// PinsUsedInSafeBitstream returns and tristates the rest, does not overlap it.
			base.DoSetSafeValues();

			var usedHashSet = PinsUsedInSafeBitstream();
			foreach (SpeaPin sp in AvailablePins)
			{
				if (usedHashSet.Contains(sp))
				{
					sp.SetSafeOutput(sp.Net.ConstantValue == DriveValue.VALUE1);
					sp.SetSafeEnable(true);
				}
				else
				{
					sp.SetSafeEnable(false);
				}
			}
			DoApplyChanges();
		}

		protected override DriveValue DoReadPin(IActivePin pin)
		{
			var tp = (pin as SpeaPin).TestPoint;
			return m_speaMachine.ReadPin(tp);
		}

		protected override void DoShutdown()
		{
			AvailablePins.Clear();
			m_speaMachine.Shutdown();
		}

		protected override void DoPreloadData()
		{
			// Each queued pin becomes one entry keyed by its test point and ExternalPinIndex;
			// ToDictionary throws on a repeated key.
			var assignedPins = (from s in PinsToModify.OfType<SpeaPin>()
								select new
								{
									Key = new AssignedPin(s.TestPoint, s.ExternalPinIndex),
									Value = GetDriveValue(s)
								}).ToDictionary(x => x.Key, x => x.Value);
			m_speaMachine.PreloadPinValues(assignedPins);
		}

		private DriveValue GetDriveValue(SpeaPin pin)
		{
			// A disabled pin is sent as LOWZ rather than as its stored output value.
			if (pin.IsEnabled)
				return pin.OutputValue;

			return DriveValue.LOWZ;
		}

		protected override void DoApplyChanges()
		{
			m_speaMachine.DoApplyChanges();

			PinsToModify.Clear();
		}

		public virtual bool CanReadPin(SpeaPin pin)
		{
			return m_speaMachine.CanReadPin(pin.TestPoint);
		}

		public virtual bool CanWriteToPin(SpeaPin pin)
		{
			return m_speaMachine.CanWriteToPin(pin.TestPoint);
		}

		public virtual void PositionProbes(IEnumerable<IActivePin> pins)
		{
			m_speaMachine.DoPositionProbes((from p in pins.OfType<SpeaPin>() select new { p.TestPoint, p.ExternalPinIndex }).ToDictionary(a => a.TestPoint, a => a.ExternalPinIndex));
		}

		public virtual IEnumerable<HashSet<IActivePin>> SplitIntoSimultaneousDriveSets(HashSet<IActivePin> points)
		{
			var externalPins = points.OfType<SpeaPin>().ToDictionary(p => p.TestPoint, p => p);
			var driveSets = m_speaMachine.SplitIntoSimultaneousDriveSets(new HashSet<TestPoint>(externalPins.Keys));
			return AssignExternalPinIndex(driveSets, externalPins);
		}

		private IEnumerable<HashSet<IActivePin>> AssignExternalPinIndex(IEnumerable<TestPoint[]> driveSets, Dictionary<TestPoint, SpeaPin> externalPins)
		{
			// In each drive set, a slot's position becomes the pin's ExternalPinIndex and a null
			// slot is skipped. For example, [A, null, B] gives A index 0, B index 2 and the set
			// {A, B}.
			IEnumerable<IEnumerable<IActivePin>> result = from h in driveSets
														  select from tp in h
																 select (tp != null) ? externalPins[tp] : (SpeaPin)null;

			// The indexes are written to the pins here; the returned sets are a deferred query
			// built only when the caller enumerates them.
			foreach (IEnumerable<IActivePin> innerList in result)
			{
				for (int i = 0; i < innerList.Count(); ++i)
				{
					if (innerList.ElementAt(i) != null)
						innerList.ElementAt(i).ExternalPinIndex = i;
				}
			}
			return (from x in result
					select new HashSet<IActivePin>(from p in x where p != null select p));
		}
	}
}
