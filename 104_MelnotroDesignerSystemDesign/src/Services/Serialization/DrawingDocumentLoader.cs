/*
 * Rebuilds a DrawingDocument from the JSON entries of a document zip archive. LoadDocument reads
 * the core data and the logical document to create the document, then the options and styles, then
 * each page. An AutoMapper mapper turns data objects into runtime objects, and the style lookup
 * tables travel in the mapping options. After a page's items are mapped, registered binders
 * resolve the ID references between them. Defaults, parameters and fallback styles are applied
 * last. LoadData returns null for an absent entry, so each step decides for itself how to handle a
 * missing file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using AutoMapper;
using Newtonsoft.Json;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Services.Serialization.Binders;
using Melnotro.Designer.SystemDesign.Services.Serialization.V1;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using IComponentCompositionService = Melnotro.Infrastructure.Composition.IComponentCompositionService;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    [Export(typeof(IDrawingDocumentLoader))]
    public class DrawingDocumentLoader : IDrawingDocumentLoader
    {
        /// <summary>
        /// Filled once in the constructor, in order DrawingDocumentBinder then ConnectionBinder;
        /// GetBinders keeps this order.
        /// </summary>
        private readonly List<IBinder> binders = new List<IBinder>();

        private readonly IComponentCompositionService componentComposition;

        private readonly IDocumentParameterService documentParameterService;

        private readonly IMapper mapper;

        [ImportingConstructor]
        public DrawingDocumentLoader([Import] IComponentCompositionService compositionService,
            [Import] IDocumentParameterService parameterService, [Import] IMapperFactory factory)
        {
            componentComposition = compositionService;
            documentParameterService = parameterService;

            // One mapper, fetched for the DataLib destination, is used for every mapping in this
            // class.
            mapper = factory.GetMapper(MapperDestination.DataLib);

            // RegisterBinder uses Activator.CreateInstance(Type), so each binder type needs a
            // public parameterless constructor.
            RegisterBinder<DrawingDocumentBinder>();
            RegisterBinder<ConnectionBinder>();
        }

        public DrawingDocument LoadDocument(ZipArchive archive)
        {
            Contract.Requires<NullReferenceException>(archive != null);

            // The core entry has to be present, because its Id is read directly to create the
            // document.
            CoreData coreData = LoadData<CoreData>(archive, "core.json");
            LogicalDocument logicalDocument = LoadLogicalDocument(archive, "logical.json");
            DrawingDocument document = new DrawingDocument(coreData.Id, logicalDocument);

            // The options data is kept so its FontStyleId can be resolved once the style tables
            // exist.
            DrawingDocumentOptionsData optionsData = LoadDocumentOptions(archive, "options.json", document);
            // Styles load before pages, because page and item mapping look up styles by ID in
            // these tables.
            StyleDenormalizationResult styleMaps = LoadStyles(archive, "styles.json");

            LoadPages(archive, document, styleMaps);
            // Computed only after all pages are added, so it covers every page and item ID.
            document.MaxItemId = GetMaxItemId(document);
            // An ID missing from the table leaves the font mapped from the options. A null entry
            // gives a null font, which the consistency check replaces later.
            if (styleMaps.FontStyleIdToFontStyle.ContainsKey(optionsData.FontStyleId))
            {
                document.DocumentOptions.FontStyle =
                    styleMaps.FontStyleIdToFontStyle[optionsData.FontStyleId]?.Clone();
            }
            // Defaults and parameters come after the pages; the consistency check runs last so it
            // can fill anything still null.
            LoadDefaults(archive, document);
            LoadParameters(archive, document);

            CheckDocumentConsistency(document);

            return document;
        }

        private void LoadDefaults(ZipArchive archive, DrawingDocument document)
        {
            IPrimitiveDefaultsService primitiveService = componentComposition.Resolve<IPrimitiveDefaultsService>();

            // Engineering defaults are always applied first. Values from defaults.json, when that
            // entry exists, are then mapped over them onto DocumentDefaults.
            primitiveService.ApplyEngineeringDefaultsToDocument(document);


            DocumentDefaultData documentDefaults =
                LoadData<DocumentDefaultData>(archive, "defaults.json");
            if (documentDefaults != null)
            {
                mapper.Map(documentDefaults, document.DocumentDefaults);
            }
        }

        private void RegisterBinder<T>() where T : IBinder
        {
            binders.Add((IBinder)Activator.CreateInstance(typeof(T)));
        }

        /// <summary>
        /// Returns every registered binder whose CanBind accepts the item, in registration order;
        /// the array can be empty.
        /// </summary>
        private IBinder[] GetBinders(DrawingDocumentItemData dataObject)
        {
            var list = new List<IBinder>();
            foreach (IBinder binder in binders)
            {
                if (binder.CanBind(dataObject))
                {
                    list.Add(binder);
                }
            }

            return list.ToArray();
        }

        private void LoadPages(ZipArchive archive, DrawingDocument document, StyleDenormalizationResult denormalization)
        {
            // Matches any entry whose name contains "page_" anywhere. Pages are loaded and added
            // in archive entry order.
            ZipArchiveEntry[] zipArchiveEntryArray =
                archive.Entries.Where(e => e.Name.Contains("page_")).ToArray();
            foreach (ZipArchiveEntry pageEntry in zipArchiveEntryArray)
            {
                LoadPage(pageEntry, document, denormalization);
            }
        }

        private void LoadPage(ZipArchiveEntry pageEntry, DrawingDocument document,
          StyleDenormalizationResult denormalization)
        {
            using (Stream stream = pageEntry.Open())
            using (StreamReader reader = new StreamReader(stream))
            {
                PageData dataSource = JsonConvert.DeserializeObject<PageData>
                    (reader.ReadToEnd(),
                        SerializationDefaults.GetSerializerSettings(true));

                // The style table is passed in the mapping options. If the page maps to null, it
                // is skipped, along with all of its items.
                DrawingDocumentPage destination = mapper.Map<DrawingDocumentPage>(dataSource,
                    opts => opts.Items["StyleDenormalizationResult"] = denormalization);

                if (destination == null)
                {
                    return;
                }

                // The page refers to the document here but is added to it only at the end; see the
                // comment below.
                destination.Document = document;

                //add all page items to dictionary (used for components)
                Dictionary<int, DrawingDocumentItem> dictionary = new Dictionary<int, DrawingDocumentItem>();
                // Each item is mapped with the style table and the document, then stored by its
                // data Id. For a duplicate Id, the later item replaces the earlier one in the
                // dictionary, but both are added to the page.
                foreach (DrawingDocumentItemData sourceChild in dataSource.Items)
                {
                    DrawingDocumentItem destinationChild = mapper.Map<DrawingDocumentItem>(sourceChild,
                        opts =>
                        {
                            opts.Items["StyleDenormalizationResult"] = denormalization;
                            opts.Items["DrawingDocument"] = document;
                        });

                    dictionary[sourceChild.Id] = destinationChild;
                    destination.Add(destinationChild);
                }

                //bind certain types to their data objects (bindings are all referenced to the "Items" data dictionary)
                //eg. pins to their net/module. Nets/pins do not have references specified in the serialisation (only by ID)
                //they have to be "located" later
                foreach (DrawingDocumentItemData sourceChild in dataSource.Items)
                {
                    // Binding runs as a second pass, after every item on the page is mapped, so
                    // references to items later in the list resolve. The binders see only this
                    // page's items.
                    foreach (IBinder binder in GetBinders(sourceChild))
                    {
                        binder.Bind(sourceChild, dictionary);
                    }
                }

                foreach (DrawingDocumentItem item in dictionary.Values)
                {
                    // Run after binding, so each item refreshes with its references already in
                    // place.
                    item.InvalidateVisual();
                }

                //add page to document
                //page mustn't be added to document during loading the items - certain items are trimmed to clipping region during
                //changing the Document property (name of the page that must be checked for certain items).
                document.Pages.Add(destination);
            }
        }

        private DrawingDocumentOptionsData LoadDocumentOptions(ZipArchive archive, string fileName,
          DrawingDocument document)
        {
            // options.json has to be present, because its MeasurementSystem is read directly. The
            // mapped options replace the document's DocumentOptions.
            DrawingDocumentOptionsData optionsData = LoadData<DrawingDocumentOptionsData>(archive, fileName);
            document.MeasurementSystem = optionsData.MeasurementSystem;
            document.DocumentOptions = mapper.Map<DrawingDocumentOptions>(optionsData);
            return optionsData;
        }

        private StyleDenormalizationResult LoadStyles(ZipArchive archive, string fileName)
        {
            // styles.json and all four style arrays have to be present, because GetStylesToIds
            // reads each array's Length.
            DrawingDocumentStyleData documentStyleData = LoadData<DrawingDocumentStyleData>(archive,
                fileName);
            return new StyleDenormalizationResult
            {
                LineStyleIdToLineStyle =
                  GetStylesToIds<LineStyleData, UI.Graphics.LineStyles.LineStyle>(
                      documentStyleData.LineStyles),
                FontStyleIdToFontStyle =
                  GetStylesToIds<FontStyleData, UI.Graphics.Font.FontStyle>(
                      documentStyleData.FontStyles),
                ArrowStyleIdToArrowStyle =
                  GetStylesToIds<ArrowStyleData, ArrowStyle>(documentStyleData.ArrowStyles),
                FillStyleIdToFillStyle =
                  GetStylesToIds<FillStyleData, FillStyle>(documentStyleData.FillStyles)
            };
        }

        private Dictionary<int, TDestination> GetStylesToIds<TSource, TDestination>(TSource[] collection)
          where TSource : BaseObjectData
        {
            Dictionary<int, TDestination> dictionary = new Dictionary<int, TDestination>(collection.Length);

            foreach (TSource source in collection)
            {
                TDestination destination = mapper.Map<TDestination>(source);
                // Dictionary.Add throws on a repeated Id, so two styles with the same Id fail the
                // whole load.
                dictionary.Add(source.Id, destination);
            }

            return dictionary;
        }

        private void LoadParameters(ZipArchive archive, DrawingDocument document)
        {
            ICollection<DrawingDocumentParameter> parameters =
                LoadAndMap<ICollection<DrawingDocumentParameterData>, ICollection<DrawingDocumentParameter>>(
                    archive, "parameters.json");
            // A missing or empty parameters entry leaves the document's parameters as they are.
            // Otherwise the mapped list is copied into a new list and merged through the parameter
            // service.
            if (!parameters.IsNullOrEmpty())
            {
                List<DrawingDocumentParameter> toBeAdded = new List<DrawingDocumentParameter>();
                toBeAdded.AddRange(parameters);
                documentParameterService.SmartCopyParameterList(toBeAdded, document.Parameters, false, true);
            }
        }

        /// <summary>
        /// Fills a null line style setting or font with a clone of the rendering default, not the
        /// default instance itself.
        /// </summary>
        private void CheckDocumentConsistency(DrawingDocument document)
        {
            //this code line solves some historically misconfigured documents
            if (document.DocumentOptions.LineStyleSettings == null)
            {
                document.DocumentOptions.LineStyleSettings =
                    RenderingDefaults.LineStyle.LineStyleSettings.Clone();
            }

            if (document.DocumentOptions.FontStyle == null)
            {
                document.DocumentOptions.FontStyle = RenderingDefaults.DefaultFontStyle.Clone();
            }
        }

        private int GetMaxItemId(DrawingDocument document)
        {
            // Starts from the document Id and takes the maximum over page IDs and their direct
            // items. Example: document 1, page 5, items 3 and 12 give 12.
            int id = document.Id;
            foreach (DrawingDocumentPage page in document.Pages)
            {
                id = Math.Max(id, page.Id);
                foreach (DrawingDocumentItem item in page.Items)
                {
                    id = Math.Max(id, item.Id);
                }
            }

            return id;
        }

        private TDestination LoadAndMap<TSource, TDestination>(ZipArchive archive, string fileName)
          where TSource : class
        {
            TSource data = LoadData<TSource>(archive, fileName);
            return mapper.Map<TDestination>(data);
        }

        private LogicalDocument LoadLogicalDocument(ZipArchive archive, string fileName)
        {
            LogicalDocumentData logicalDocumentData = LoadData<LogicalDocumentData>(archive, fileName);
            // Imports are satisfied on the data object before ToObject, so the conversion runs
            // with its composed parts. A missing entry yields a null document.
            componentComposition.SatisfyImportsOnce(logicalDocumentData);
            return logicalDocumentData?.ToObject();
        }

        private TDestination LoadData<TDestination>(ZipArchive archive, string fileName)
          where TDestination : class
        {
            // Matches on the entry's file name only, takes the first match, and returns null when
            // none exists. The settings are the same as the ones used for pages.
            ZipArchiveEntry coreEntry = archive.Entries.FirstOrDefault(e => e.Name == fileName);
            if (coreEntry == null)
            {
                return default(TDestination);
            }

            using (Stream stream = coreEntry.Open())
            using (StreamReader reader = new StreamReader(stream))
            {
                return JsonConvert.DeserializeObject<TDestination>(reader.ReadToEnd(),
                    SerializationDefaults.GetSerializerSettings(true));
            }
        }
    }
}
