/*
 * Adds return-value and builder forms to the CheckChain, Conntest, ConntestResult, GetJtagDevice
 * and GetJtagDeviceCount calls on ITargetJtag. Each form forwards to the overload that writes
 * through ref IntValue or ref StringValue. Return-value forms start from a default value, let the
 * forwarded call fill it, and hand it back. Builder forms fill a default local the same way and
 * then assign the explicitly cast local to the caller's builder. The builder's earlier contents
 * therefore never reach the target and are replaced, not updated.
 */
namespace MELMELIA.XJEase.Target
{
    using global::MELMELIA.Common.XJInteger;
    using JetBrains.Annotations;

    /// <summary>
    /// Extensions of ITargetJtag interface.
    /// </summary>
	[PublicAPI]
    public static class ITargetJtagExtensions
    {
        /// <summary>
        /// The ref argument here is an IntValue, so overload resolution cannot pick the builder
        /// form below, which needs a ref IntValueBuilder; the call forwards and does not recurse.
        /// If the forwarded call writes nothing, default(IntValue) is returned.
        /// </summary>
        public static IntValue CheckChain([NotNull] this ITargetJtag @this)
        {
            IntValue result = default(IntValue);
            @this.CheckChain(ref result);
            return result;
        }

        /// <summary>
        /// The caller's builder is written only after the forwarded call returns; if that call
        /// throws, the builder keeps what it held before.
        /// </summary>
        public static void CheckChain([NotNull] this ITargetJtag @this, [NotNull] ref IntValueBuilder result)
        {
            IntValue resultLocal = default(IntValue);
            @this.CheckChain(ref resultLocal);
            result = (IntValueBuilder)resultLocal;
        }
        /// <summary>
        /// Returns what the single-output overload writes, the same value that the builder form
        /// below stores as errors.
        /// </summary>
        public static IntValue Conntest([NotNull] this ITargetJtag @this)
        {
            IntValue result = default(IntValue);
            @this.Conntest(ref result);
            return result;
        }

        public static void Conntest([NotNull] this ITargetJtag @this, [NotNull] ref IntValueBuilder errors)
        {
            IntValue errorsLocal = default(IntValue);
            @this.Conntest(ref errorsLocal);
            errors = (IntValueBuilder)errorsLocal;
        }
        /// <summary>
        /// Same as the form without a debug level, except that debugLevel is passed on unchanged.
        /// </summary>
        public static IntValue Conntest([NotNull] this ITargetJtag @this, IntValue debugLevel)
        {
            IntValue result = default(IntValue);
            @this.Conntest(debugLevel, ref result);
            return result;
        }

        public static void Conntest([NotNull] this ITargetJtag @this, IntValue debugLevel, [NotNull] ref IntValueBuilder errors)
        {
            IntValue errorsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errorsLocal);
            errors = (IntValueBuilder)errorsLocal;
        }

