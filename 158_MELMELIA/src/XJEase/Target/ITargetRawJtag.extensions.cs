/*
 * Gives the GetBrokenChainDetection and GetFrequency getters on ITargetRawJtag a return-value form
 * and an IntValueBuilder form, both forwarding to the overload that writes through ref IntValue.
 * The builder form fills a default local first and assigns its cast value to the builder only
 * after the call returns.
 */
namespace MELMELIA.XJEase.Target
{
    using global::MELMELIA.Common.XJInteger;
    using JetBrains.Annotations;

    /// <summary>
    /// Extensions of ITargetRawJtag interface.
    /// </summary>
	[PublicAPI]
    public static class ITargetRawJtagExtensions
    {
        public static IntValue GetBrokenChainDetection([NotNull] this ITargetRawJtag @this)
        {
            IntValue result = default(IntValue);
            @this.GetBrokenChainDetection(ref result);
            return result;
        }

        public static void GetBrokenChainDetection([NotNull] this ITargetRawJtag @this, [NotNull] ref IntValueBuilder enabled)
        {
            IntValue enabledLocal = default(IntValue);
            @this.GetBrokenChainDetection(ref enabledLocal);
            enabled = (IntValueBuilder)enabledLocal;
        }
        /// <summary>
        /// The frequency is returned exactly as the forwarded call writes it, with no unit
        /// conversion here.
        /// </summary>
        public static IntValue GetFrequency([NotNull] this ITargetRawJtag @this)
        {
            IntValue result = default(IntValue);
            @this.GetFrequency(ref result);
            return result;
        }

        public static void GetFrequency([NotNull] this ITargetRawJtag @this, [NotNull] ref IntValueBuilder frequency)
        {
            IntValue frequencyLocal = default(IntValue);
            @this.GetFrequency(ref frequencyLocal);
            frequency = (IntValueBuilder)frequencyLocal;
        }
    }
}
