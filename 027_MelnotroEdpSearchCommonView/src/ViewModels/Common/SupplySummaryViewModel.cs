/*
 * Loader for a part's supply summary: stock status, unit price status, minimal order quantity and
 * unit price. OnLoaded copies each value from the loaded DTO and fills missing status fields with
 * placeholders, so the status bindings always get a value.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto;
using Melnotro.SupplyChain.Views;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common
{
    public class SupplySummaryViewModel : LoaderViewModelBase<SupplySummaryDto>
    {
        private AttentionedValue stockStatus;
        private AttentionedValue unitPriceStatus;
        private AttentionedValue minimalOrderQuantity;
        private decimal? unitPrice;

        public SupplySummaryViewModel(SupplySummaryDto result)
            : base(result)
        {
        }

        public SupplySummaryViewModel(Func<Task<SupplySummaryDto>> getSupplySummaryAsync)
            : base(getSupplySummaryAsync)
        {
        }

        public AttentionedValue StockStatus
        {
            get => stockStatus;
            set => Set(ref stockStatus, value);
        }

        public AttentionedValue UnitPriceStatus
        {
            get => unitPriceStatus;
            set=>Set(ref unitPriceStatus, value);
        }

        public AttentionedValue MinimalOrderQuantity
        {
            get => minimalOrderQuantity;
            set=>Set(ref minimalOrderQuantity, value);
        }

        public decimal? UnitPrice
        {
            get => unitPrice;
            set=> Set(ref unitPrice, value);
        }

        protected override void OnLoaded(SupplySummaryDto result)
        {
            // A null DTO or null field is shown as "-". The stock and unit price placeholders
            // carry no attention level, while the order-quantity placeholder is marked Info.
            StockStatus = result?.StockStatus ?? new AttentionedValue("-", AttentionLevel.None);
            UnitPriceStatus = result?.UnitPriceStatus ?? new AttentionedValue("-", AttentionLevel.None);
            MinimalOrderQuantity = result?.MinimalOrderQuantity ?? new AttentionedValue("-", AttentionLevel.Info);
            // Unlike the status fields, a missing price gets no placeholder and stays null.
            UnitPrice = result?.UnitPrice;

            // Only a null DTO gives false; a DTO whose fields are all null still counts as a
            // result.
            HasResult = result != null;
        }
    }
}
