/*
 * Builds the catalogue of line thickness and dash-pattern presets that line styles refer to by Id.
 * Each preset property returns a fresh object on every read. LineStyleSettings builds its two
 * lists once, on first access, and returns the same cached object after that. Each preset's Id
 * equals its position in the list that holds it: thickness Ids run 0 to 6 and dash Ids run 0 to 5,
 * in list order.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    public class LineStyleDefaults
    {
        private LineStyleSettings lineStyleSettings;
        /// <summary>
        /// The first read stores the settings, and later reads return that same object. Changes
        /// made to its lists or presets therefore persist. The preset properties below keep handing
        /// out new copies that those changes do not affect.
        /// </summary>
        public LineStyleSettings LineStyleSettings => lineStyleSettings ?? (lineStyleSettings = new LineStyleSettings
        {
            ThicknessPresets = new List<LineThicknessPreset>
                               {
                                   ThicknessPresetThin,
                                   ThicknessPresetNormal,
                                   ThicknessPresetThick,
                                   ThicknessPresetThick2,
                                   ThicknessPresetThick3,
                                   ThicknessPresetThick4,
                                   ThicknessPresetThick5
                               },
            DashPatternPresets = new List<LineDashPatternPreset>
                                 {
                                     DashPatternPresetSolid,
                                     DashPatternPresetDashed,
                                     DashPatternPresetPhantom,
                                     DashPatternPresetChain,
                                     DashPatternPresetCenter,
                                     DashPatternPresetStitch
                                 }
        });

        /// <summary>
        /// Thicknesses are written in millimetres and converted by
        /// MeasurementUnitsHelper.MmsToPoints. The seven presets grow from 0.1 mm here to 4.0 mm in
        /// Thick(5).
        /// </summary>
        public LineThicknessPreset ThicknessPresetThin => new LineThicknessPreset
        {
            Id = 0,
            Name = "Thin",
            Thickness = MeasurementUnitsHelper.MmsToPoints(0.1)
        };

        public LineThicknessPreset ThicknessPresetNormal => new LineThicknessPreset
        {
            Id = 1,
            Name = "Normal",
            Thickness = MeasurementUnitsHelper.MmsToPoints(0.2)
        };

        public LineThicknessPreset ThicknessPresetThick => new LineThicknessPreset
        {
            Id = 2,
            Name = "Thick",
            Thickness = MeasurementUnitsHelper.MmsToPoints(0.5)
        };

        public LineThicknessPreset ThicknessPresetThick2 => new LineThicknessPreset
        {
            Id = 3,
            Name = "Thick(2)",
            Thickness = MeasurementUnitsHelper.MmsToPoints(1.0)
        };

        public LineThicknessPreset ThicknessPresetThick3 => new LineThicknessPreset
        {
            Id = 4,
            Name = "Thick(3)",
            Thickness = MeasurementUnitsHelper.MmsToPoints(2.0)
        };

        public LineThicknessPreset ThicknessPresetThick4 => new LineThicknessPreset
        {
            Id = 5,
            Name = "Thick(4)",
            Thickness = MeasurementUnitsHelper.MmsToPoints(3.0)
        };

        public LineThicknessPreset ThicknessPresetThick5 => new LineThicknessPreset
        {
            Id = 6,
            Name = "Thick(5)",
            Thickness = MeasurementUnitsHelper.MmsToPoints(4.0)
        };

        /// <summary>
        /// Solid is expressed by a null DashPattern rather than an empty array. Every dash preset
        /// here has IsSystem set to true.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetSolid => new LineDashPatternPreset
        {
            Id = 0,
            Name = "Solid",
            DashPattern = null,
            IsSystem = true
        };

#pragma warning disable 618
        /// <summary>
        /// Warning 618, the use of an obsolete member, is silenced from here until the restore
        /// after Stitch. Every pattern has an even number of entries, read in the usual dash-array
        /// way as dash length then gap length: here a 2.5 dash and a 1.25 gap.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetDashed => new LineDashPatternPreset
        {
            Id = 1,
            Name = "Dashed",
            DashPattern = new double[] { 2.5, 1.25 },
            IsSystem = true
        };

        /// <summary>
        /// Phantom has one long 12.5 entry followed by five 2.5 entries. This gives a long dash,
        /// then two short dashes, with gaps between them.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetPhantom => new LineDashPatternPreset
        {
            Id = 2,
            Name = "Phantom",
            DashPattern = new double[] { 12.5, 2.5, 2.5, 2.5, 2.5, 2.5 },
            IsSystem = true
        };

        /// <summary>
        /// Chain is Phantom with one short dash fewer: 12.5 followed by three 2.5 entries.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetChain => new LineDashPatternPreset
        {
            Id = 3,
            Name = "Chain",
            DashPattern = new double[] { 12.5, 2.5, 2.5, 2.5 },
            IsSystem = true
        };

        /// <summary>
        /// Center keeps Chain's shape but stretches the long dash from 12.5 to 30.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetCenter => new LineDashPatternPreset
        {
            Id = 4,
            Name = "Center",
            DashPattern = new double[] { 30, 2.5, 2.5, 2.5 },
            IsSystem = true
        };

        /// <summary>
        /// Stitch has the shortest dash, 1, with the same 1.25 gap as Dashed.
        /// </summary>
        public LineDashPatternPreset DashPatternPresetStitch => new LineDashPatternPreset
        {
            Id = 5,
            Name = "Stitch",
            DashPattern = new double[] { 1, 1.25 },
            IsSystem = true
        };
#pragma warning restore 618
    }
}
