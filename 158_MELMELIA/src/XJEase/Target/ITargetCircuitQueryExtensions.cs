/*
 * Adapts each query on ITargetCircuitQuery (device types, nets, pins, pin counts, pin info,
 * read/write checks) to two calling styles, built on the query's own overloads that fill a ref
 * StringValue or ref IntValue. The value form allocates a fresh result, lets the query fill it by
 * reference and returns it. The builder form allocates a temporary StringValue or IntValue and
 * runs the same query into it. Only afterwards does it convert the temporary by explicit cast into
 * the caller's StringValueBuilder or IntValueBuilder. No state is kept between calls, and the
 * query's own handling of bad references or indexes passes through unchanged.
 */
namespace MELMELIA.XJEase.Target {
using MELMELIA.Common.XJInteger;

/// <summary>
/// Overloads that share a name differ only in how a result comes back: as a return value, through a
/// ref StringValue or IntValue, or through a ref builder.
/// </summary>
public static class ITargetCircuitQueryExtensions {
    /// <summary>
    /// Value form: the new StringValue is passed by ref, so whatever the query writes into it is
    /// what the caller gets back.
    /// </summary>
    public static StringValue GetDeviceType(this ITargetCircuitQuery @this, StringValue deviceRef){
        var result = new StringValue();

        // Because a ref argument must match its parameter type exactly, this call resolves to the
        // overload taking ref StringValue rather than the builder overload below, so it does not
        // recurse.
        @this.GetDeviceType(deviceRef, ref result);

        return result;
    }
    /// <summary>
    /// Builder form: the caller's builder is never read or passed to the query. It is overwritten
    /// with the converted result, so any content it held before is dropped.
    /// </summary>
    public static void GetDeviceType(this ITargetCircuitQuery @this, StringValue deviceRef, ref StringValueBuilder result){
        StringValue tempVar = new StringValue();

        @this.GetDeviceType(deviceRef, ref tempVar);

        // The assignment happens only after the query returns, so if the query throws, the
        // caller's builder keeps its old value.
        result = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// GetNetFromPin has two input forms, a BusRef and a StringValue pin reference, and each has a
    /// value variant and a builder variant that route to the matching query overload.
    /// </summary>
    public static StringValue GetNetFromPin(this ITargetCircuitQuery @this, BusRef bus){
        var netName = new StringValue();

        @this.GetNetFromPin(bus, ref netName);

        return netName;
    }
    public static void GetNetFromPin(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder netName){
        StringValue tempVar = new StringValue();

        @this.GetNetFromPin(bus, ref tempVar);

        netName = (StringValueBuilder) tempVar;
    }

    public static StringValue GetNetFromPin(this ITargetCircuitQuery @this, StringValue pinRef){
        var netName = new StringValue();

        @this.GetNetFromPin(pinRef, ref netName);

        return netName;
    }
    public static void GetNetFromPin(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValueBuilder netName){
        StringValue tempVar = new StringValue();

        @this.GetNetFromPin(pinRef, ref tempVar);

        netName = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// Counts come back as IntValue, wrapped the same way with IntValue in place of StringValue.
    /// </summary>
    public static IntValue GetPinCountOnDevice(this ITargetCircuitQuery @this, StringValue deviceRef){
        var count = new IntValue();

        @this.GetPinCountOnDevice(deviceRef, ref count);

        return count;
    }
    /// <summary>
    /// The IntValueBuilder result is produced from the temporary by explicit cast, as with the
    /// string builders.
    /// </summary>
    public static void GetPinCountOnDevice(this ITargetCircuitQuery @this, StringValue deviceRef, ref IntValueBuilder count){
        IntValue tempVar = new IntValue();

        @this.GetPinCountOnDevice(deviceRef, ref tempVar);

        count = (IntValueBuilder) tempVar;
    }

    public static IntValue GetPinCountOnNet(this ITargetCircuitQuery @this, StringValue netRef){
        var count = new IntValue();

        @this.GetPinCountOnNet(netRef, ref count);

        return count;
    }
    public static void GetPinCountOnNet(this ITargetCircuitQuery @this, StringValue netRef, ref IntValueBuilder count){
        IntValue tempVar = new IntValue();

        @this.GetPinCountOnNet(netRef, ref tempVar);

        count = (IntValueBuilder) tempVar;
    }

    public static StringValue GetPinFromBus(this ITargetCircuitQuery @this, BusRef bus){
        var pin = new StringValue();

        @this.GetPinFromBus(bus, ref pin);

        return pin;
    }
    public static void GetPinFromBus(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder pin){
        StringValue tempVar = new StringValue();

        @this.GetPinFromBus(bus, ref tempVar);

        pin = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// GetPinInfo returns three strings through refs, and each of board, device and pinNum may be a
    /// StringValue or a StringValueBuilder. This class supplies every combination with at least one
    /// builder, seven for BusRef input and seven for a StringValue pin reference. Each one forwards
    /// to the overload taking three ref StringValue.
    /// </summary>
    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValue board, ref StringValue device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        // board and device are passed straight through, so the query writes them in place; only
        // pinNum goes through the temporary.
        @this.GetPinInfo(bus, ref board, ref device, ref tempVar);

        pinNum = (StringValueBuilder) tempVar;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValue board, ref StringValueBuilder device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        @this.GetPinInfo(bus, ref board, ref tempVar, ref pinNum);

        device = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// Example: board stays a StringValue filled in place, while device and pinNum are read into
    /// tempVar and tempVar1 and converted after the call, device first, then pinNum.
    /// </summary>
    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValue board, ref StringValueBuilder device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(bus, ref board, ref tempVar, ref tempVar1);

        device = (StringValueBuilder) tempVar;

        pinNum = (StringValueBuilder) tempVar1;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder board, ref StringValue device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        @this.GetPinInfo(bus, ref tempVar, ref device, ref pinNum);

        board = (StringValueBuilder) tempVar;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder board, ref StringValue device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(bus, ref tempVar, ref device, ref tempVar1);

        board = (StringValueBuilder) tempVar;

        pinNum = (StringValueBuilder) tempVar1;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder board, ref StringValueBuilder device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(bus, ref tempVar, ref tempVar1, ref pinNum);

        board = (StringValueBuilder) tempVar;

        device = (StringValueBuilder) tempVar1;
    }

    /// <summary>
    /// All three outputs are builders, so three temporaries are needed. They are assigned to board,
    /// device and pinNum in that order, only after the single query call.
    /// </summary>
    public static void GetPinInfo(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder board, ref StringValueBuilder device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        StringValue tempVar2 = new StringValue();

        @this.GetPinInfo(bus, ref tempVar, ref tempVar1, ref tempVar2);

        board = (StringValueBuilder) tempVar;

        device = (StringValueBuilder) tempVar1;

        pinNum = (StringValueBuilder) tempVar2;
    }

    /// <summary>
    /// These are the same seven combinations as the BusRef group, taking a StringValue pin
    /// reference instead of a BusRef.
    /// </summary>
    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValue board, ref StringValue device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        @this.GetPinInfo(pinRef, ref board, ref device, ref tempVar);

        pinNum = (StringValueBuilder) tempVar;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValue board, ref StringValueBuilder device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        @this.GetPinInfo(pinRef, ref board, ref tempVar, ref pinNum);

        device = (StringValueBuilder) tempVar;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValue board, ref StringValueBuilder device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(pinRef, ref board, ref tempVar, ref tempVar1);

        device = (StringValueBuilder) tempVar;

        pinNum = (StringValueBuilder) tempVar1;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValueBuilder board, ref StringValue device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        @this.GetPinInfo(pinRef, ref tempVar, ref device, ref pinNum);

        board = (StringValueBuilder) tempVar;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValueBuilder board, ref StringValue device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(pinRef, ref tempVar, ref device, ref tempVar1);

        board = (StringValueBuilder) tempVar;

        pinNum = (StringValueBuilder) tempVar1;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValueBuilder board, ref StringValueBuilder device, ref StringValue pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        @this.GetPinInfo(pinRef, ref tempVar, ref tempVar1, ref pinNum);

        board = (StringValueBuilder) tempVar;

        device = (StringValueBuilder) tempVar1;
    }

    public static void GetPinInfo(this ITargetCircuitQuery @this, StringValue pinRef, ref StringValueBuilder board, ref StringValueBuilder device, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        StringValue tempVar1 = new StringValue();

        StringValue tempVar2 = new StringValue();

        @this.GetPinInfo(pinRef, ref tempVar, ref tempVar1, ref tempVar2);

        board = (StringValueBuilder) tempVar;

        device = (StringValueBuilder) tempVar1;

        pinNum = (StringValueBuilder) tempVar2;
    }

    /// <summary>
    /// index is passed unchanged; any range check on it is left to the query, not to this wrapper.
    /// </summary>
    public static StringValue GetPinOnDevice(this ITargetCircuitQuery @this, StringValue deviceRef, IntValue index){
        var pin = new StringValue();

        @this.GetPinOnDevice(deviceRef, index, ref pin);

        return pin;
    }
    public static void GetPinOnDevice(this ITargetCircuitQuery @this, StringValue deviceRef, IntValue index, ref StringValueBuilder pin){
        StringValue tempVar = new StringValue();

        @this.GetPinOnDevice(deviceRef, index, ref tempVar);

        pin = (StringValueBuilder) tempVar;
    }

    public static StringValue GetPinOnNet(this ITargetCircuitQuery @this, StringValue netRef, IntValue index){
        var pin = new StringValue();

        @this.GetPinOnNet(netRef, index, ref pin);

        return pin;
    }
    public static void GetPinOnNet(this ITargetCircuitQuery @this, StringValue netRef, IntValue index, ref StringValueBuilder pin){
        StringValue tempVar = new StringValue();

        @this.GetPinOnNet(netRef, index, ref tempVar);

        pin = (StringValueBuilder) tempVar;
    }

    public static StringValue Pinnum(this ITargetCircuitQuery @this, BusRef bus){
        var pinNum = new StringValue();

        @this.Pinnum(bus, ref pinNum);

        return pinNum;
    }
    public static void Pinnum(this ITargetCircuitQuery @this, BusRef bus, ref StringValueBuilder pinNum){
        StringValue tempVar = new StringValue();

        @this.Pinnum(bus, ref tempVar);

        pinNum = (StringValueBuilder) tempVar;
    }

    /// <summary>
    /// Readable and Writeable report their answer as an IntValue. This layer does not interpret it;
    /// it only hands back what the query wrote.
    /// </summary>
    public static IntValue Readable(this ITargetCircuitQuery @this, BusRef bus){
        var result = new IntValue();

        @this.Readable(bus, ref result);

        return result;
    }
    public static void Readable(this ITargetCircuitQuery @this, BusRef bus, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Readable(bus, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Writeable(this ITargetCircuitQuery @this, BusRef bus){
        var result = new IntValue();

        @this.Writeable(bus, ref result);

        return result;
    }
    public static void Writeable(this ITargetCircuitQuery @this, BusRef bus, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Writeable(bus, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    /// <summary>
    /// Writeable has three input forms: the bus alone, the bus with an IntValue proposed value, and
    /// the bus with an InputWriteValue. Each forwards the proposed value unchanged to the query
    /// overload with the same parameter type.
    /// </summary>
    public static IntValue Writeable(this ITargetCircuitQuery @this, BusRef bus, IntValue proposedValue){
        var result = new IntValue();

        @this.Writeable(bus, proposedValue, ref result);

        return result;
    }
    public static void Writeable(this ITargetCircuitQuery @this, BusRef bus, IntValue proposedValue, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Writeable(bus, proposedValue, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }

    public static IntValue Writeable(this ITargetCircuitQuery @this, BusRef bus, InputWriteValue proposedValue){
        var result = new IntValue();

        @this.Writeable(bus, proposedValue, ref result);

        return result;
    }
    /// <summary>
    /// As in the other builder forms, the result builder is replaced only once the query has
    /// returned.
    /// </summary>
    public static void Writeable(this ITargetCircuitQuery @this, BusRef bus, InputWriteValue proposedValue, ref IntValueBuilder result){
        IntValue tempVar = new IntValue();

        @this.Writeable(bus, proposedValue, ref tempVar);

        result = (IntValueBuilder) tempVar;
    }
}
}
