/*
 * Names a pin by an optional DeviceRef and a pin name, parsed from dotted text such as
 * "board.device.pin", "device.pin" or "pin". Resolve finds the component through the DeviceRef, or
 * falls back to a component the caller supplies, then looks the pin up in that component's Pins.
 * Resolved and NCPin cache the outcome, and Detach clears both together with the device's own
 * resolution. The output, descriptor and display members show the resolved pin when there is one,
 * otherwise the names as written. Equality, hashing and ordering use only the names.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class PinRef : IComparable<PinRef>, IComparable, IPreambleItem, IEquatable<PinRef>
    {
        public DeviceRef? Device { get; }
        public String Pin { get; }

        public NCPin? NCPin { get; protected set; }

        /// <summary>
        /// Resolve skips its work when this is true, so setting it directly suppresses resolution.
        /// </summary>
        public Boolean Resolved { get; set; }

        /// <summary>
        /// Returns the display name of the resolved pin. Otherwise, if this PinRef is unresolved, returns the pin
        /// reference written as a string.
        /// </summary>
        public String DisplayName
        {
            get
            {
                if (NCPin != null)
                    return NCPin.DisplayName;

                if (Device == null)
                    return Pin;

                return Device.DisplayName + "." + Pin;
            }
        }

        public FileLocation Location { get; set; }

        /// <summary>
        /// Construct a <see cref="PinRef"/> specifying the Device that contains the Pin.
        /// </summary>
        /// <param name="device">The Board and Device that contains the Pin.</param>
        /// <param name="pin">The Pin name.</param>
        public PinRef( DeviceRef? device, String pin )
        {
            Device = device;
            Pin = pin;
            Resolved = false;
        }

        /// <summary>
        /// Construct a <see cref="PinRef"/> specifying the Board and Device that contains the Pin.
        /// </summary>
        /// <param name="board">The name of the Board that contains the Device.</param>
        /// <param name="device">The name of the Device that contains the Pin.</param>
        /// <param name="pin">The Pin name.</param>
        public PinRef( String? board, String device, String pin ) : this(new DeviceRef(board, device), pin)
        {
            Resolved = false;
        }

        /// <summary>
        /// Construct a <see cref="PinRef"/> specifying the Device that contains the Pin, without a Board name.
        /// </summary>
        /// <param name="device">The name of the Device that contains the Pin.</param>
        /// <param name="pin">The Pin name.</param>
        public PinRef( String device, String pin ) : this(null, device, pin)
        {
            Resolved = false;
        }

        /// <summary>
        /// Construct a <see cref="PinRef"/> specifying only the Pin. 
        /// </summary>
        /// <param name="pin">The Pin name.</param>
        public PinRef(String pin) : this((DeviceRef?)null, pin)
        {
            Resolved = false;
        }

        /// <summary>
        /// Example: "U1.5" splits into ["U1","5"] and becomes device "U1", pin "5", with no board.
        /// "A.U1.5" adds board "A". Text with four or more parts matches no case, so pinRef stays
        /// null and the result is false.
        /// </summary>
        public static bool TryParse( String text, out PinRef? pinRef )
        {
            pinRef = null;

            var parts = text.Split(new[] { '.' });
            // An empty string splits into one empty part and is rejected here, as are "U1..5" and
            // whitespace-only segments.
            if (parts.Any(p => p.Trim().Length == 0)) // We don't allow ".."
                return false;

            switch (parts.Length)
            {
                case 3:
                {
                    pinRef = new PinRef(parts[0], parts[1], parts[2]);
                    break;
                }

                case 2:
                {
                    pinRef = new PinRef(parts[0], parts[1]);
                    break;
                }

                case 1:
                {
                    pinRef = new PinRef(parts[0]);
                    break;
                }
            }

            return pinRef != null;
        }

        public static PinRef Parse( String text )
        {
            if (TryParse(text, out var pinRef))
                return pinRef!;

            throw new ArgumentException("Invalid PinRef: "+text);
        }

        /// <summary>
        /// Errors from resolving the device come back prefixed with "Unable to find pin ...". When
        /// Device is null, the caller's component is used instead.
        /// </summary>
        public virtual Error? Resolve(Project project, NCComponent? nccomponent, NCBoard? contextBoard)
        {
            if (Resolved || NCPin != null)
                return null;

            var error = ResolveComponent(project, nccomponent, contextBoard, out var component);
            if (error != null)
            {
                return error.Modify(message: m => FormattableMessage.Construct($"Unable to find pin {DisplayName}: ", m) );
            }

            if (component != null)
                NCPin = component.Pins[Pin];

            // The device's resolution is undone when no pin is found, so neither part is left
            // resolved after a failure.
            if (NCPin == null)
            {
                Device?.Detach();
                
                return new Error($"Unable to find pin {Pin} on device {component.ToLink()}.");
            }

            Resolved = true;

            return null;
        }

        public Error? Resolve(Project project)
        {
            return Resolve(project, null, null);
        }

        /// <summary>
        /// Does nothing unless resolved. Otherwise it resets the device, the flag and the cached
        /// pin together.
        /// </summary>
        public virtual void Detach()
        {
            if (Resolved)
            {
                Device?.Detach();
                Resolved = false;
                NCPin = null;
            }
        }

        /// <summary>
        /// If Device is null or writes nothing in this context, only the quoted pin number is
        /// written. Otherwise the result is the device text, a dot, and the pin.
        /// </summary>
        public String OutputFormat(Board contextBoard = null, Device contextDevice = null)
        {
            var sb = new StringBuilder();

            if (Device != null)
                sb.Append(Device.OutputFormat(contextBoard, contextDevice));

            if (sb.Length == 0)
            {
                sb.Append(WriteContext.QuotePreamblePinNum(Pin));
            }
            else
            {
                sb.Append(".").Append(WriteContext.QuotePreamblePinNum(Pin));
            }

            return sb.ToString();
        }

        public override String ToString() => DisplayName;

        /// <summary>
        /// An unresolved pin builds its descriptor from the names. It flags the board for display
        /// only when a board name is present, and the device only when a DeviceRef exists.
        /// </summary>
        public PinDescriptor ToDescriptor()
        {
            if (Resolved)
                return NCPin!.ToDescriptor();

            var deviceDescriptor = Device?.ToDescriptor();

            return new PinDescriptor(deviceDescriptor, Pin)
            {
                DisplayBoardName = deviceDescriptor?.BoardName != null,
                DisplayDeviceName = Device != null,
            };
        }

        public DescriptorLink ToLink() => ToDescriptor().ToLink();

        /// <summary>
        /// When a DeviceRef exists, its resolution against contextBoard decides the component and
        /// comp is ignored. Without one, comp is the only source, and a null comp is reported as an
        /// ambiguous reference.
        /// </summary>
        protected Error? ResolveComponent(Project project, NCComponent? comp, NCBoard? contextBoard, out NCComponent? component )
        {
            Error? error = null;
            if (Device == null)
            {
                component = comp;
                if (comp == null)
                {
                    error = new Error($"Ambiguous pin reference: {ToLink()}.");
                }
            }
            else
            {
                error = Device.Resolve(project, contextBoard);
                if (error != null)
                {
                    component = null;
                }
                else
                {
                    component = Device.NCComponent!;
                }
            }

            return error;
        }

        public PinRef Clone() => CloneCore();

        /// <summary>
        /// Copies the device, via Device.Clone, and the pin name only. Location, NCPin and Resolved
        /// are not carried over, so the clone starts unresolved.
        /// </summary>
        private PinRef CloneCore() => new PinRef(Device?.Clone(), Pin);

        /// <summary>
        /// A null other makes this instance sort first. Devices are compared only when both sides
        /// have one. For example, "U1.5" against a bare "5" compares only the pin names and returns
        /// 0.
        /// </summary>
        public int CompareTo( PinRef? other )
        {
            if (other == null)
                return -1;

            if (Device != null && other.Device != null)
            {
                var devicecomp = Device.CompareTo(other.Device);
                if (devicecomp != 0)
                    return devicecomp;
            }

            return PinComparer.Instance.Compare(Pin, other.Pin);
        }

        public int CompareTo(Object? obj) => CompareTo(obj as PinRef);

        /// <summary>
        /// Object.Equals treats two null devices as equal and otherwise defers to the DeviceRef's
        /// own equality.
        /// </summary>
        public bool Equals(PinRef? other)
        {
            if (other == null)
                 return false;
            if (this.Pin != other.Pin)
                 return false;
            if (!Object.Equals(this.Device, other.Device))
                 return false;

            return true;
        }

        public override bool Equals(Object? obj) => Equals(obj as PinRef);

        public override int GetHashCode() => HashCode.Combine(Pin, Device);
    }
}
