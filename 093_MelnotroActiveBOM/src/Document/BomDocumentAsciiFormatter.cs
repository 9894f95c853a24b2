/*
 * Reads and writes a BOM document as a sequence of named parameter records. ReadRecords creates an
 * empty document and handles each record by its kind. It keeps the current catalog item and the
 * last top-level item as state, so part choices, solutions, links and alternate items attach to
 * whichever item record came before them. WriteRecords emits the header, every options record, the
 * catalog record, and each stocked catalog item with its own child records and alternates, and it
 * writes the item instances last. Reading therefore depends on this write order: child records
 * must follow their item, and instances must follow all the catalog items they point to.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melnotro.ActiveBOM.Document
{
    internal sealed class BomDocumentAsciiFormatter : ParametricDocumentAsciiFormatter
    {
        protected override Encoding GetEncoding()
        {
            // Supplies the platform's Encoding.Default as the text encoding for this format.
            return Encoding.Default;
        }

        protected override object ReadRecords(ParametricDocumentReader reader)
        {
            // A new document comes with its own empty catalog and default options, which the
            // records below fill in.
            IBomDocument document = BomDocument.Factory.CreateDocument();

            string recordName;
            IParameterList parameters;

            // item is the target for PartChoice, Solution and ManufacturerLink records: the last
            // catalog item, or the alternate itself after an AlternateItem record. itemParent is
            // the last top-level catalog item, and alternates are added to it.
            IActiveBomCatalogItem item = null;
            IActiveBomCatalogItem itemParent = null;

            while (reader.ReadRecord(out recordName, out parameters))
            {
                // Names that ToEnum cannot map become Unknown and are skipped rather than failing
                // the load.
                BomRecordKind recordKind = recordName.ToEnum(BomRecordKind.Unknown);

                switch (recordKind)
                {
                    case BomRecordKind.BOM:
                        // Header fields go through BomDocument.ImportFrom; the version check and
                        // upgrade happen afterwards in BomDocument.Load.
                        document.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.GeneralOptions:
                        document.Options.General.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.SortOrderOptions:
                        document.Options.SortOrder.Set(parameters.Get("SortOrder", ""));
                        break;

                    case BomRecordKind.GroupOrderOptions:
                        document.Options.GroupOrder.Set(parameters.Get("GroupOrder", ""));
                        break;

                    case BomRecordKind.VisibleOrderOptions:
                        document.Options.VisibleOrder.Set(parameters.Get("VisibleOrder", ""));
                        break;

                    case BomRecordKind.VisibleOrderOptions2:
                        document.Options.VisibleOrder2.Value.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.CustomColumns:
                        document.Options.CustomColumns.Value.Set(parameters.Get("CustomColumns", ""));
                        break;

                    case BomRecordKind.ColumnsAliases:
                        document.Options.ColumnsAliases.Value.Set(parameters.Get("ColumnsAliases", ""));
                        break;

                    case BomRecordKind.FilterOptions:
                        document.Options.Filter = parameters.Get("Filter", "");
                        break;

                    case BomRecordKind.CheckGroupCompParamsOptions:
                        // The comma separator matches the AsString(',', true) call used when
                        // writing. The parsed list is also copied into the catalog, so the catalog
                        // holds the same grouping parameters as the options.
                        document.Options.GroupParameters.Set(parameters.Get("CheckGroupCompParams", ""), ',');
                        document.Catalog.GroupParameters.Set(document.Options.GroupParameters);
                        break;

                    case BomRecordKind.ManufacturerLinkOptions:
                        document.Options.ManufacturerLinkParameters.Value.Set(parameters.Get("ManufacturerLinkParameters", ""), '!');
                        // As with group parameters, the link parameters are parsed with '!' as the
                        // separator and then mirrored into the catalog.
                        document.Catalog.ManufacturerLinkParameters.Set(document.Options.ManufacturerLinkParameters.Value);
                        break;

                    case BomRecordKind.Catalog:
                        document.Catalog.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.CatalogItem:
                        // itemParent is set even when the factory returns null. In that case the
                        // alternates that follow are skipped, and so are the part choices,
                        // solutions and links, because item is null.
                        item = document.Catalog.Factory.CreateItem(document.Catalog, parameters);
                        itemParent = item;
                        if (item != null)
                        {
                            document.Catalog.Items.Add(item);
                        }
                        break;

                    case BomRecordKind.PartChoice:
                        if (item != null)
                        {
                            var partChoice = document.Catalog.Factory.CreatePartChoice(parameters);
                            if (partChoice != null)
                            {
                                item.PartChoices.Add(partChoice);
                            }
                        }
                        break;

                    case BomRecordKind.Solution:
                        if (item != null)
                        {
                            var solution = document.Catalog.Factory.CreateSolution(item, parameters);
                            if (solution != null)
                            {
                                item.AsObject().Solutions.Add(solution);
                            }
                        }
                        break;

                    case BomRecordKind.Item:
                        // Instances are attached through their own CatalogItem rather than the
                        // current item, so all catalog items must already be read; the writer
                        // places instances last.
                        var itemInstance = document.Catalog.Factory.CreateItemInstance(document.Catalog, parameters);
                        if (itemInstance != null)
                        {
                            itemInstance.CatalogItem.ItemInstances.Add(itemInstance);
                        }
                        break;

                    case BomRecordKind.AlternateItem:
                        if (itemParent != null)
                        {
                            // The alternate becomes the current item, so later PartChoice,
                            // Solution and ManufacturerLink records attach to it until the next
                            // CatalogItem or AlternateItem record; itemParent stays the top-level
                            // item.
                            item = document.Catalog.Factory.CreateAlternateItem(itemParent, parameters);
                            if (item != null)
                            {
                                itemParent.AlternateItems.Add(item);
                            }
                        }
                        break;

                    case BomRecordKind.FavoriteSuppliers:
                        document.Options.FavoriteSuppliers.Value.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.CheckOptions:
                        // '!' separates the check levels in the stored string.
                        document.Options.CheckOptions.Value.Set(parameters.Get("CheckLevels", ""), '!');
                        break;

                    case BomRecordKind.LineNumberingOptions:
                        document.Options.LineNumbering.Value.AsImportable().ImportFrom(parameters);
                        break;

                    case BomRecordKind.BOMSet:
                        // Each BOMSet record yields one new set, so several records build up the
                        // sets in file order.
                        IBomSet bomSet = new BomSet();
                        bomSet.AsImportable().ImportFrom(parameters);
                        document.Options.BomSets.Value.AddNewBomSet(bomSet);
                        break;


                    case BomRecordKind.ManufacturerLink:
                        IBomManufacturerLink link = document.Catalog.Factory.CreateManufacturerLink(parameters);
                        // A link is dropped when the factory returns null or when no item has been
                        // read yet.
                        if (link != null && item != null)
                        {
                            item.ManufacturerLinks.Add(link);
                        }
                        break;

                    // These kinds are accepted and ignored, although the writer still emits
                    // PartChoiceGroups for each catalog item.
                    case BomRecordKind.Unknown:
                    case BomRecordKind.CatalogItemGroups:
                    case BomRecordKind.CatalogItemGroup:
                    case BomRecordKind.PartChoiceGroups:
                        break;

                    // Reached only by an enum value that this switch does not list; the
                    // BomException stops the whole load.
                    default:
                        throw new BomException(string.Format("BOM document record kind not supported: {0}.", recordKind));
                }
            }

            return document;
        }

        /// <summary>
        /// Accepts any object that implements IBomDocument; anything else, null included, raises
        /// BomException before a single record is written.
        /// </summary>
        protected override void WriteRecords(ParametricDocumentWriter writer, object obj)
        {
            IBomDocument document = obj as IBomDocument;
            if (document == null)
            {
                throw new BomException("IBomDocument support required.");
            }

            WriteDocument(writer, document);
        }

        private void WriteDocument(ParametricDocumentWriter writer, IBomDocument document)
        {
            // The header comes first, then the options, then the catalog; the reader handles
            // records in the order it finds them.
            WriteRecord(writer, BomRecordKind.BOM, document);
            WriteDocumentOptions(writer, document.Options);
            WriteCatalog(writer, document.Catalog);
        }

        private void WriteDocumentOptions(ParametricDocumentWriter writer, IBomDocumentOptions options)
        {
            WriteRecord(writer, BomRecordKind.GeneralOptions, options.General);
            WriteRecord(writer, BomRecordKind.SortOrderOptions, "SortOrder", options.SortOrder.AsString());
            WriteRecord(writer, BomRecordKind.GroupOrderOptions, "GroupOrder", options.GroupOrder.AsString());
            WriteRecord(writer, BomRecordKind.VisibleOrderOptions, "VisibleOrder", options.VisibleOrder.AsString());
            WriteRecord(writer, BomRecordKind.VisibleOrderOptions2, options.VisibleOrder2.Value);
            WriteRecord(writer, BomRecordKind.CustomColumns, "CustomColumns", options.CustomColumns.Value.AsString());
            WriteRecord(writer, BomRecordKind.ColumnsAliases, "ColumnsAliases", options.ColumnsAliases.Value.AsString());
            WriteRecord(writer, BomRecordKind.FilterOptions, "Filter", options.Filter);
            WriteRecord(writer, BomRecordKind.CheckGroupCompParamsOptions, "CheckGroupCompParams", options.GroupParameters.AsString(',', true));
            WriteRecord(writer, BomRecordKind.ManufacturerLinkOptions, "ManufacturerLinkParameters", options.ManufacturerLinkParameters.Value.AsString());
            WriteRecord(writer, BomRecordKind.FavoriteSuppliers, options.FavoriteSuppliers.Value);
            WriteRecord(writer, BomRecordKind.CheckOptions, "CheckLevels", options.CheckOptions.Value.AsString());
            WriteRecord(writer, BomRecordKind.LineNumberingOptions, options.LineNumbering.Value);
            WriteBomSetOptions(writer, options.BomSets.Value.Items);
        }

        private void WriteBomSetOptions(ParametricDocumentWriter writer, IEnumerable<IBomSet> bomSets)
        { 
            foreach (var bomSet in bomSets)
            {
                WriteRecord(writer, BomRecordKind.BOMSet, bomSet);
            }
        }

        /// <summary>
        /// Only items for which HasStock() holds are written, and in two passes: first every such
        /// item with its child records, then the instances of those same items, so each instance's
        /// catalog item is already defined when it is read back.
        /// </summary>
        private void WriteCatalog(ParametricDocumentWriter writer, IActiveBomCatalog catalog)
        {
            WriteRecord(writer, BomRecordKind.Catalog, catalog);

            foreach (var item in catalog.Items)
            {
                if (item.HasStock())
                {
                    WriteCatalogItem(writer, BomRecordKind.CatalogItem, item);
                }
            }

            foreach (var item in catalog.Items)
            {
                if (item.HasStock())
                {
                    foreach (var itemInstance in item.ItemInstances)
                    {
                        WriteRecord(writer, BomRecordKind.Item, itemInstance);
                    }
                }
            }
        }

        private void WriteCatalogItem(ParametricDocumentWriter writer, BomRecordKind recordKind, IActiveBomCatalogItem item)
        {
            WriteRecord(writer, recordKind, item);

            // Only links with Persistent set are saved.
            foreach (var link in item.ManufacturerLinks.Where(l => l.Persistent))
            {
                WriteRecord(writer, BomRecordKind.ManufacturerLink, link);
            }

            foreach (var partChoice in item.PartChoices)
            {
                WriteRecord(writer, BomRecordKind.PartChoice, partChoice);
            }

            // Solutions of rank 0 are not saved; the version-1 upgrade gives rank 0 to solutions
            // that had no valid part-choice rank.
            foreach (IActiveBomSolution solution in item.Solutions.Where(s => s.Rank != 0))
            {
                WriteRecord(writer, BomRecordKind.Solution, solution);
            }

            // A fixed record with GroupByFieldCount "0" follows each item's solutions; the reader
            // ignores this kind.
            WriteRecord(writer, BomRecordKind.PartChoiceGroups, "GroupByFieldCount", "0");

            // Alternates go through this same method with the AlternateItem kind, each followed by
            // its own links, part choices and solutions, which the reader attaches to that
            // alternate.
            foreach (var alt in item.AlternateItems)
            {
                WriteCatalogItem(writer, BomRecordKind.AlternateItem, alt);
            }
        }

        /// <summary>
        /// Exports the object into a fresh ParameterList through its exportable side, so the object
        /// itself decides which parameters its record holds.
        /// </summary>
        private void WriteRecord(ParametricDocumentWriter writer, BomRecordKind recordKind, object obj)
        {
            var parameters = new ParameterList();
            obj.AsExportable().ExportTo(parameters);
            WriteRecord(writer, recordKind, parameters);
        }

        /// <summary>
        /// Builds a record with exactly one parameter, used for options that are stored as a single
        /// string.
        /// </summary>
        private void WriteRecord(ParametricDocumentWriter writer, BomRecordKind recordKind, string paramName, string paramValue)
        {
            var parameters = new ParameterList();
            parameters[paramName] = paramValue;
            WriteRecord(writer, recordKind, parameters);
        }

        private void WriteRecord(ParametricDocumentWriter writer, BomRecordKind recordKind, IParameterList parameters)
        {
            // The record name is the ToEnumString form of the kind, and ReadRecords maps names
            // back with ToEnum, so the two must agree.
            writer.WriteRecord(recordKind.ToEnumString(), parameters);
        }
    }
}
