/*
 * Extension helpers that expose the workspace's count-and-index collections as enumerables and
 * read typed parameter values by case-insensitive name. These collections are logical documents
 * and the parameters of outputers, projects, documents and variants. Each collection becomes a
 * sequence through GetEnumerable, which pairs a DM_...Count() call with its indexer delegate, and
 * the parameter lookups then run ordinary LINQ over that sequence. SetPageOptions copies an
 * outputer's page options record into BOM page options and translates the enum-typed print
 * settings through three lookup tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Contracts;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Export;
using Melnotro.BOM.Options;
using Melnotro.Dxp.Classes;
using RT_Workspace;

namespace Melnotro.BOM.Output
{
    internal static class Extensions
    {
        public static IEnumerable<IDocument> LogicalDocuments(this IProject project, string documentKind = null)
        {
            // The sequence is built from the count and the indexer delegate. A null or whitespace
            // kind returns every logical document unfiltered, and a kind is otherwise matched
            // ignoring case.
            var documents = project.DM_LogicalDocumentCount().GetEnumerable(project.DM_LogicalDocuments);
            if (!string.IsNullOrWhiteSpace(documentKind))
                return documents.Where(d => string.Equals(d.DM_DocumentKind(), documentKind, StringComparison.OrdinalIgnoreCase));
            return documents;
        }

        public static IEnumerable<IParameter> Parameters(this IOutputer outputer)
        {
            return outputer.DM_ParameterCount().GetEnumerable(outputer.DM_Parameters);
        }

        public static T Get<T>(this IEnumerable<IParameter> parameters, string name, T defaultValue = default(T))
        {
            // Matching ignores case and takes the first hit when several parameters share a name.
            // A missing name returns defaultValue, while a present one has its string value
            // converted to T.
            var parameter = parameters.FirstOrDefault(p => string.Equals(p.DM_Name(), name, StringComparison.OrdinalIgnoreCase));
            if (parameter == null)
                return defaultValue;
            return ConvertFrom<string>.ToType<T>(parameter.DM_Value());
        }

        public static bool Contains(this IEnumerable<IParameter> parameters, string name)
        {
            // Uses the same case-insensitive name match as Get but never converts the value.
            return parameters.FirstOrDefault(p => string.Equals(p.DM_Name(), name, StringComparison.OrdinalIgnoreCase)) != null;
        }

        public static IEnumerable<IParameter> Parameters(this IProject project)
        {
            return project.DM_ParameterCount().GetEnumerable(project.DM_Parameters);
        }

        public static IEnumerable<IParameter> Parameters(this IDocument document)
        {
            return document.DM_ParameterCount().GetEnumerable(document.DM_Parameters);
        }

        public static IEnumerable<IParameter> Parameters(this IProjectVariant projectVariant)
        {
            return projectVariant.DM_ParameterCount().GetEnumerable(projectVariant.DM_Parameters);
        }

        public static void SetPageOptions(this IBomPageOptions pageOptions, RT_Outputs.TPageOptionsRecord? outputerPageOptions)
        {
            // A null record leaves every page option unchanged.
            if (outputerPageOptions == null)
                return;

            var pageOptionsRecord = outputerPageOptions.Value;
            pageOptions.CenterHorizontal = pageOptionsRecord.CenterHorizontal;
            pageOptions.CenterVertical = pageOptionsRecord.CenterVertical;
            pageOptions.PrintScale = pageOptionsRecord.PrintScale;
            pageOptions.XCorrection = pageOptionsRecord.XCorrection;
            pageOptions.YCorrection = pageOptionsRecord.YCorrection;
            pageOptions.LeftOffset = pageOptionsRecord.LeftOffset;
            pageOptions.TopOffset = pageOptionsRecord.BottomOffset;
            pageOptions.BorderSize = pageOptionsRecord.BorderSize;
            // Only the raw value 2 selects landscape; any other value is treated as portrait.
            pageOptions.Orientation = pageOptionsRecord.Orientation == LandscapeOrientation ? Orientation.Landscape : Orientation.Portrait;

            pageOptions.PaperLength = pageOptionsRecord.PaperLength;
            pageOptions.PaperWidth = pageOptionsRecord.PaperWidth;
            pageOptions.PaperSource = pageOptionsRecord.PaperSource;
            pageOptions.Scale = pageOptionsRecord.Scale;

            pageOptions.MediaType = pageOptionsRecord.MediaType;
            pageOptions.DitherType = pageOptionsRecord.DitherType;
            pageOptions.PaperKind = pageOptionsRecord.PaperKind;
            pageOptions.PaperIndex = pageOptionsRecord.PaperIndex;
            pageOptions.PaperIndexUnknown = pageOptionsRecord.PaperIndexUnknown;
            pageOptions.SkipColorCheck = pageOptionsRecord.SkipColorCheck;

            PrintScaleMode printScaleMode;
            // A value missing from its map leaves the existing PrintScaleMode, PrintKind or
            // PrintQuality in place rather than failing.
            if (PrintScaleModeMap.TryGetValue(pageOptionsRecord.PrintScaleMode, out printScaleMode))
                pageOptions.PrintScaleMode = printScaleMode;

            PrintKind printKind;
            if (PrintKindMap.TryGetValue(pageOptionsRecord.PrintKind, out printKind))
                pageOptions.PrintKind = printKind;

            PrintQuality printQuality;
            if (PrintQualityMap.TryGetValue(pageOptionsRecord.PrintQuality, out printQuality))
                pageOptions.PrintQuality = printQuality;
        }

        #region Implementation
        private const int LandscapeOrientation = 2;

        private static readonly Dictionary<RT_Outputs.TPrintScaleMode, PrintScaleMode> PrintScaleModeMap = new Dictionary<RT_Outputs.TPrintScaleMode, PrintScaleMode>
        {
            { RT_Outputs.TPrintScaleMode.Default, PrintScaleMode.Default },
            { RT_Outputs.TPrintScaleMode.Scaled, PrintScaleMode.Scaled },
            { RT_Outputs.TPrintScaleMode.Fit, PrintScaleMode.Fit },
        };

        private static readonly Dictionary<RT_Outputs.TPrintKind, PrintKind> PrintKindMap = new Dictionary<RT_Outputs.TPrintKind, PrintKind>
        {
            { RT_Outputs.TPrintKind.WYPIWYF, PrintKind.WYPIWYF },
            { RT_Outputs.TPrintKind.WYPIWYS, PrintKind.WYPIWYS },
            { RT_Outputs.TPrintKind.PartialCurrentSheet, PrintKind.PartialCurrentSheet },
        };

        /// <summary>
        /// Keys are the record's integer PrintQuality codes, and codes outside -1 to -4 are not
        /// mapped.
        /// </summary>
        private static readonly Dictionary<int, PrintQuality> PrintQualityMap = new Dictionary<int, PrintQuality>
        {
            { -1, PrintQuality.Draft },
            { -2, PrintQuality.Low },
            { -3, PrintQuality.Medium },
            { -4, PrintQuality.High },
        };
        #endregion
    }
}
