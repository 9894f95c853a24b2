/*
 * Answers pin-level queries for a project by looking up the netlist pin for a PinDescriptor
 * through the net-classes controller, then reading that pin's net, type, board, connectors or
 * constant providers. Most methods begin with that lookup and return empty, false, null or an
 * empty string when no pin is found. Board lists come from the device controller, net warnings and
 * info come from the net controller, and display names come from the display-name service. The
 * project read once in the constructor is used to find devices, resolve pin references and handle
 * the single-board shorthand in ToPinDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CommonCS.Collections;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.Extensions;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.QueryProject
{
	[Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.Project)]
	public class QueryPinController : IQueryPinController
	{
		/// <summary>
		/// Taken from projectState.Preamble once at construction and used for FindDevice,
		/// PinRef.Resolve and the board count in ToPinDescriptor.
		/// </summary>
		readonly ProjectClasses.Project m_project;

		readonly INetClassesController m_netClassesController;
		readonly IQueryDeviceController m_deviceController;
		readonly IQueryNetController m_netController;
		readonly IDisplayNameService m_displayNameService;

		public QueryPinController(IProjectState projectState, INetClassesController netClassesController,
			IQueryDeviceController deviceController, IQueryNetController netController, IDisplayNameService displayNameService)
		{
			m_project = projectState.Preamble;
			m_netClassesController = netClassesController;
			m_deviceController = deviceController;
			m_netController = netController;
			m_displayNameService = displayNameService;
		}

		public IEnumerable<PinDescriptor> GetPinsInCircuit()
		{
			return GetPinsOnBoards(m_deviceController.AllBoards);
		}

		public IEnumerable<PinDescriptor> GetPinsOnExternalHardware()
		{
			return GetPinsOnBoards(m_deviceController.ExternalBoards);
		}

		/// <summary>
		/// Boards without an NCBoard are skipped, and pins are flattened in board, component, pin
		/// order. ToList turns the result into a snapshot, so the query does not run again each
		/// time the result is enumerated.
		/// </summary>
		private IEnumerable<PinDescriptor> GetPinsOnBoards(IEnumerable<IBoard> boards)
		{
			return boards
				.Where(board => board.NCBoard != null)
				.SelectMany(board => board.NCBoard.Components, (board, device) => new { board, device })
				.SelectMany(a => a.device.Pins, (a, pin) => pin.ToDescriptor()).ToList();
		}

		public bool PinExistsInCircuit(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			return pin != null;
		}

		public string DisplayName(PinDescriptor pin)
		{
			return m_displayNameService.DisplayName(pin);
		}


		/// <summary>
		/// Returns the pin on the far side of each supernet connector that contains this pin. PDD
		/// connectors are kept only when includePdd is set and all others only when includeNonPdd
		/// is set, so passing both false gives nothing. Far pins on multicore-device boards are
		/// dropped. The query is lazy and runs when enumerated.
		/// </summary>
		public IEnumerable<PinDescriptor> GetConnectedPins(PinDescriptor descriptor, bool includePdd, bool includeNonPdd)
		{
			NCPin ncPin = m_netClassesController.GetNCPin(descriptor);
			if (ncPin == null)
			{
				return Enumerable.Empty<PinDescriptor>();
			}

			// If the pin's net has no NCSuperNet, there are no connections to report.
			NCSuperNet superNet = ncPin.Net.SuperNet as NCSuperNet;
			if (superNet == null)
			{
				return Enumerable.Empty<PinDescriptor>();
			}

			Predicate<NCConnector> filter = (NCConnector cn) => cn.IsPddConnector ? includePdd : includeNonPdd;

			return
				from connector in superNet.Connectors
				let asCn = connector as NCConnector
				where asCn != null && filter(asCn) && asCn.Contains(ncPin)
				let otherPin = asCn.OtherPin(ncPin)
				where !(otherPin.Component.Board.Type == BoardType.MultiCoreDevice)
				select otherPin.ToDescriptor();
		}

		public NetDescriptor GetNet(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin == null)
			{
				return null;
			}

			// Uses DisplayNet, not Net. The as-cast yields null when the descriptor is not a
			// NetDescriptor.
			return pin.DisplayNet.ToDescriptor() as NetDescriptor;
		}

		/// <summary>
		/// Checks if pin is TAP pin of a specified usage
		/// </summary>
		public bool IsTapPin(PinDescriptor desc, NCPinType usage)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			return pin != null && (pin.Type == usage);
		}

		/// <summary>
		/// Check whether a pin belongs to a device, or to the multicore parent of a device, with a JTAG usage
		/// </summary>
		public bool IsJtagPin(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin == null)
			{
				return false;
			}

			// For a multicore device, the pin counts as JTAG if any pin on the same net with the
			// same PinNum, whose owning multicore device is this pin's component, has a JTAG TAP
			// type.
			if (m_deviceController.IsMultiCoreDevice(desc.Device))
			{
				//Multicore device - check if there is a jtag pin connected to the net as well
				var pins = pin.Net.AllConnectedPins.Where(p => p.Component.GetOwningMcd() == pin.Component && p.PinNum == pin.PinNum);
				return pins.Any(p => IsTapPinJTag(p.Type));
			}
			//Just check the pins type.
			return IsTapPinJTag(pin.Type);
		}

		/// <summary>
		/// Every TAP type except TapOut and None counts as JTAG, so a Tdo pin qualifies.
		/// </summary>
		internal static bool IsTapPinJTag(NCPinType type)
		{
			return type != NCPinType.TapOut && type != NCPinType.None;
		}

		public bool IsInsideMcd(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin == null)
			{
				return false;
			}
			return pin.Component.Board.Type == BoardType.MultiCoreDevice;
		}

		public bool IsViewable(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin == null)
			{
				return false;
			}
			// A pin is viewable if it is in the netlist or is a BSDL-only pin.
			return pin.InNetlist || (pin is BsdlOnlyPin);
		}

		public DriveValue GetConstantValue(PinDescriptor desc, IConstantProviderStore store = null)
		{
			// Only a single distinct value is returned. Two providers both driving the same value
			// give that value, while no providers or two different values give Undefined.
			List<DriveValue> provider = PinConstantValues(desc, store).Distinct().ToList();

			return provider.Count == 1 ? provider[0] : DriveValue.Undefined;
		}

		public bool ConflictingConstantValues(PinDescriptor desc, IConstantProviderStore store = null)
		{
			return PinConstantValues(desc, store).Distinct().AtLeast(2);
		}

		public string GetConstantValueDescription(PinDescriptor desc, IConstantProviderStore store = null)
		{
			// Conflicts are checked first, so two distinct values report "Multiple" instead of the
			// empty string that Undefined would produce.
			if (ConflictingConstantValues(desc, store))
			{
				return "Multiple";
			}

			DriveValue value = GetConstantValue(desc, store);
			return value == DriveValue.Undefined ? "" : EnumStringAttribute.ToString(value);
		}

		private IEnumerable<DriveValue> PinConstantValues(PinDescriptor desc, IConstantProviderStore store = null)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin != null)
			{
				// The store's providers are used when a store is given and returns non-null.
				// Otherwise the net's enabled providers are used. Either way, only providers whose
				// ConstantPin is this pin are kept.
				var providers = store?.GetProviders(pin) ?? GetProvidersFromNet(pin);

				return from cp in providers
				where cp.ConstantPin == pin
				select cp.ConstantValue;
			}

			return Enumerable.Empty<DriveValue>();
		}

		private IEnumerable<ConstantProviderBase> GetProvidersFromNet(NCPin pin)
		{
			return pin.Net.ConstantProviders.Where(cp => !cp.ConstantProviderIsDisabled && cp.ConstantPin == pin);
		}

		public string GetComplianceValueDescription(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin == null)
			{
				return "";
			}

			return pin.ComplianceValue.ToDisableValue().GetDescription();
		}

		public string GetGroupedPinDisplayName(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			if (pin?.GroupedPin != null)
			{
				return pin.GroupedPin.DisplayName;
			}

			return string.Empty;
		}
		public string GetPortName(PinDescriptor desc)
		{
			NCPin pin = m_netClassesController.GetNCPin(desc);
			return pin != null ? pin.Name : string.Empty;
		}
		public PinDescriptor GetTdoPin(PinDescriptor tdiPin)
		{
			DeviceDescriptor device = tdiPin.Device;
			NCPin ncPin = null;
			if (m_deviceController.DeviceExistsInCircuit(device))
			{
				Device dev = m_project.FindDevice(device);
				// Visit takes ten handlers, and only the fourth and last are supplied. The fourth
				// finds the first chain in c.File whose Tdi equals the given pin key and returns
				// the component pin at that chain's Tdo, or null if there is no such chain. The
				// last returns the device's Tdo TAP pin whatever tdiPin is.
				ncPin = dev.Visit<NCPin>(null, null, null,
					c => c.File.Chains.FirstOrDefault(c1 => c1.Pins.Tdi == tdiPin.PinKey)?.Let(ch => dev.NCComponent[ch.Pins.Tdo]),
					null, null, null, null, null,
					d => dev.NCComponent.TapPin[NCPinType.Tdo]
				);
			}

			return ncPin?.ToDescriptor();
		}

		public List<string> GetExplorerWarnings(PinDescriptor descriptor)
		{
			List<string> warnings = new List<string>();

			// GetNet returns null for an unknown pin, and that null is passed on to the net
			// controller as it is.
			NetDescriptor net = GetNet(descriptor);
			warnings.AddRange(m_netController.GetExplorerWarnings(net));
			return warnings;
		}

		public string GetDot6Info(PinDescriptor desc)
		{
			return m_netController.GetDot6Info(GetNet(desc));
		}

		public PinRef ToPinRef(PinDescriptor pin)
		{
			var result = new PinRef(pin.BoardName, pin.Device.Reference, pin.PinKey);

			// Resolution is only attempted when a board with that name exists. A non-null resolve
			// result means failure and is only logged. The PinRef is returned in every case.
			Board board = m_deviceController.AllBoards.FirstOrDefault(b => b.Name == pin.BoardName);
			if (board != null)
			{
				var resolveResult = result.Resolve(m_project);
				if (resolveResult != null)
				{
					OutputSource.Log.WriteLine("QueryPinController PinRef resolve failed: " + resolveResult.Message);
				}
			}

			return result;
		}

		public PinDescriptor ToPinDescriptor(string pin)
		{
			if (string.IsNullOrEmpty(pin))
			{
				return null;
			}

			// Accepts "board.device.pin", or "device.pin" when the project has exactly one board.
			// For example, "U1.5" on sole board B becomes ("B", "U1", "5"). Any other part count,
			// or a pin not in the circuit, gives null.
			string[] splitResults = pin.Split('.');
			if (splitResults.Length == 3)
			{
				var pinDes = new PinDescriptor(splitResults[0], splitResults[1], splitResults[2]);
				if (PinExistsInCircuit(pinDes))
				{
					return pinDes;
				}
			}
			if (splitResults.Length == 2 && m_project.Boards.Count == 1)
			{
				var pinDes = new PinDescriptor(m_project.Boards.First().Name, splitResults[0], splitResults[1]);
				if (PinExistsInCircuit(pinDes))
				{
					return pinDes;
				}
			}

			return null;
		}
	}
}
