/*
 * Keeps a colour for each layer, keyed by layer name, taken from a default palette. The palette
 * comes from the settings when they hold more than 12 colours, and is generated from HSV values
 * otherwise. InitialiseLayers must run first: it stores the layer sequence, and ResetAllColours
 * and ResetColor walk that sequence to hand out palette slots by position. SetColour only changes
 * names that already have an entry, while GetColour falls back to white for unknown names.
 * ApplySetting overlays saved per-board colours on entries that already exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ColorMine.ColorSpaces;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.Odb;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    class LayerColours
    {
        /// <summary>
        /// Filled by ResetAllColours and AddImageLayer; SetColour and GetSystemDrawingColor require
        /// the name to be present here.
        /// </summary>
        private readonly Dictionary<string, SharpDX.Color> m_colours = new Dictionary<string, SharpDX.Color>();
        /// <summary>
        /// Null until InitialiseLayers runs; the stored sequence is enumerated again on every
        /// reset, so ResetColor and ResetAllColours need it set first.
        /// </summary>
        private IEnumerable<Layer> m_layers;
        public SharpDX.Color[] DefaultColours { get; private set; }

        readonly LayoutViewerSettings m_settings;

        public LayerColours(LayoutViewerSettings settings)
        {
            m_settings = settings;

            UpdateDefaultColours();
        }

        void UpdateDefaultColours()
        {
            // Settings replace the generated palette only with 13 or more entries; the generated
            // palette has 18, so either source covers the fixed slots 0, 1, 2 and 5 used by
            // ResetAllColours.
            if (m_settings.DefaultSDColours.Count > 12)
            {
                var newColorList = new List<SharpDX.Color>();
                foreach (var c in m_settings.DefaultSDColours)
                {
                    newColorList.Add(c.ToSharpDXColor());
                }

                DefaultColours = newColorList.ToArray();
            }
            else
            {
                DefaultColours = GetHSVColours();
            }
        }
        public void ResetDefaultColours()
        {
            DefaultColours = GetHSVColours();
        }

        public void SetColour(string layerName, Color colour)
        {
            if (!m_colours.ContainsKey(layerName))
            {
                throw new ArgumentException("layer does not exist");
            }
            m_colours[layerName] = colour.ToSharpDXColor();
        }

        public SharpDX.Color GetColour(string layerName)
        {
            if (!m_colours.TryGetValue(layerName, out var result))
            {
                result = SharpDX.Color.White;
            }
            return result;
        }

        public void AddImageLayer(string name)
        {
            m_colours[name] = SharpDX.Color.White;
        }

        public void RemoveLayer(string name)
        {
            m_colours.Remove(name);
        }

        public Color GetSystemDrawingColor(string layerName)
        {
            var sharpDXRabg = m_colours[layerName];
            return Color.FromArgb(sharpDXRabg.R, sharpDXRabg.G, sharpDXRabg.B);
        }

        public void ResetColor(string layerName)
        {
            // Reloads the palette first, so colours changed in the settings since the last reset
            // take effect.
            UpdateDefaultColours();

            // Here the index advances only past layers that are neither silkscreen nor image
            // layers, and the top/bottom special slots of ResetAllColours are not applied. A name
            // that isn't found leaves the table unchanged.
            int index = 0;
            foreach (Layer odbLayer in m_layers)
            {
                if (IsSilkScreenOrImageLayer(odbLayer))
                {
                    continue;
                }

                if (odbLayer.Name == layerName)
                {
                    m_colours[layerName] = DefaultColours[index];
                    return;
                }

                index = GetNextIndex(index);
            }
        }

        public void ResetAllColours()
        {
            UpdateDefaultColours();
            // Rebuilds the whole table; Add below throws if two layers share a name.
            m_colours.Clear();

            int index = 0;
            // Signal and power/ground layers count as copper; the first and last of them get fixed
            // slots 1 and 2, and with a single copper layer the top-layer branch wins.
            var copperLayers = m_layers.Where(l => l.Type == LayerType.Signal || l.Type == LayerType.Power_Ground);
            var topLayer = copperLayers.FirstOrDefault();
            var bottomLayer = copperLayers.LastOrDefault();

            foreach (Layer odbLayer in m_layers)
            {
                SharpDX.Color defaultColour;
                if (IsSilkScreenOrImageLayer(odbLayer))
                    defaultColour = SharpDX.Color.White;
                else if (odbLayer == topLayer)
                    defaultColour = DefaultColours[1];
                else if (odbLayer == bottomLayer)
                    defaultColour = DefaultColours[2];
                else if (odbLayer.Name == LayoutViewerConstants.TopLayerName)
                    defaultColour = DefaultColours[0];
                else if (odbLayer.Name == LayoutViewerConstants.BottomLayerName)
                    defaultColour = DefaultColours[5];
                else
                    defaultColour = DefaultColours[index];

                // The index advances for every layer, special ones included, so an ordinary layer
                // uses the slot equal to its position modulo the palette length. For example, the
                // fourth layer uses slot 3.
                index = GetNextIndex(index);
                m_colours.Add(odbLayer.Name, defaultColour);
            }
        }



        public void ApplySetting(PerBoardSettings settings)
        {
            // With no saved layer data the current colours stay; saved names that have no entry
            // here are ignored.
            if (settings.LayerData == null) return;


            foreach (var l in settings.LayerData)
            {
                if (m_colours.ContainsKey(l.Name))
                    m_colours[l.Name] = l.Colour.ToSharpDXColor();
            }
        }

        #region Helper
        private bool IsSilkScreenOrImageLayer(Layer layer)
        {
            return layer.Type == LayerType.SilkScreen || layer.IsImageLayer;
        }

        private int GetNextIndex(int index)
        {
            // Increments before taking the remainder, so with 18 colours index 17 wraps to 0.
            return ++index % DefaultColours.Length;
        }

        private SharpDX.Color[] GetHSVColours()
        {
            var colorList = new List<SharpDX.Color>();

            // Takes saturation 1 and then 0.7 (0.4 fails the test), giving 2 × 3 × 3 = 18 colours.
            for (var s = 1f; s > 0.6; s -= 0.3f)
            {
                for (var h = 3; h > 0; h--)
                {
                    for (var v = 3; v > 0; v--)
                    {
                        // Hue steps by 120 per v and 40 per h; for example v = 1 and h = 3 gives
                        // 240, and v = 1 and h = 1 gives 160.
                        var hue = 120f * v + 40f * h;
                        // The hue equal to the value GetHue returns for blue gets 80% of the
                        // current saturation; this value feeds S, not V, which is fixed at 1.
                        var value = (hue == SharpDX.Color.Blue.GetHue()) ? s * 0.8f : s;
                        var hsv = new Hsv { H = hue, S = value, V = 1 };
                        var rgb = hsv.To<Rgb>();
                        colorList.Add(new SharpDX.Color(Convert.ToByte(rgb.R), Convert.ToByte(rgb.G), Convert.ToByte(rgb.B)));
                    }
                }
            }

            return colorList.ToArray();
        }

        /// <summary>
        /// Replaces the layer sequence and immediately rebuilds every colour from the defaults,
        /// discarding any earlier SetColour or ApplySetting changes.
        /// </summary>
        public void InitialiseLayers(IEnumerable<Layer> odbLayers)
        {
            m_layers = odbLayers;
            ResetAllColours();
        }
        #endregion

    }



}
