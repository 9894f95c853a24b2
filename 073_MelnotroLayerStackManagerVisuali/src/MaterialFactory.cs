/*
 * Turns named material presets into WPF materials and reads color and opacity back out of them. A
 * static constructor fills the preset table once. Layer materials are chosen by testing the layer
 * kind in a fixed order, and any unknown preset name falls back to "Default". Each preset becomes
 * a diffuse material with a gray ambient tint, plus a white specular part when its specular value
 * is above 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Melnotro.LayerStackManager.LayerSchema;

namespace Melnotro.LayerStackManager.Visualization
{
    public static class MaterialFactory
    {
        struct MaterialParams
        {
            public string Color;
            public int Ambient; // 0 - 100 in %
            public int Specular; // 0 - 100 in %
            public int Opacity; // 0 - 100 in %
        }

        /// <summary>
        /// Keyed by preset name, filled once by the static constructor and never changed
        /// afterwards.
        /// </summary>
        private static Dictionary<string, MaterialParams> materialMap;

        static MaterialFactory()
        {
            InitMaterialMap();
        }

        /// <summary>
        /// The tests run in order and the first one that holds wins, so the prepreg and core checks
        /// must come before the general isolation check, which falls back to the prepreg preset.
        /// </summary>
        public static Material GetLayerMaterial(Melnotro.LayerStackManager.ILayer layer)
        {
            var materialParams = new MaterialParams();
            if (layer.IsOverlay())
            {
                materialParams = GetMaterialParams("Overlay");
            }
            else if (layer.IsSurface())
            {
                materialParams = GetMaterialParams("Surface");
            }
            else if (layer.IsSurfaceFinish())
            {
                materialParams = GetMaterialParams("SurfaceFinish");
            }
            else if (layer.IsElectric())
            {
                materialParams = GetMaterialParams("Copper");
            }
            else if (layer.IsIsolationPrepreg())
            {
                materialParams = GetMaterialParams("Prepreg");
            }
            else if (layer.IsIsolationCore())
            {
                materialParams = GetMaterialParams("Core");
            }
            else if (layer.IsIsolation())
            {
                materialParams = GetMaterialParams("Prepreg");
            }
            else
            {
                materialParams = GetMaterialParams("Default");
            }

            return GetMaterial(materialParams.Color, materialParams.Ambient, materialParams.Specular, materialParams.Opacity);
        }

        public static Material GetMaterial(string materialName)
        {
            return GetMaterial(GetMaterialParams(materialName));
        }

        /// <summary>
        /// The presets are added in one pass. Dictionary.Add throws on a repeated key, so each name
        /// can appear only once.
        /// </summary>
        private static void InitMaterialMap()
        {
            materialMap = new Dictionary<string, MaterialParams>();

            materialMap.Add("Overlay", new MaterialFactory.MaterialParams() { Color = "#C6C3BF", Ambient = 90, Specular = 0, Opacity = 50 });
            materialMap.Add("Surface", new MaterialFactory.MaterialParams() { Color = "#3E6639", Ambient = 90, Specular = 50, Opacity = 85 });
            materialMap.Add("SurfaceFinish", new MaterialFactory.MaterialParams() { Color = "#888888", Ambient = 90, Specular = 20, Opacity = 100 });
            materialMap.Add("Copper", new MaterialFactory.MaterialParams() { Color = "#FFB56C", Ambient = 90, Specular = 20, Opacity = 100 });
            materialMap.Add("Prepreg", new MaterialFactory.MaterialParams() { Color = "#807C69", Ambient = 90, Specular = 0, Opacity = 100 });
            materialMap.Add("Core", new MaterialFactory.MaterialParams() { Color = "#5C594B", Ambient = 90, Specular = 0, Opacity = 100 });
            materialMap.Add("Via", new MaterialFactory.MaterialParams() { Color = "#FFB56C", Ambient = 10, Specular = 50, Opacity = 100 });
            materialMap.Add("Drill", new MaterialFactory.MaterialParams() { Color = "#A4A9B9", Ambient = 10, Specular = 50, Opacity = 100 });
            materialMap.Add("SelectionBox", new MaterialFactory.MaterialParams() { Color = "#8E9FA9", Ambient = 10, Specular = 0, Opacity = 15 });
            materialMap.Add("Default", new MaterialFactory.MaterialParams() { Color = "#FF0000", Ambient = 90, Specular = 0, Opacity = 100 });
        }

        /// <summary>
        /// An unknown name never throws here; it quietly gives the "Default" preset.
        /// </summary>
        private static MaterialParams GetMaterialParams(string materialName)
        {
            MaterialParams material;
            if (!materialMap.TryGetValue(materialName, out material))
            {
                material = materialMap["Default"];
            }
            return material;
        }

        private static Material GetMaterial(MaterialParams materialParams)
        {
            return GetMaterial(materialParams.Color, materialParams.Ambient, materialParams.Specular, materialParams.Opacity);
        }

        // Convert percentage of activity to alpha value (0 - 255)
        private static byte PercentToByte(int v)
        {
            // Values outside 0..100 are clamped. Example: 50 gives 127.5, which Math.Round's
            // round-to-even turns into 128.
            v = Math.Min(v, 100);
            v = Math.Max(v, 0);
            return (byte)Math.Round(((double)v / 100.0) * 255);
        }

        // Convert alpha value (0 - 255) to percentage of activity
        private static int ByteToPercent(byte v)
        {
            // Inverse of PercentToByte up to rounding: 128 gives 50.2, which rounds to 50.
            return (int)Math.Round(((double)v / 255.0) * 100);
        }

        /// <summary>
        /// ColorConverter parses the hex string. Full opacity keeps the alpha from that parse, and
        /// a lower value replaces it.
        /// </summary>
        private static Material GetMaterial(string hexColor, int ambient, int specular, int opacity)
        {
            var color = (Color)ColorConverter.ConvertFromString(hexColor);
            if (opacity < 100)
            {
                color = Color.FromArgb(PercentToByte(opacity), color.R, color.G, color.B);
            }

            var diffuseMaterial = new DiffuseMaterial(new SolidColorBrush(color));
            var amb = PercentToByte(ambient);
            // The ambient percentage becomes a gray of equal R, G and B that tints the diffuse
            // material under ambient light.
            diffuseMaterial.AmbientColor = Color.FromRgb(amb, amb, amb);

            if (specular > 0)
            {
                // Specular power is 100 minus the percentage, so 20 gives 80 and 50 gives 50. The
                // diffuse material is placed first in the group.
                var specularMaterial = new SpecularMaterial(new SolidColorBrush(Colors.White), 100.0 - specular);
                var materialGroup = new MaterialGroup() { Children = { diffuseMaterial, specularMaterial } };
                return materialGroup;
            }

            return diffuseMaterial;
        }

        /// <summary>
        /// Returns the first diffuse child of a group, the material itself if it is diffuse, and
        /// null otherwise, including for null input.
        /// </summary>
        private static DiffuseMaterial ExtractDiffuseMaterial(Material mat)
        {
            DiffuseMaterial diff = null;
            if (mat is MaterialGroup)
            {
                diff = ((MaterialGroup)mat).Children.Where(x => x is DiffuseMaterial).FirstOrDefault() as DiffuseMaterial;
            }
            else if (mat is DiffuseMaterial)
            {
                diff = mat as DiffuseMaterial;
            }
            return diff;
        }

        /// <summary>
        /// Gives 100 when no diffuse material with a solid brush is found; otherwise the brush
        /// alpha converted back to a percentage.
        /// </summary>
        public static int GetMaterialOpacity(Material mat)
        {
            int value = 100;
            var diff = ExtractDiffuseMaterial(mat);
            if (diff != null && diff.Brush is SolidColorBrush)
            {
                value = ByteToPercent(((SolidColorBrush)diff.Brush).Color.A);
            }

            return value;
        }

        /// <summary>
        /// Black is the fallback when no diffuse material with a solid color brush can be found.
        /// </summary>
        public static Color GetMaterialColor(Material mat)
        {
            Color color = Colors.Black;
            var diff = ExtractDiffuseMaterial(mat);
            if (diff != null && diff.Brush is SolidColorBrush)
            {
                color = ((SolidColorBrush)diff.Brush).Color;
            }

            return color;
        }
    }
}
