/*
 * Domain form of one supplier offer, converted explicitly to and from SupplierDataDto. The
 * nullable Stock and LastUpdate are carried in the DTO as a plain value plus a Specified flag, and
 * they become null again when that flag is false. Every other field is copied unchanged.
 */
using System;
using DataModel = Melnotro.SystemBOM.DataModel;

namespace Melnotro.SystemBOM
{
    public sealed class SupplierData
    {
        public string Name { get; set; }
        public string Spn { get; set; }
        public bool Pinned { get; set; }
        public uint Priority { get; set; }
        /// <summary>
        /// Null means that no stock figure is known, which is distinct from a stock of 0.
        /// </summary>
        public int? Stock { get; set; }
        public DateTime? LastUpdate { get; set; }
        public string SupplierUrl { get; set; }
        public int OrderQuantity { get; set; }
        public double UnitPrice { get; set; }
        public double OrderPrice { get; set; }
        public string Currency { get; set; }
        public string Packaging { get; set; }
        public static explicit operator DataModel.SupplierDataDto(SupplierData data)
        {
            // A missing value is stored as 0 or default(DateTime) with its flag false. For
            // example, Stock null gives StockSpecified false and Stock 0, while Stock 0 gives
            // StockSpecified true and Stock 0.
            return new DataModel.SupplierDataDto
            {
                Name = data.Name,
                Spn = data.Spn,
                Pinned = data.Pinned,
                Priority = data.Priority,
                StockSpecified = data.Stock.HasValue,
                Stock = data.Stock ?? 0,
                LastUpdateSpecified = data.LastUpdate.HasValue,
                LastUpdate = data.LastUpdate ?? default(DateTime),
                SupplierUrl = data.SupplierUrl,
                OrderQuantity = data.OrderQuantity,
                UnitPrice = data.UnitPrice,
                OrderPrice = data.OrderPrice,
                Currency = data.Currency,
                Packaging = data.Packaging
            };
        }
        public static explicit operator SupplierData(DataModel.SupplierDataDto dataDto)
        {
            // Only the flags decide nullness, so a stored 0 with StockSpecified false comes back
            // as null.
            return new SupplierData
            {
                Name = dataDto.Name,
                Spn = dataDto.Spn,
                Pinned = dataDto.Pinned,
                Priority = dataDto.Priority,
                Stock = dataDto.StockSpecified ? new int?(dataDto.Stock) : null,
                LastUpdate = dataDto.LastUpdateSpecified ? new DateTime?(dataDto.LastUpdate) : null,
                SupplierUrl = dataDto.SupplierUrl,
                OrderQuantity = dataDto.OrderQuantity,
                UnitPrice = dataDto.UnitPrice,
                OrderPrice = dataDto.OrderPrice,
                Currency = dataDto.Currency,
                Packaging = dataDto.Packaging
            };
        }
    }
}
