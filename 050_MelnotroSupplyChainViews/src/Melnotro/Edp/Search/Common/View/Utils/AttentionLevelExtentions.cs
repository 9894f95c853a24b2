/*
 * Converts a view attention level to the supplier-link attention level of the same name, one to
 * one. Any value outside the five named cases throws ArgumentOutOfRangeException instead of
 * falling back to a default. A new attention level therefore needs its own case here.
 */
using System;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.Edp.Search.Common.View.Utils
{
    public static class AttentionLevelExtentions
    {
        public static SupplierLinkAttentionLevel ToSupplierLinkAttentionLevel(this AttentionLevel level)
        {
            switch (level)
            {
                case AttentionLevel.Neutral:
                    return SupplierLinkAttentionLevel.Neutral;

                case AttentionLevel.Good:
                    return SupplierLinkAttentionLevel.Good;

                case AttentionLevel.Critical:
                    return SupplierLinkAttentionLevel.Critical;

                case AttentionLevel.Attention:
                    return SupplierLinkAttentionLevel.Attention;

                case AttentionLevel.Unknown:
                    return SupplierLinkAttentionLevel.Unknown;

                default:
                    throw new ArgumentOutOfRangeException(nameof(level));
            }
        }
    }


}
