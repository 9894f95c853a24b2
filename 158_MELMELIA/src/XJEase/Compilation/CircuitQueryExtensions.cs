/*
 * Checks, at compile time, circuit item references whose value is a constant string against the
 * circuit data that CircuitQuery exposes. ValidateItemRef first rejects several items where only
 * one is allowed. It then sends each constant reference to a local validator chosen by the item
 * type, and returns the first Error it gets, or null. The local functions capture query, index,
 * type and errorCategory from the outer call. Non-constant references pass through untouched.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MELMELIA.Errors;
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Compilation
{
    static class CircuitQueryExtensions
    {
        public static Error ValidateItemRef ( this CircuitQuery query, List<CircuitItemRef> itemRefs,
            int index, CircuitItemType type, bool listAllowed, ErrorCategory errorCategory )
        {
            // An empty list is not rejected here; it produces no error at all. A list error is
            // reported at the first item's location.
            if ( !listAllowed && itemRefs.Count > 1 )
            {
                return new Error(errorCategory, itemRefs[0].Location, $"Only one item expected.");
            }

            // If the ref is a const, then validate.
            foreach ( CircuitItemRef item in itemRefs )
            {
                // Only constant references can be looked up now; variables and macros are left for
                // run time.
                if ( item.Ref.IsConst() )
                {
                    string itemString = item.Ref.UnwrapConstString().Value;
                    Error err = ValidateCircuitItemRef(item, itemString);
                    if ( err != null )
                    {
                        // Validation stops at the first failing item, so later items are not
                        // checked.
                        return err;
                    }
                }
            }

            return null;

            // For efficiency and simplicity, we validate devices/pins here during
            // compilation, so that we don't have to check them at run-time.
            // If the user is using variables or macros the devices/pins are not const
            // and so are not validated here.
            Error ValidateCircuitItemRef ( CircuitItemRef item, string itemString )
            {
                // Any type other than the four listed is treated as an internal compiler error,
                // not a user error.
                switch ( type )
                {
                    case CircuitItemType.Device:
                        return ValidateDevice(item, itemString);
                    case CircuitItemType.JtagDevice:
                        return ValidateJtagDevice(item, itemString);
                    case CircuitItemType.Net:
                        return ValidateNet(item, itemString);
                    case CircuitItemType.Pin:
                        return ValidatePin(item, itemString);
                    default:
                        throw new InternalCompilerException("Invalid circuit item type");
                }
            }

            Error ValidateDevice ( CircuitItemRef item, string itemString )
            {
                ReferenceParseResult result = query.FindDevice(itemString);
                DeviceDescriptor dev = result.FirstDevice;
                if ( dev == null )
                {
                    // A missing device may still be accepted when the query says to suppress the
                    // missing JTAG device error for this lookup.
                    if ( query.ShouldSuppressMissingJtagDeviceError(result) )
                    {
                        return null;
                    }

                    return new Error(errorCategory, item.Location, $"Invalid device '{itemString}'.");
                }

                int pinCount = query.GetDevicePinCount(dev);
                // The index must be below the pin count. With 8 pins, index 7 passes and index 8
                // fails, unless the query suppresses missing pin errors for that device.
                if ( index >= pinCount && !query.ShouldSuppressMissingPinError(dev))
                {
                    return new Error(errorCategory, item.Location, $"Index '{index}' out of range.");
                }

                return null;
            }

            Error ValidateJtagDevice ( CircuitItemRef item, string itemString )
            {
                JtagDeviceDescriptor dev = query.FindJtagDevice(itemString, out bool isMissing);
                // A JTAG device flagged as missing is accepted before the null check, so no lookup
                // error is given for it.
                if ( isMissing )
                {
                    return null;
                }
                if ( dev == null )
                {
                    // A second, general lookup decides the message: the device does not exist, it
                    // has several cores and no core was named, or it exists but is not JTAG.
                    var result = query.FindDevice(itemString);
                    if ( result.FirstDevice == null )
                    {
                        return new Error(errorCategory, item.Location, $"Invalid device '{itemString}'.");
                    }

                    else if ( query.IsMulticoreDevice(itemString) )
                    {
                        return new Error(errorCategory, item.Location, $"Device '{itemString}' contains multiple cores and no core name has been specified.");
                    }

                    else
                    {
                        return new Error(errorCategory, item.Location, $"Device '{itemString}' is not a JTAG device.");
                    }
                }

                int pinCount = query.GetDevicePinCount(dev);
                // Unlike ValidateDevice, an out-of-range index has no suppression case here.
                if ( index >= pinCount )
                {
                    return new Error(errorCategory, item.Location, $"Index '{index}' out of range.");
                }

                return null;
            }

            Error ValidateNet ( CircuitItemRef item, string itemString )
            {
                NetDescriptor net = query.FindNet(itemString);
                if ( net == null )
                {
                    return new Error(errorCategory, item.Location, $"Invalid net '{itemString}'.");
                }
                
                int pinCount = query.GetNetPinCount(net);
                if ( index >= pinCount )
                {
                    return new Error(errorCategory, item.Location,$"Index '{index}' out of range.");
                }

                return null;
            }

            Error ValidatePin ( CircuitItemRef item, string itemString )
            {
                PinDescriptor pin = query.FindPin(itemString, out bool missing);
                // A null pin is accepted when the query flags it as missing. The index is not
                // checked for pins.
                if ( pin == null && !missing)
                {
                    return new Error(errorCategory, item.Location, $"Invalid pin '{itemString}'.");
                }

                return null;
            }
        }
    }
}
