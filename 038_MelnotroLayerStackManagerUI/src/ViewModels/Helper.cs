/*
 * Static helpers for layer views: they group the layer types a stack allows, pick a layer's fill,
 * and build one error message from validation annotations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    static class Helper
    {
        public static IEnumerable<IGrouping<string, ITypeMetadata>> GetAvailableLayerTypeGroups(IStackupDocument document, Guid? stackId)
        {
            // A missing stack id or missing stack info gives an empty array, so the result is an
            // empty sequence rather than null.
            IEnumerable<ITypeMetadata> layerTypes = stackId.HasValue
                ? document.Stackup.GetLayerStackInfo(stackId.Value)?.GetAvailableLayerTypesForStack()
                : null;

            if (layerTypes == null)
            {
                layerTypes = new ITypeMetadata[0];
            }

            // Abstract and hidden types are dropped, and the rest are grouped by their first group
            // name starting with Compatibility.
            return layerTypes
                .Where(t => !t.IsAbstract && !t.IsHidden())
                .GroupBy(t => t.GetFirstGroupStartsWith("Compatibility"));
        }

        public static object GetLayerBrushOrResourceKey(this ILayer layer, ILayerBrushResourceKeyProvider layerBrushResourceKeyProvider)
        {
            // The first property value that is a Color wins. Otherwise the provider's resource key
            // is returned, or null when there is no provider.
            System.Windows.Media.Color? customColor = layer.Properties.Values
                .Select(p => p as System.Windows.Media.Color?)
                .Where(x => x.HasValue)
                .FirstOrDefault();

            if (customColor != null)
              return new System.Windows.Media.SolidColorBrush(AdjustMaterialColor(customColor.Value));
            
            return layerBrushResourceKeyProvider?.GetBrushResourceKey(layer);
        }

        /// <summary>
        /// Doubles each scRGB channel. If one then exceeds 1, all three channels are divided by the
        /// largest doubled value. Example: ScR 0.6 doubles to 1.2, so ScR becomes 0.5. Colors with
        /// every channel at 0.5 or less are unchanged.
        /// </summary>
        private static System.Windows.Media.Color AdjustMaterialColor(System.Windows.Media.Color c)
        {
          const float A = 0.5f;
          float r = c.ScR / A;
          float g = c.ScG / A;
          float b = c.ScB / A;
          float max = Math.Max(r, Math.Max(g, b));
          if (max > 1)
          {
            c.ScR = c.ScR / max;
            c.ScG = c.ScG / max;
            c.ScB = c.ScB / max;
          }

          return c;
        }

        public static string ConstructLayerErrorMessage(IEnumerable<Melnotro.Infrastructure.Validation.ValidationAnnotation> anotations)
        {
            StringBuilder sb = new StringBuilder("Layer error(s) found:\n");

            // Messages are compared by the content's string form, so each distinct message appears
            // once; the final Trim removes the trailing newline.
            HashSet<string> errors = new HashSet<string>();

            foreach (var annotation in anotations)
            {
                if (!errors.Contains(annotation.Content.ToString()))
                {
                    errors.Add(annotation.Content.ToString());
                    sb.Append(string.Format("{0}\n", annotation.Content));
                }
            }

            return sb.ToString().Trim('\n');
        }
    }
}
