using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Styles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    /// <summary>
    /// Gives the styles of the document's options and items ids for saving; styles of equal value
    /// share one id, so the saved style tables hold each style once. Ids start at 1 (0 is no style).
    /// </summary>
    [Export(typeof(IDrawingDocumentStyleNormalizer))]
    public class DrawingDocumentStyleNormalizer : IDrawingDocumentStyleNormalizer
    {
        public StyleNormalizationResult Normalize(DrawingDocument document)
        {
            var result = new StyleNormalizationResult();
            var idsByValue = new Dictionary<string, int>();
            IEnumerable<object> owners = new object[] { document.DocumentOptions }
                .Concat(document.Pages.SelectMany(page => DrawingDocumentPage.AllItems(page.Items).Distinct()));
            foreach (object owner in owners)
            {
                foreach (var property in owner.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    if (property.PropertyType == typeof(LineStyle))
                        Add(result.LineStylesIds, (LineStyle)property.GetValue(owner), idsByValue);
                    else if (property.PropertyType == typeof(FillStyle))
                        Add(result.FillStylesIds, (FillStyle)property.GetValue(owner), idsByValue);
                    else if (property.PropertyType == typeof(FontStyle))
                        Add(result.FontStylesIds, (FontStyle)property.GetValue(owner), idsByValue);
                    else if (property.PropertyType == typeof(ArrowStyle))
                        Add(result.ArrowStylesIds, (ArrowStyle)property.GetValue(owner), idsByValue);
                }
            }
            return result;
        }

        private static void Add<TStyle>(Dictionary<TStyle, int> ids, TStyle style, Dictionary<string, int> idsByValue)
            where TStyle : class
        {
            if (style == null || ids.ContainsKey(style))
                return;
            string value = typeof(TStyle).Name + JsonConvert.SerializeObject(style);
            if (!idsByValue.TryGetValue(value, out int id))
                idsByValue.Add(value, id = idsByValue.Count + 1);
            ids.Add(style, id);
        }
    }
}
