/*
 * Domain form of a manufacturer entry, converted explicitly to and from ManufacturerDataDto by
 * copying each scalar field and converting every supplier through SupplierData's own operators.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel = Melnotro.SystemBOM.DataModel;

namespace Melnotro.SystemBOM
{
    public sealed class ManufacturerData
    {
        public string Name { get; set; }
        public string Mpn { get; set; }
        public uint Rank { get; set; }
        public LifecycleStatusId LifecycleStatus { get; set; }
        public string ManufacturerUrl { get; set; }
        public string PhotoUrl { get; set; }
        public string Packaging { get; set; }
        /// <summary>
        /// The setter is private, so outside the class the list can only be changed in place; the
        /// conversion operator replaces it through its object initializer.
        /// </summary>
        public List<SupplierData> Suppliers { get; private set; } = new List<SupplierData>();
        public static explicit operator DataModel.ManufacturerDataDto(ManufacturerData data)
        {
            // An empty supplier list becomes null, so no empty SUPPLIERS element is produced.
            return new DataModel.ManufacturerDataDto
            {
                Name = data.Name,
                Mpn = data.Mpn,
                Rank = data.Rank,
                LifecycleStatus = data.LifecycleStatus,
                ManufacturerUrl = data.ManufacturerUrl,
                PhotoUrl = data.PhotoUrl,
                Packaging = data.Packaging,
                Suppliers = data.Suppliers.Count > 0 ? data.Suppliers.Select(s => (DataModel.SupplierDataDto)s).ToArray() : null
            };
        }
        public static explicit operator ManufacturerData(DataModel.ManufacturerDataDto dataDto)
        {
            // A null supplier array becomes an empty list, so Suppliers is never null after
            // conversion; with the reverse direction, an empty list and null both come back as
            // empty.
            return new ManufacturerData
            {
                Name = dataDto.Name,
                Mpn = dataDto.Mpn,
                Rank = dataDto.Rank,
                LifecycleStatus = dataDto.LifecycleStatus,
                ManufacturerUrl = dataDto.ManufacturerUrl,
                PhotoUrl = dataDto.PhotoUrl,
                Packaging = dataDto.Packaging,
                Suppliers = dataDto.Suppliers?.Select(s => (SupplierData)s).ToList() ?? new List<SupplierData>()
            };
        }
    }
}
