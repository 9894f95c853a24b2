/*
 * Maps a category id, given as text, to its icon image. The constructor loads every image from
 * resource-dictionary keys once per converter instance, and GetDefinedImage supplies the base
 * class's lookup by name. Unknown names fall back to the "2000" entry's image.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using Melnotro.Edp.PartSearch.Views.Common.AlnevioCategories;
using Melnotro.Edp.Search.Common.View.Converters;
// ReSharper disable once CheckNamespace

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class PartSearchTextToIconConverter : TextToIconConverterBase, IValueConverter
    {
        private readonly Dictionary<string, ImageSource> baseImages;

        public PartSearchTextToIconConverter()
        {
            // The collection initializer calls Add, so a key repeated among these entries would
            // throw ArgumentException when the converter is created. "2000" and
            // CustomDatabaseParts share the same image.
            baseImages = new Dictionary<string, ImageSource>
            {
                    { "1102", GetResourceDictionaryImage("ImageToolsSuppliesSource") },                
                    { "1064", GetResourceDictionaryImage("ImageDiscreteSemiconductorsSource") },
                    { "1065", GetResourceDictionaryImage("ImageTestEquipmentSource") },
                    { "1070", GetResourceDictionaryImage("ImageCircuitProtectionSource")},
                    { "1101", GetResourceDictionaryImage("ImageMachiningDrillSource") },
                    { "1110", GetResourceDictionaryImage("ImageSensorsSource") },
                    { "1119", GetResourceDictionaryImage("ImagePassiveComponentsSource") },
                    { "1120", GetResourceDictionaryImage("ImageConnectorsSource") },
                    { "1132", GetResourceDictionaryImage("ImageOptoelectronicsSource") },
                    { "1151", GetResourceDictionaryImage("ImagePowerProductsSource") },
                    { "1153", GetResourceDictionaryImage("ImageElectromechanicalSource") },
                    { "1179", GetResourceDictionaryImage("ImageCablesAndWireSource") },
                    { "1156", GetResourceDictionaryImage("ImageIntegratedCircuitsSource") },
                    { "1232", GetResourceDictionaryImage("ImageIndustrialControlSource") },
                    { "2000", GetResourceDictionaryImage("ImageUncategorizedSource") },
                    { AlnevioCategoryKind.CustomDatabaseParts, GetResourceDictionaryImage("ImageUncategorizedSource") },
                    { "99999", GetResourceDictionaryImage("ManagedComponentSubcategoryImageSourceKey") }
            };
        }

        protected override ImageSource GetDefinedImage(string name)
        {
            ImageSource result;
            // For example, "1120" returns the connectors image, while an unlisted name such as
            // "1999" returns the "2000" image instead of null.
            if (baseImages.TryGetValue(name, out result))
                return result;
            return baseImages["2000"];
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is passed as its string form, so a numeric id like 1120 matches the "1120"
            // key; a null value passes null on.
            return base.Convert(value?.ToString());
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // DoNothing leaves the source property unchanged when the binding writes back.
            return Binding.DoNothing;
        }
    }
}
