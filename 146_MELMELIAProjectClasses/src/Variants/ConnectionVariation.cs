/*
 * Wraps a connection that is enabled or disabled in a variant. Its board name is set only for
 * connections inside one board, and it is taken from the connection's source side. Its key and its
 * missing-element error reuse the connection's own error display.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Variants
{
    public class ConnectionVariation : Variation, MELMELIA.Collections.IDeepEquatable<ConnectionVariation>
    {
        public ConnectionVariation(IConnectionListItem connection)
        {
            // The connection is required because every member below reads it without a null check.
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            Location = Connection.Location;
        }

        public IConnectionListItem Connection { get; }

        /// <summary>
        /// Connections that are not intra-board have no single board, so they report null, and two
        /// such variations compare equal on board name.
        /// </summary>
        public override string BoardName
        {
            get
            {
                if (!Connection.IsIntraBoardCnxn)
                {
                    return null;
                }

                return GetBoardName();
            }
        }

        /// <summary>
        /// Picks the "from" end of pin and device connections, and the device reference of a
        /// ConnectPDD. Any other connection type gives null.
        /// </summary>
        private string GetBoardName()
        {
            switch (Connection)
            {
                case ConnectPins pins:
                    return pins.PinFrom.Device.BoardName;

                case ConnectDevices devices:
                    return devices.DeviceFrom.BoardName;

                case ConnectPDD connectPdd:
                    return connectPdd.Reference.BoardName;

                default:
                    return null;
            }
        }

        public override string ElementKey => Connection.ErrorDisplay(true).ToString();

        public override MELMELIA.Errors.Error CreateMissingRootElementError()
        {
            // A ConnectPDD gets a device-style message, and its board comes from GetBoardName, so
            // a board is named even when BoardName would be null.
            if (Connection is ConnectPDD connectPdd)
            {
                return new MELMELIA.Errors.Error($"Categorised device with reference '{connectPdd.Reference.Reference}' was not found on board '{GetBoardName()}'. Failed to apply variation.");
            }

            // The parts are kept as formattable strings so the connection's display can be
            // formatted together with the text around it.
            FormattableString message = FormattableMessage.Construct(new FormattableString[]
            {
                $"Connection ",
                Connection.ErrorDisplay(true),
                $" is {Connection.Enabled.ToEnabledString()} but was not found in the root project. Failed to apply variation."
            });

            return new MELMELIA.Errors.Error(message);
        }

        public override string ToString() => string.Format("Connection {0} is {1}", Connection, Connection.Enabled.ToEnabledString());

        public override bool DeepEquals(Variation other) => DeepEquals(other as ConnectionVariation);

        /// <summary>
        /// Compares board name first, then leaves the rest to the connection's own Equals.
        /// GetHashCode uses the same two values.
        /// </summary>
        public bool DeepEquals(ConnectionVariation other)
        {
            if (other == null)
            {
                return false;
            }

            if (BoardName != other.BoardName)
            {
                return false;
            }

            return Connection.Equals(other.Connection);
        }

        public override int GetHashCode() => System.HashCode.Combine(BoardName, Connection);
    }
}
