/*
 * Wraps the RawReceive and Read calls on ITargetSwd so their IntValue result can be returned
 * directly or stored in an IntValueBuilder. length, ap and address are passed through unchanged,
 * and the builder forms assign only after the forwarded call returns.
 */
namespace MELMELIA.XJEase.Target
{
    using global::MELMELIA.Common.XJInteger;
    using JetBrains.Annotations;

    /// <summary>
    /// Extensions of ITargetSwd interface.
    /// </summary>
	[PublicAPI]
    public static class ITargetSwdExtensions
    {
        public static IntValue RawReceive([NotNull] this ITargetSwd @this, IntValue length)
        {
            IntValue result = default(IntValue);
            @this.RawReceive(length, ref result);
            return result;
        }

        public static void RawReceive([NotNull] this ITargetSwd @this, IntValue length, [NotNull] ref IntValueBuilder data)
        {
            IntValue dataLocal = default(IntValue);
            @this.RawReceive(length, ref dataLocal);
            data = (IntValueBuilder)dataLocal;
        }
        /// <summary>
        /// ap and address are forwarded in that order; the data is default(IntValue) if the
        /// forwarded call writes nothing.
        /// </summary>
        public static IntValue Read([NotNull] this ITargetSwd @this, IntValue ap, IntValue address)
        {
            IntValue result = default(IntValue);
            @this.Read(ap, address, ref result);
            return result;
        }

        public static void Read([NotNull] this ITargetSwd @this, IntValue ap, IntValue address, [NotNull] ref IntValueBuilder data)
        {
            IntValue dataLocal = default(IntValue);
            @this.Read(ap, address, ref dataLocal);
            data = (IntValueBuilder)dataLocal;
        }
    }
}
