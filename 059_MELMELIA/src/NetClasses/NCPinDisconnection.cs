using System;
using System.Linq;
using System.Diagnostics;

namespace MELMELIA.NetClasses
{
	[DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
	public class NCPinDisconnection : IDisposable
	{
		protected readonly NCBoard m_board;
		protected readonly NCPin m_pin;

		private readonly NCNet m_originalNet;
		private NCNet m_disconnectNet;

		private bool m_disposed;

		private protected NCPinDisconnection(NCPin pin)
		{
			m_board = pin.Component.Board;
			m_pin = pin;
			m_originalNet = pin.Net;
		}

		public static NCPinDisconnection Create(NCPin pin)
		{
			// Multicore JTAG components need their own disconnection type; Apply runs immediately,
			// so the returned object is already in effect.
			NCPinDisconnection result = pin.Component.IsMulticoreJtagComponent ? (NCPinDisconnection)new NCMcdPinDisconnection(pin) : new NCPinDisconnection(pin);
			result.Apply();
			return result;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected void Dispose(bool disposing)
		{
			if (m_disposed || !disposing)
			{
				return;
			}

			Unapply();
			m_disposed = true;
		}

		private void Apply()
		{
			// A pin alone on its net is already isolated, so nothing is created and Unapply later
			// finds no net and does nothing.
			if (m_originalNet.DirectlyConnectedPins.Count == 1)
			{
				return;
			}

			// Checks are suspended so the intermediate state, with the pin between nets, is never
			// checked.
			using (m_board.Circuit.SuspendChecks())
			{
				ApplyCore();
			}
		}

		protected virtual void ApplyCore()
		{
			m_disconnectNet = new NCNet(m_pin.Component.Reference + "." + m_pin.PinNum, isAutoCreated: true);
			m_disconnectNet.EnableChecks(); // Disable checks in constructor option doesn't seem to work.

			m_board.AddNet(m_disconnectNet);

			MoveConstantProviders(m_originalNet, m_disconnectNet);

			m_originalNet.RemovePin(m_pin);
			m_disconnectNet.AddPin(m_pin);
		}

		private void Unapply()
		{
			if (m_disconnectNet == null)
			{
				return;
			}

			using (m_board.Circuit.SuspendChecks())
			{
				UnapplyCore();
			}
		}

		protected virtual void UnapplyCore()
		{
			// Providers move back before the pin does, mirroring ApplyCore in reverse.
			MoveConstantProviders(m_disconnectNet, m_originalNet);

			m_disconnectNet.RemovePin(m_pin);
			m_originalNet.AddPin(m_pin);

			m_board.RemoveNet(m_disconnectNet.Name);
		}

		private void MoveConstantProviders(NCNet oldNet, NCNet newNet)
		{
			Common.Guard.AgainstNull(newNet.Board, "newNet.Board");

			// ToList copies the matches first because Detach and re-adding change the collection
			// being enumerated.
			foreach (var provider in oldNet.ConstantProviders.Where(cp => cp.ConstantPin == m_pin).ToList())
			{
				// Forcing the provider to re-attach to the FPGA removes any non-provided constants, so to fix that
				// we need to copy/re-set the compliance voltage after removing and before re-attaching.
				var complianceConstant = provider.ConstantPin.ComplianceValue;
				provider.Detach();
				provider.ConstantPin.ComplianceValue = complianceConstant;

				// This makes any drive equations that depend on this supply operate on the correct set of
				// driven pins: i.e. those in this net only
				newNet.AddConstantProvider(provider);
			}
		}

		private string GetDebuggerDisplay()
		{
			return m_pin.ToString();
		}
	}
}
