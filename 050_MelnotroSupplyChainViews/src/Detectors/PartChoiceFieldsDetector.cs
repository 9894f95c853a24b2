using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melnotro.SupplyChain.Views.Detectors
{
    /// <summary>
    /// Finds pairs of parameters that together name a part choice: a company field and its part
    /// number field with the same number suffix, e.g. "Manufacturer 1" and "Manufacturer Part
    /// Number 1". Names are compared ignoring case, spaces, '_' and '-'. One group is returned
    /// per spelling of the company field, its pairs ordered by suffix.
    /// </summary>
    public abstract class PartChoiceFieldsDetectorBase
    {
        private static readonly Regex suffixPattern = new Regex(@"^(?<key>.*?)(?<number>\d*)$");

        public class Item
        {
            public Item(string name, string partNumber)
            {
                Name = name;
                PartNumber = partNumber;
            }

            public string Name { get; }

            public string PartNumber { get; }
        }

        protected abstract string[] NameKeys { get; }

        protected abstract string[] PartNumberKeys { get; }

        public IEnumerable<IEnumerable<Item>> Do(IEnumerable<string> parameterNames)
        {
            var fields = parameterNames.Where(i => !string.IsNullOrEmpty(i)).Distinct().Select(Parse).ToList();
            var nameFields = fields.Where(i => NameKeys.Contains(i.Key)).ToList();
            var partNumberFields = fields.Where(i => PartNumberKeys.Contains(i.Key)).ToList();

            return nameFields
                .Select(name => new { name, partNumber = partNumberFields.FirstOrDefault(i => i.Number == name.Number) })
                .Where(i => i.partNumber.Field != null)
                .GroupBy(i => i.name.Key)
                .Select(group => group.OrderBy(i => i.name.Number.Length).ThenBy(i => i.name.Number)
                    .Select(i => new Item(i.name.Field, i.partNumber.Field)).ToList())
                .ToList();
        }

        private static (string Field, string Key, string Number) Parse(string field)
        {
            var normalized = Regex.Replace(field, @"[\s_\-]", string.Empty).ToLowerInvariant();
            var match = suffixPattern.Match(normalized);
            return (field, match.Groups["key"].Value, match.Groups["number"].Value);
        }
    }

    public class PartChoiceFieldsDetectorManufacturer : PartChoiceFieldsDetectorBase
    {
        protected override string[] NameKeys { get; } = { "manufacturer", "manufacturername", "mfr", "mfrname", "mfg", "mfgname" };

        protected override string[] PartNumberKeys { get; } =
            { "manufacturerpartnumber", "manufacturerpartno", "manufacturerpn", "mpn", "mfrpartnumber", "mfrpn", "mfgpartnumber", "mfgpn" };
    }

    public class PartChoiceFieldsDetectorSupplier : PartChoiceFieldsDetectorBase
    {
        protected override string[] NameKeys { get; } = { "supplier", "suppliername", "vendor", "vendorname", "distributor" };

        protected override string[] PartNumberKeys { get; } =
            { "supplierpartnumber", "supplierpartno", "supplierpn", "spn", "vendorpartnumber", "vendorpn", "distributorpartnumber", "ordercode" };
    }
}
