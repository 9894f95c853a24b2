/*
 * Answers, for a named profile, whether nets and pins can be reached by JTAG devices or by enabled
 * external hardware boards. The constructor builds an enabled table with one slot per board type,
 * true by default, and overrides it from the passed dictionary. AllExternalHardwareEnabled turns
 * false once any entry disables a board, and while it stays true the table is skipped. When all
 * hardware is enabled and the profile uses all of it, the net checks take the super net's external
 * accessibility instead of checking each pin. JTAG checks on nets ignore devices that sit on
 * external hardware boards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage.AccessLayer
{
	public class DirectAccessFinder : IDirectAccessFinder
	{
		private readonly IQueryJtagProfile m_queryJtagProfile;

		private readonly bool[] m_enabledExternalHardware;
		private bool AllExternalHardwareEnabled { get; }


		public DirectAccessFinder(IQueryJtagProfile queryJtagProfile, Dictionary<BoardType, bool> enabledExternalHardware)
		{
			m_queryJtagProfile = queryJtagProfile;

			// The length is the last enum value minus 0x40000000, and indexing subtracts one more,
			// so the value 0x40000001 maps to slot 0.
			m_enabledExternalHardware = new bool[(int)Enum.GetValues(typeof(BoardType)).Cast<BoardType>().Last() - 0x40000000];

			for(int i = 0; i < m_enabledExternalHardware.Length; i++)
				m_enabledExternalHardware[i] = true;

			AllExternalHardwareEnabled = true;

			foreach(BoardType board in enabledExternalHardware.Keys)
			{
				m_enabledExternalHardware[(int)board - 0x40000000 - 1] = enabledExternalHardware[board];
				if(enabledExternalHardware[board] == false)
					AllExternalHardwareEnabled = false;
			}
		}


		public bool IsNetReadable(NCNetBase net, string profileName)
		{
			// One connected input pin on an in-profile JTAG device that is not on external
			// hardware is enough to read the net.
			if(net.ConnectedInputPins.Any(p => IsJtagDeviceInProfile(p.Component, profileName)))
				return true;

			// Without full hardware use, only input pins on enabled, in-profile external boards
			// count.
			return AllExternalHardwareAvailable(profileName) ?
				net.SuperNet.IsExternallyAccessible :
				net.ConnectedInputPins.Any(p => IsExternalHardwareInProfile(p.Component, profileName));
		}

		public bool IsNetWriteable(NCNetBase net, string profileName)
		{
			// Mirrors IsNetReadable, but uses output pins.
			if(net.ConnectedOutputPins.Any(p => IsJtagDeviceInProfile(p.Component, profileName)))
				return true;

			return AllExternalHardwareAvailable(profileName) ?
				net.SuperNet.IsExternallyAccessible :
				net.ConnectedOutputPins.Any(p => IsExternalHardwareInProfile(p.Component, profileName));
		}


		public bool IsJtagOrExternal(NCPin pin, string profileName)
		{
			return IsExternalHardwareInProfile(pin.Component, profileName) || m_queryJtagProfile.IsJtagDeviceInProfile(pin.Component, profileName);
		}


		public bool IsValidJtagPinOrExternalHWTestpoint(NCPin pin, string profileName)
		{
			// && binds before ||. A pin is valid if its component is an in-profile JTAG device
			// with at least one scan cell, or if it lies on in-profile enabled external hardware.
			return m_queryJtagProfile.IsJtagDeviceInProfile(pin.Component, profileName) &&
							(pin.ScanCellI != null || pin.ScanCellO != null) ||
					IsExternalHardwareInProfile(pin.Component, profileName);
		}

		public bool IsValidJtagInputPinOrExternalHWTestpoint(NCPin pin, string profileName)
		{
			// Same as above, but the JTAG case needs an input scan cell.
			return m_queryJtagProfile.IsJtagDeviceInProfile(pin.Component, profileName) && pin.ScanCellI != null ||
					IsExternalHardwareInProfile(pin.Component, profileName);
		}

		public bool OnExternalHardwareInProfile(NCPin pin, string profileName)
		{
			return IsExternalHardwareInProfile(pin.Component, profileName);
		}


		public bool IsExternalHardwareInProfile(NCComponent component, string profileName)
		{
			return
				IsEnabledExternalBoard(component.Board) &&
				m_queryJtagProfile.IsExternalDeviceInProfile(component, profileName);
		}

		public bool HasExternalHardwareInProfile(NCNetBase net, string profileName)
		{
			return net.AllConnectedPins.Any(
						p => p.Component.Board != null &&
								IsExternalHardwareInProfile(p.Component, profileName));
		}

		public bool HasExternalHardware(NCNetBase net)
		{
			return net.AllConnectedPins.Any(
						p => p.Component.Board != null &&
								IsEnabledExternalBoard(p.Component.Board));
		}


		private bool IsEnabledExternalBoard(NCBoard board)
		{
			// Boards that are not external hardware are never treated as enabled external boards.
			if(!board.IsExternalHardware)
				return false;

			if(AllExternalHardwareEnabled)
				return true;

			return m_enabledExternalHardware[(int)board.Type - 0x40000000 - 1];
		}


		private bool AllExternalHardwareAvailable(string profileName)
		{
			return AllExternalHardwareEnabled &&
						m_queryJtagProfile.UsesAllExternalHardware(profileName);
		}


		private bool IsJtagDeviceInProfile(NCComponent comp, string profileName)
		{
			// JTAG devices on external boards are excluded here; they are handled by the
			// external-hardware checks instead.
			return !comp.Board.IsExternalHardware && m_queryJtagProfile.IsJtagDeviceInProfile(comp, profileName);
		}
	}
}
