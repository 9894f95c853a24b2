/*
 * Wraps a pin reference as a functional-test member. Resolving goes through the pin, while board
 * ownership, renames and detaching also reach the pin's device. A clone starts unresolved even
 * when the original is resolved.
 */
using System;
using MELMELIA.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
	public class FunctionallyTestedPin : FunctionalTestMember
	{
		public PinRef Pin { get; }

		public override string Title { get { return "Pin:"; } }
		public override string DisplayName { get { return Pin.DisplayName; } }
		public override string MemberBoard { get { return Pin.Device.BoardName; } }

		public FunctionallyTestedPin(PinRef pin)
		{
			Pin = pin;
		}

		public override MELMELIA.Errors.Error Resolve(Project project, NCBoard board)
		{
			if (m_resolved)
				return null;

			// The second argument is passed as null; only the project and the board give context
			// here.
			MELMELIA.Errors.Error result = Pin.Resolve(project, null, board);
			m_resolved = result == null;
			return result;
		}

		public override void Detach()
		{
			if (m_resolved)
			{
				// Both the pin and its owning device are detached, because the pin's board and
				// identity come from that device.
				Pin.Detach();
				Pin.Device.Detach();

				m_resolved = false;
			}
		}

		public override string OutputFormat(Board b)
		{
			return Pin.OutputFormat(b, null);
		}

		public override void RenameBoard(string oldBoardName, string newBoardName)
		{
			// The board belongs to the pin's device, so a rename is applied to the device, not the
			// pin.
			if (Pin.Device.BoardName == oldBoardName)
				Pin.Device.RenameBoard(newBoardName);
		}

		public override string ToString()
		{
			return Pin.ToString();
		}

		public override FunctionalTestMember Clone()
		{
			return new FunctionallyTestedPin(Pin);
		}

		public bool DeepEquals(FunctionallyTestedPin other)
		{
			if (other == null)
				return false;
			return Pin.Equals(other.Pin);
		}
	}
}