        /// <summary>
        /// Seven overloads from here cover every mix of IntValue and IntValueBuilder for errors,
        /// nets and pins except all three IntValue, which is the form they forward to. Outputs
        /// declared as IntValue go straight through, so the target writes into the caller's
        /// variable. Only builder outputs go through a default local that is cast and assigned
        /// after the call.
        /// </summary>
        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValue errors
            , [NotNull] ref IntValue nets
            , [NotNull] ref IntValueBuilder pins)
        {
            IntValue pinsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errors, ref nets, ref pinsLocal);
            pins = (IntValueBuilder)pinsLocal;
        }

        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValue errors
            , [NotNull] ref IntValueBuilder nets
            , [NotNull] ref IntValue pins)
        {
            IntValue netsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errors, ref netsLocal, ref pins);
            nets = (IntValueBuilder)netsLocal;
        }

        /// <summary>
        /// For example, with errors as IntValue and the other two as builders, errors is filled in
        /// place, and nets then pins are assigned from their locals once the call returns. An
        /// exception leaves both builders as they were.
        /// </summary>
        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValue errors
            , [NotNull] ref IntValueBuilder nets
            , [NotNull] ref IntValueBuilder pins)
        {
            IntValue netsLocal = default(IntValue);
            IntValue pinsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errors, ref netsLocal, ref pinsLocal);
            nets = (IntValueBuilder)netsLocal;
            pins = (IntValueBuilder)pinsLocal;
        }

        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValueBuilder errors
            , [NotNull] ref IntValue nets
            , [NotNull] ref IntValue pins)
        {
            IntValue errorsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errorsLocal, ref nets, ref pins);
            errors = (IntValueBuilder)errorsLocal;
        }

        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValueBuilder errors
            , [NotNull] ref IntValue nets
            , [NotNull] ref IntValueBuilder pins)
        {
            IntValue errorsLocal = default(IntValue);
            IntValue pinsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errorsLocal, ref nets, ref pinsLocal);
            errors = (IntValueBuilder)errorsLocal;
            pins = (IntValueBuilder)pinsLocal;
        }

        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValueBuilder errors
            , [NotNull] ref IntValueBuilder nets
            , [NotNull] ref IntValue pins)
        {
            IntValue errorsLocal = default(IntValue);
            IntValue netsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errorsLocal, ref netsLocal, ref pins);
            errors = (IntValueBuilder)errorsLocal;
            nets = (IntValueBuilder)netsLocal;
        }

        /// <summary>
        /// With all three outputs as builders, nothing the caller holds is passed in; every output
        /// starts from default and comes only from the forwarded call.
        /// </summary>
        public static void Conntest(
            [NotNull] this ITargetJtag @this
            , IntValue debugLevel
            , [NotNull] ref IntValueBuilder errors
            , [NotNull] ref IntValueBuilder nets
            , [NotNull] ref IntValueBuilder pins)
        {
            IntValue errorsLocal = default(IntValue);
            IntValue netsLocal = default(IntValue);
            IntValue pinsLocal = default(IntValue);
            @this.Conntest(debugLevel, ref errorsLocal, ref netsLocal, ref pinsLocal);
            errors = (IntValueBuilder)errorsLocal;
            nets = (IntValueBuilder)netsLocal;
            pins = (IntValueBuilder)pinsLocal;
        }
        /// <summary>
        /// index is handed on unchanged; no range check on it happens here.
        /// </summary>
        public static StringValue ConntestResult([NotNull] this ITargetJtag @this, IntValue index)
        {
            StringValue result = default(StringValue);
            @this.ConntestResult(index, ref result);
            return result;
        }

        /// <summary>
        /// Same flow as the IntValue builder forms, with StringValue and StringValueBuilder in
        /// their place.
        /// </summary>
        public static void ConntestResult([NotNull] this ITargetJtag @this, IntValue index, [NotNull] ref StringValueBuilder errorText)
        {
            StringValue errorTextLocal = default(StringValue);
            @this.ConntestResult(index, ref errorTextLocal);
            errorText = (StringValueBuilder)errorTextLocal;
        }
        /// <summary>
        /// chainIndex and deviceIndex are passed through as given, and the result is
        /// default(StringValue) if the forwarded call writes nothing.
        /// </summary>
        public static StringValue GetJtagDevice([NotNull] this ITargetJtag @this, IntValue chainIndex, IntValue deviceIndex)
        {
            StringValue result = default(StringValue);
            @this.GetJtagDevice(chainIndex, deviceIndex, ref result);
            return result;
        }

        public static void GetJtagDevice([NotNull] this ITargetJtag @this, IntValue chainIndex, IntValue deviceIndex, [NotNull] ref StringValueBuilder result)
        {
            StringValue resultLocal = default(StringValue);
            @this.GetJtagDevice(chainIndex, deviceIndex, ref resultLocal);
            result = (StringValueBuilder)resultLocal;
        }
        /// <summary>
        /// Returns the count written for chainIndex, or default(IntValue) if nothing is written.
        /// </summary>
        public static IntValue GetJtagDeviceCount([NotNull] this ITargetJtag @this, IntValue chainIndex)
        {
            IntValue result = default(IntValue);
            @this.GetJtagDeviceCount(chainIndex, ref result);
            return result;
        }

        public static void GetJtagDeviceCount([NotNull] this ITargetJtag @this, IntValue chainIndex, [NotNull] ref IntValueBuilder count)
        {
            IntValue countLocal = default(IntValue);
            @this.GetJtagDeviceCount(chainIndex, ref countLocal);
            count = (IntValueBuilder)countLocal;
        }
    }
}
