using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.GenericComponents.Contracts;
using Melnotro.SystemBOM;
using CatalogData = PartCatalog.Contracts.Data;
using Xunit;

namespace Scaffold.Tests
{
    /// <summary>
    /// System BOM file (072), generic component comment (120), supplier link merging (031), part
    /// catalog search request (075).
    /// </summary>
    public class ContractsTests
    {
        [Fact]
        public void SystemBom_SavesAndLoadsItemsWithOddParameterNames()
        {
            var bom = new SystemBom { Currency = "EUR", ProductionQuantity = 5 };
            var item = new BomItem();
            item.Parameters["Designator"] = "R1, R2";
            item.Parameters["Quantity"] = "2";
            item.Parameters["Supplier Part Number 1"] = "296-1234-ND";
            bom.Items.Add(item);

            var stream = new MemoryStream();
            bom.Save(stream);
            stream.Position = 0;
            var loaded = SystemBom.Load(stream);

            Assert.Equal("EUR", loaded.Currency);
            var loadedItem = loaded.Items.Single();
            Assert.Equal("R1, R2", loadedItem.Designator);
            Assert.Equal(2u, loadedItem.Quantity);
            Assert.Equal("296-1234-ND", loadedItem.Parameters["Supplier Part Number 1"]);
        }

        [Fact]
        public void GetCommentValueForGenericComponent_JoinsValuesInKeyOrder()
        {
            var parameters = new Dictionary<string, string> { { "Value", "10k" }, { "Package", "0603" }, { "Component Type", "Resistor" }, { "Tolerance", "" } };
            Assert.Equal("R1,0603,10k", ParametersBuilder.GetCommentValueForGenericComponent("R1", parameters));
        }

        [Fact]
        public void Metadata_EmptyDictionaryReadsBackEmpty()
        {
            var line = new Dictionary<string, string>().ToMetadataLine(includePrefix: true);

            Assert.Empty(new[] { line }.TryParseMetadata());
        }

        [Fact]
        public void MergeSupplierLinks_JoinsLinksOfTheSamePartFromSeveralFinds()
        {
            var provider = new PartProviderInfo("Cloud", "{A1}", PartProviderType.Melnotro);
            ManufacturerPart Find(string sku) => new ManufacturerPart
            {
                ProviderInfo = provider, Id = "42", Manufacturer = "TI", PartNumber = "LM317T",
                SupplierLinks = new List<SupplierPart> { new SupplierPart { SupplierName = "DigiKey", SupplierPartNumber = sku } }
            };

            var merged = SupplierLinksHelper.MergeSupplierLinks(new[] { Find("A"), Find("B"), Find("A") });

            var part = Assert.Single(merged);
            Assert.Equal(new[] { "A", "B" }, part.SupplierLinks.Select(l => l.SupplierPartNumber).OrderBy(s => s));
        }

        [Fact]
        public void PartSearchRequest_WithCombinedFiltersIsSentAndReadBack()
        {
            var serializer = new DataContractSerializer(typeof(CatalogData.PartSearchRequest));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new CatalogData.PartSearchRequest { SearchValue = "LM317", FilterPartItem = CatalogData.FilterPartItem.InStock | CatalogData.FilterPartItem.Rohs });
            stream.Position = 0;

            Assert.Equal(CatalogData.FilterPartItem.InStock | CatalogData.FilterPartItem.Rohs, ((CatalogData.PartSearchRequest)serializer.ReadObject(stream)).FilterPartItem);
        }
    }
}
