/*
 * Lazily loads the component's resource dictionary and caches the first ImageSource whose key text
 * contains "SimulationModel", in the dictionary's key enumeration order.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class SimulationModelImageHelper
    {
        private static ImageSource localSimComponentImage = null;

        public static ImageSource GetLocalSimComponentImage()
        {
            // The cache is static and shared; if no matching image is found it stays null, so the
            // dictionary is loaded and scanned again on the next call.
            if (localSimComponentImage == null)
            {
                string uriString = "pack://application:,,,/Melnotro.Edp.ComponentSearch.View;component/Views/Resources.xaml";

                var resources = new ResourceDictionary { Source = new Uri(uriString, UriKind.RelativeOrAbsolute) };
                var keys = resources.Keys;
                foreach (var key in keys)
                {
                    if (key.ToString().Contains("SimulationModel"))
                    {
                        if (resources[key] is ImageSource imageSourceResource)
                        {
                            localSimComponentImage = imageSourceResource;
                            break;
                        }
                    }
                }
            }
            return localSimComponentImage;
        }

        private const char KeysSeparator = '-';
    }
}
