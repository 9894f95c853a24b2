using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using AutoMapper;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Styles;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Services.Serialization.V1;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    /// <summary>
    /// Writes the entries <see cref="DrawingDocumentLoader"/> reads: core, logical document,
    /// options, the style tables, one entry per page (its items and their children, flat, with
    /// styles by id), the defaults and the parameters.
    /// </summary>
    [Export(typeof(IDrawingDocumentSaver))]
    public class DrawingDocumentSaver : IDrawingDocumentSaver
    {
        private const string StyleNormalizationResultKey = "StyleNormalizationResult";

        private readonly IDrawingDocumentStyleNormalizer styleNormalizer;

        private readonly IMapper mapper;

        [ImportingConstructor]
        public DrawingDocumentSaver([Import] IDrawingDocumentStyleNormalizer normalizer, [Import] IMapperFactory factory)
        {
            styleNormalizer = normalizer;
            mapper = factory.GetMapper(MapperDestination.DataLib);
        }

        public void Save(ZipArchive archive, DrawingDocument document)
        {
            StyleNormalizationResult styles = styleNormalizer.Normalize(document);

            SaveData(archive, "core.json", mapper.Map<CoreData>(document));
            SaveData(archive, "logical.json", LogicalDocumentData.FromObject(document.LogicalDocument));

            var optionsData = mapper.Map<DrawingDocumentOptionsData>(document.DocumentOptions);
            optionsData.MeasurementSystem = document.MeasurementSystem;
            optionsData.FontStyleId = document.DocumentOptions.FontStyle != null && styles.FontStylesIds.TryGetValue(document.DocumentOptions.FontStyle, out int fontStyleId) ? fontStyleId : 0;
            SaveData(archive, "options.json", optionsData);

            SaveData(archive, "styles.json", new DrawingDocumentStyleData
            {
                LineStyles = StylesData<LineStyleData, UI.Graphics.LineStyles.LineStyle>(styles.LineStylesIds),
                FontStyles = StylesData<FontStyleData, UI.Graphics.Font.FontStyle>(styles.FontStylesIds),
                FillStyles = StylesData<FillStyleData, SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle>(styles.FillStylesIds),
                ArrowStyles = StylesData<ArrowStyleData, Interfaces.Data.Document.Page.Items.ArrowStyle>(styles.ArrowStylesIds)
            });

            for (int i = 0; i < document.Pages.Count; i++)
            {
                var pageData = mapper.Map<PageData>(document.Pages[i], opts => opts.Items[StyleNormalizationResultKey] = styles);
                pageData.Items = DrawingDocumentPage.AllItems(document.Pages[i].Items).Distinct()
                    .Select(item => mapper.Map<DrawingDocumentItemData>(item, opts => opts.Items[StyleNormalizationResultKey] = styles))
                    .ToArray();
                SaveData(archive, "page_" + (i + 1) + ".json", pageData);
            }

            SaveData(archive, "defaults.json", mapper.Map<DocumentDefaultData>(document.DocumentDefaults));
            SaveData(archive, "parameters.json", mapper.Map<DrawingDocumentParameterData[]>(document.Parameters));
        }

        private TData[] StylesData<TData, TStyle>(Dictionary<TStyle, int> ids) where TData : BaseObjectData
        {
            return ids.GroupBy(pair => pair.Value).Select(group =>
            {
                TData data = mapper.Map<TData>(group.First().Key);
                data.Id = group.Key;
                return data;
            }).ToArray();
        }

        private static void SaveData(ZipArchive archive, string fileName, object data)
        {
            using (Stream stream = archive.CreateEntry(fileName).Open())
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writer.Write(JsonConvert.SerializeObject(data, SerializationDefaults.GetSerializerSettings(true)));
            }
        }
    }
}
