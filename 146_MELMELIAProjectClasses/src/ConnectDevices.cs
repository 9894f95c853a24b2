/*
 * Models one user-defined connection between two devices and turns it into pin-level connectors.
 * Resolve fills the three checks with the context and runs them through m_allChecks: each endpoint
 * must resolve, and their voltage domains must agree. If all pass, it builds the connectors, hands
 * them to the context when Enabled, keeps them, and sets a no-pins error or a pin-mismatch
 * warning. Detach undoes this work, and Enable and Disable switch the kept connectors on or off
 * after resolving. Equality ignores endpoint direction, so A→B and B→A match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.Proj.BackComp;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
	public class ConnectDevices : IConnectionListItem
	{
		private static int m_nextkey = 0;

		public FileLocation Location { get; set; }

		/// <summary>
		/// Uses the full type name plus a shared counter, so the first instance gets
		/// "MELMELIA.ProjectClasses.ConnectDevices0". The counter advances even when the key
		/// constructor replaces this value.
		/// </summary>
		public string Key { get; } = $"{typeof(ConnectDevices)}{m_nextkey++}";

		public bool Enabled { get; set; } = true;

		public string Note
		{
			get => m_note;
			set => m_note = Guard.AgainstNull(value, nameof(value));
		}

		private readonly List<NCConnectorBase> m_connectors = new List<NCConnectorBase>();

		/// <summary>
		/// These three containers are published to observers through Attach. Resolve fills them and
		/// Detach clears them.
		/// </summary>
		private readonly ErrorContainer m_noPinsError = new ErrorContainer(null);
		private readonly ErrorContainer m_deviceTypeError = new ErrorContainer(null);
		private readonly WarningContainer m_mismatchWarning = new WarningContainer(null);
		/// <summary>
		/// Each check is bound to a private method below, and m_allChecks groups them so they run
		/// and attach together.
		/// </summary>
		private readonly ConnectionErrorCheck m_checkFromResolved;
		private readonly ConnectionErrorCheck m_checkToResolved;
		private readonly ConnectionErrorCheck m_voltageDomainCheck;
		private readonly CheckCollection m_allChecks;

		public bool NoWarn { get; set; }

		public bool Resolved { get; protected set; }

		public DeviceRef DeviceFrom { get; }
		public DeviceRef DeviceTo { get; }

		/// <summary>
		/// Compares board names with ==, so two null board names also count as the same board.
		/// </summary>
		public bool IsIntraBoardCnxn => DeviceFrom.BoardName == DeviceTo.BoardName;

		public string ConnectFromWithoutBoard => DeviceFrom.Reference;

		public string ConnectToWithoutBoard => DeviceTo.Reference;

		public bool FromExternalHardwareFile { get; set; }

		public ConnectDevices(DeviceRef connectFrom, DeviceRef connectTo)
		{
			DeviceFrom = connectFrom;
			DeviceTo = connectTo;

			m_checkFromResolved    = new ConnectionErrorCheck(ResolveAndCheckFrom);
			m_checkToResolved      = new ConnectionErrorCheck(ResolveAndCheckTo);
			m_voltageDomainCheck   = new ConnectionErrorCheck(CheckExternalHardwareVoltageDomains);
			m_allChecks = new CheckCollection
			{
				m_checkFromResolved,
				m_checkToResolved,
				m_voltageDomainCheck,
			};
		}

		public ConnectDevices(DeviceRef connectFrom, DeviceRef connectTo, string note, bool noWarn) : this(connectFrom, connectTo)
		{
			Note = note;
			NoWarn = noWarn;
		}

		public ConnectDevices(string key, DeviceRef connectFrom, DeviceRef connectTo) : this(connectFrom, connectTo)
		{
			Key = key;
		}

		public ConnectDevices(DeviceDescriptor connectFrom, DeviceDescriptor connectTo, string note, bool noWarn, bool enabled)
			: this(connectFrom.ToDeviceRef(), connectTo.ToDeviceRef(), note, noWarn)
		{
			Enabled = enabled;
		}

		/// <summary>
		/// Shares the same DeviceRef objects rather than cloning them, and copies Note, NoWarn and
		/// Enabled. The copy gets a fresh Key.
		/// </summary>
		public ConnectDevices(ConnectDevices cd) : this(cd.DeviceFrom, cd.DeviceTo, cd.Note, cd.NoWarn)
		{
			Enabled = cd.Enabled;
		}

		private string m_note = "";

		/// <summary>
		/// Note, Enabled and Key are ignored, while NoWarn must match. Endpoints may match in
		/// either order, so A→B equals B→A.
		/// </summary>
		public bool DeepEquals(ConnectDevices other)
		{
			if (other == null)
			{
				return false;
			}

			if (NoWarn != other.NoWarn)
			{
				return false;
			}

			return (DeviceFrom.Equals(other.DeviceFrom) && DeviceTo.Equals(other.DeviceTo)) ||
				   (DeviceFrom.Equals(other.DeviceTo) && DeviceTo.Equals(other.DeviceFrom));
		}

		public bool Equals(ConnectDevices other)
		{
			return DeepEquals(other);
		}

		public bool Equals(IConnectionListItem other)
		{
			return Equals(other as ConnectDevices);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ConnectDevices);
		}

		/// <summary>
		/// Orders the endpoints with CompareTo before hashing, so A→B and B→A hash alike, as Equals
		/// requires.
		/// </summary>
		public override int GetHashCode()
		{
			if (DeviceFrom.CompareTo(DeviceTo) < 0)
			{
				return HashCode.Combine(DeviceFrom, DeviceTo);
			}

			return HashCode.Combine(DeviceTo, DeviceFrom);
		}

		/// <summary>
		/// Resolves against the context's project and board and stores a prefixed error or null on
		/// its own check. The result comes from DeviceFrom.Resolved, not from whether an error came
		/// back.
		/// </summary>
		private bool ResolveAndCheckFrom(ConnectorResolveContext context)
		{
			var error = DeviceFrom.Resolve(context.Project, context.Board);
			if (error == null)
			{
				m_checkFromResolved.Error = null;
			}
			else
			{
				m_checkFromResolved.Error = FormatResolveError(error);
			}
			return DeviceFrom.Resolved;
		}

		private bool ResolveAndCheckTo(ConnectorResolveContext context)
		{
			var error = DeviceTo.Resolve(context.Project, context.Board);
			if (error == null)
			{
				m_checkToResolved.Error = null;
			}
			else
			{
				m_checkToResolved.Error = FormatResolveError(error);
			}
			return DeviceTo.Resolved;
		}

		/// <summary>
		/// Passes whenever it cannot judge: if either endpoint is unresolved or either board has no
		/// external hardware, the check clears its error and returns true.
		/// </summary>
		private bool CheckExternalHardwareVoltageDomains(ConnectorResolveContext context)
		{
			// Looks up the same pin number on the other component. GetPinMismatches below treats a
			// null lookup as a missing pin.
			NCPin GetPinTo(NCPin pinFrom) => DeviceTo?.NCComponent?.Pins[pinFrom.PinNum];

			m_voltageDomainCheck.Error = null;
			if (!DeviceFrom.Resolved || !DeviceTo.Resolved)
			{
				return true;
			}

			var project = context.Project;
			var boardFrom = project.Boards[DeviceFrom.BoardName]?.ExternalHardware;
			if (boardFrom == null)
			{
				return true;
			}
			var boardTo = project.Boards[DeviceTo.BoardName]?.ExternalHardware;
			if (boardTo == null)
			{
				return true;
			}

			var checker = new VoltageDomainChecker(boardFrom, boardTo);
			foreach (var pin in DeviceFrom.NCComponent.Pins)
			{
				checker.CheckPins(pin, GetPinTo(pin));
			}
			if (!checker.ErrorMessages.Any())
			{
				return true;
			}

			// Each checker message becomes one detail under a single error.
			var error = new Error(FormattableMessage.Construct(Description, $" connects nets assigned to conflicting voltage domains."))
				.AddScreens(ScreenId.BoardConnections, ScreenId.BoardConnectionsEditor);
			foreach (var message in checker.ErrorMessages)
			{
				error.AddDetail(new ErrorDetail(message));
			}
			m_voltageDomainCheck.Error = error;

			return false;
		}

		/// <summary>
		/// Drops the file location and prefixes the message with Description, giving "Device
		/// connection between X and Y: &lt;original&gt;".
		/// </summary>
		private Error FormatResolveError(Error error)
		{
			return error
				.Modify(location: FileLocation.Empty,
						message: msg => FormattableMessage.Construct(Description, $": ", msg))
				.AddScreen(ScreenId.BoardConnectionsEditor);
		}

		/// <summary>
		/// Only reruns the checks. They use whatever context was last passed to SetCheckProperties,
		/// which happens only in Resolve here.
		/// </summary>
		public void Check()
		{
			m_allChecks.CheckAll();
		}

		private System.FormattableString Description => $"Device connection between {DeviceFrom.ToLink()} and {DeviceTo.ToLink()}";

		/// <summary>
		/// With pins ["3","7"], the result is "U1 has pins '3', '7' which are not present on J2". A
		/// single pin gives "pin '3' which is not present". Up to ten names are listed, and eleven
		/// or more collapse to a count.
		/// </summary>
		private static string GetPinMismatchMessage(List<string> pins, string thisDevice, string otherDevice)
		{
			if (pins.Count > 10)
			{
				// stop printing if we are going to output more than 10 pin names
				return $"{thisDevice} has {pins.Count} pins which are not matched on {otherDevice}";
			}

			bool pinIsPlural = pins.Count > 1;
			System.Text.StringBuilder msg = new System.Text.StringBuilder();
			msg.AppendFormat("{0} has pin{1} {2}", thisDevice, pinIsPlural ? "s" : "",
													(pins.Select(p => "'" + p + "'")).StringJoin(", "));
			msg.AppendFormat(" which {0} not present on {1}", pinIsPlural ? "are" : "is", otherDevice);

			return msg.ToString();
		}

		/// <summary>
		/// Yields up to two details, one for each direction that has unmatched pins.
		/// </summary>
		private IEnumerable<ErrorDetail> GetMismatchDetails(NCComponent compFrom, NCComponent compTo)
		{
			(IEnumerable<string> missingFrom, IEnumerable<string> missingTo) = GetPinMismatches(compFrom, compTo);
			List<string> fromMismatches = missingFrom.ToList();
			List<string> toMismatches = missingTo.ToList();

			if (fromMismatches.Count > 0)
			{
				yield return new ErrorDetail(GetPinMismatchMessage(fromMismatches, compFrom.DisplayName, compTo.DisplayName));
			}

			if (toMismatches.Count > 0)
			{
				yield return new ErrorDetail(GetPinMismatchMessage(toMismatches, compTo.DisplayName, compFrom.DisplayName));
			}
		}

		private bool IsPinMismatch(NCComponent compFrom, NCComponent compTo)
		{
			(IEnumerable<string> missingFrom, IEnumerable<string> missingTo) = GetPinMismatches(compFrom, compTo);
			return missingFrom.Any() || missingTo.Any();
		}

		/// <summary>
		/// Both sequences are lazy. Each holds the pin numbers of one component that have no pin
		/// with the same number on the other.
		/// </summary>
		private (IEnumerable<string> missingFrom, IEnumerable<string> missingTo) GetPinMismatches(NCComponent compFrom, NCComponent compTo)
		{
			IEnumerable<string> fromInvalidPins = compFrom.Pins.Where(t => compTo.Pins[t.PinNum] == null).Select(t => t.PinNum);
			IEnumerable<string> toInvalidPins = compTo.Pins.Where(t => compFrom.Pins[t.PinNum] == null).Select(t => t.PinNum);
			return (fromInvalidPins, toInvalidPins);
		}

		/// <summary>
		/// Returns at once if already resolved, so Detach must run before endpoint changes take
		/// effect.
		/// </summary>
		public bool Resolve(ConnectorResolveContext context)
		{
			if (Resolved)
			{
				return true;
			}

			m_checkFromResolved.SetCheckProperties(context);
			m_checkToResolved.SetCheckProperties(context);
			m_voltageDomainCheck.SetCheckProperties(context);

			// When any check fails, Resolved stays false and the failures stay on the check
			// objects.
			if (m_allChecks.CheckAll())
			{
				// Drops connectors from an earlier resolve, since Detach leaves the list as it is.
				m_connectors.Clear();

				NCComponent componentFrom = DeviceFrom.NCComponent;
				NCComponent componentTo = DeviceTo.NCComponent;
				List<NCConnector> ncConnectors = NCConnector.ConnectDevices(componentFrom, componentTo, false);
				// Connectors are kept even when disabled, so Enable can connect them later.
				if (Enabled)
				{
					context.Connect(ncConnectors);
				}
				m_connectors.AddRange(ncConnectors);

				if (ncConnectors.Count == 0)
				{
					// The connection still counts as resolved with this error set.
					m_noPinsError.Value = new Error($"No pins were actually connected while connecting {componentFrom.ToLink()} to {componentTo.ToLink()}.")
					{
						Screens = new[] { ScreenId.BoardConnectionsEditor }
					};
				}
				else if (!NoWarn && IsPinMismatch(componentFrom, componentTo))
				{
					Warning warning = new Warning(WarningId.ConnectDevicesMismatch, componentFrom.ToLink(), componentTo.ToLink());
					foreach (var detail in GetMismatchDetails(componentFrom, componentTo))
					{
						warning.AddDetail(detail);
					}

					m_mismatchWarning.Value = warning;
				}

				Resolved = true;
			}

			return Resolved;
		}

		/// <summary>
		/// Connector and endpoint teardown happens only when resolved. The check errors are cleared
		/// in every case.
		/// </summary>
		public void Detach()
		{
			if (Resolved)
			{
				DeviceFrom.Detach();
				DeviceTo.Detach();
				foreach (NCConnector con in m_connectors)
				{
					// The connector is removed from a super-net only when the From pin's net
					// belongs to an NCSuperNet.
					if (((NCNetBase)con.From.Net).SuperNet is NCSuperNet sN) sN.RemoveConnector(con);
					con.From.Component.RemoveDeviceConnection(con);
					con.To.Component.RemoveDeviceConnection(con);
				}

				m_noPinsError.Value     = null;
				m_deviceTypeError.Value = null;
				m_mismatchWarning.Value = null;
				Resolved = false;
			}

			m_checkFromResolved.Error  = null;
			m_checkToResolved.Error    = null;
			m_voltageDomainCheck.Error = null;
		}

		public string ConnectFrom => DeviceFrom.DisplayName;

		public string ConnectTo => DeviceTo.DisplayName;

		/// <summary>
		/// Unlike the copy constructor, this keeps Key and clones both endpoints. Note and NoWarn
		/// are not copied, so they fall back to "" and false.
		/// </summary>
		public IConnection Clone()
		{
			return new ConnectDevices(Key, DeviceFrom.Clone(), DeviceTo.Clone())
			{
				Enabled = Enabled
			};
		}

		public IEnumerable<NCConnectorBase> Connections => m_connectors;

		public bool PreviouslySaved
		{
			get;
			set;
		}

		/// <summary>
		/// A device with no board name counts as on this board only when the board is the only one
		/// in the project.
		/// </summary>
		public bool IsOnBoard(Board board)
		{
			return IsOnBoard(board, board.OnlyBoardInProject);
		}

		public bool IsOnExternalBoard(ExternalBoard board)
		{
			if (DeviceFrom?.BoardName != null && DeviceFrom.BoardName.Equals(board.Name))
			{
				return true;
			}

			if (DeviceTo?.BoardName != null && DeviceTo.BoardName.Equals(board.Name))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Here a device with a null board name always counts as matching.
		/// </summary>
		public bool IsValidForBoard(Board board)
		{
			return IsOnBoard(board, true);
		}

		/// <summary>
		/// Each endpoint is checked on its own, so an intra-board connection has both renamed.
		/// </summary>
		public void RenameBoard(string oldBoardName, string newBoardName)
		{
			if (DeviceFrom.BoardName == oldBoardName)
			{
				DeviceFrom.RenameBoard(newBoardName);
			}

			if (DeviceTo.BoardName == oldBoardName)
			{
				DeviceTo.RenameBoard(newBoardName);
			}
		}

		/// <summary>
		/// Goes through descriptors so the board-name display flag can be set before building
		/// links.
		/// </summary>
		public FormattableString ErrorDisplay(bool displayBoardName)
		{
			DeviceDescriptor from
				= DeviceFrom.ToDescriptor();
			from.DisplayBoardName = displayBoardName;
			DeviceDescriptor to
				= DeviceTo.ToDescriptor();
			to.DisplayBoardName = displayBoardName;
			return $"{from.ToLink()} - {to.ToLink()}";
		}

		public override string ToString()
		{
			return $"{DeviceFrom} -> {DeviceTo}";
		}

		public ConnectDevicesDescriptor ToDescriptor()
		{
			return new ConnectDevicesDescriptor(DeviceFrom.ToDescriptor(), DeviceTo.ToDescriptor(), Note, NoWarn,
				Enabled);
		}

		/// <summary>
		/// Matches if either endpoint qualifies. For example, with onlyBoardInProject false and
		/// DeviceFrom on "B1", board "B1" returns true.
		/// </summary>
		private bool IsOnBoard(Board board, bool onlyBoardInProject)
		{
			if (DeviceFrom != null)
			{
				if (DeviceFrom.BoardName == null & onlyBoardInProject)
				{
					return true;
				}

				if (string.Compare(DeviceFrom.BoardName, board.Name) == 0)
				{
					return true;
				}
			}

			if (DeviceTo != null)
			{
				if (DeviceTo.BoardName == null & onlyBoardInProject)
				{
					return true;
				}

				if (string.Compare(DeviceTo.BoardName, board.Name) == 0)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Enables the <see cref="ConnectDevices"/> connection by connecting
		/// and enabling all pin-pairs that were established in
		/// <see cref="Resolve(ConnectorResolveContext)"/>.
		/// </summary>
		public void Enable()
		{
			// Reconnects only when there are resolved connectors that were disabled. Enabled is
			// set in every case, so an unresolved connection is connected through the context on
			// its next Resolve.
			if (Resolved && !Enabled)
			{
				foreach (var connection in m_connectors)
				{
					connection.Connect();
				}
			}
			Enabled = true;
		}

		/// <summary>
		/// Disables the <see cref="ConnectDevices"/> connection by
		/// disconnecting all pin-pairs that were established in
		/// <see cref="Resolve(ConnectorResolveContext)"/>.
		/// </summary>
		public void Disable()
		{
			if (Resolved && Enabled)
			{
				foreach (var connection in m_connectors)
				{
					connection.Disconnect();
				}
			}
			Enabled = false;
		}

	    /// <summary>
	    /// Attaches every container, but only the mismatch warning's Attach result is returned.
	    /// </summary>
	    public bool Attach(IErrorAndWarningObserver observer)
	    {
		    m_allChecks.Attach(observer);
		    m_noPinsError.Attach(observer);
			m_deviceTypeError.Attach(observer);
			return m_mismatchWarning.Attach(observer);
	    }
	}
}
