/*
 * Holds dash-pattern and thickness presets and answers lookups by preset id through dictionaries
 * kept in step with the preset lists. Setting either preset list rebuilds its cache; dash-pattern
 * lookups also refill an empty cache from the presets on demand. Clone produces an independent
 * copy whose caches are rebuilt through the same setters.
 */
namespace Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Designer.SystemDesign.Helpers;

    public class LineStyleSettings : ICloneable
    {
        /// <summary>
        /// Maps preset Id to its dash array. Dictionary.Add means two presets with the same Id
        /// throw while the cache is rebuilt.
        /// </summary>
        private readonly Dictionary<int, double[]> dashPatternsCache = new Dictionary<int, double[]>();

        private readonly Dictionary<int, double> thicknessesCache = new Dictionary<int, double>();

        /// <summary>
        /// Starts as an empty list, so lookups work before any presets are assigned.
        /// </summary>
        private IEnumerable<LineDashPatternPreset> dashPatternPresets;

        private IEnumerable<LineThicknessPreset> thicknessPresets;

        public LineStyleSettings()
        {
            this.dashPatternPresets = new List<LineDashPatternPreset>();
            this.thicknessPresets = new List<LineThicknessPreset>();
        }

        public IEnumerable<LineDashPatternPreset> DashPatternPresets
        {
            get
            {
                return this.dashPatternPresets;
            }
            set
            {
                // A sequence that CollectionHelper reports as equal is ignored, and the cache is
                // left as it is.
                if (CollectionHelper.SequenceEqual(this.dashPatternPresets, value))
                {
                    return;
                }

                this.dashPatternPresets = value;
                // The cache is cleared before refilling, so ids from the previous presets do not
                // survive.
                this.dashPatternsCache.Clear();
                foreach (var pattern in value)
                {
                    this.dashPatternsCache.Add(pattern.Id, pattern.DashPattern);
                }
            }
        }

        /// <summary>
        /// Returns the dash array for the id, or null when no preset has it. The returned array is
        /// the one stored on the preset.
        /// </summary>
        public double[] GetDashPatternById(int id)
        {
            // Fills the cache lazily when it is empty but presets exist. Without this step,
            // lookups would return null for every id in that state.
            if (this.dashPatternsCache.IsNullOrEmpty() && !this.dashPatternPresets.IsNullOrEmpty())
            {
                foreach (var pattern in this.dashPatternPresets)
                {
                    this.dashPatternsCache.Add(pattern.Id, pattern.DashPattern);
                }
            }

            double[] pattern2;
            if (!this.dashPatternsCache.TryGetValue(id, out pattern2))
            {
                return null;
            }

            return pattern2;
        }

        /// <summary>
        /// Stored as given; nothing here computes it from the presets.
        /// </summary>
        public int MaxDashPatternPresetId { get; set; }

        public IEnumerable<LineThicknessPreset> ThicknessPresets
        {
            get
            {
                return this.thicknessPresets;
            }
            set
            {
                // Unlike the dash presets, there is no equality check, so every assignment
                // rebuilds the cache.
                this.thicknessPresets = value;
                this.thicknessesCache.Clear();
                foreach (LineThicknessPreset pattern in value)
                {
                    this.thicknessesCache.Add(pattern.Id, pattern.Thickness);
                }
            }
        }

        /// <summary>
        /// Unknown ids fall back to a thickness of 3 rather than failing.
        /// </summary>
        public double GetThicknessById(int id)
        {
            double thickness;
            if (!this.thicknessesCache.TryGetValue(id, out thickness))
            {
                // No thickness specified, use line style default
                return 3;
            }

            return thickness;
        }

        /// <summary>
        /// Plain stored value, copied as-is by Clone.
        /// </summary>
        public int MaxThicknessPresetId { get; set; }

        /// <summary>
        /// Each preset is cloned into a new array. Because the setters run, the copy gets its own
        /// caches, and later edits to either object's presets do not affect the other.
        /// </summary>
        public LineStyleSettings Clone()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = this.DashPatternPresets.Select(p => p.Clone()).ToArray(),
                MaxDashPatternPresetId = this.MaxDashPatternPresetId,
                ThicknessPresets = this.ThicknessPresets.Select(p => p.Clone()).ToArray(),
                MaxThicknessPresetId = this.MaxThicknessPresetId
            };
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
