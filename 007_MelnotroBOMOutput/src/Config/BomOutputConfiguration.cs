/*
 * Holds the BOM output settings and moves them between three forms: an IParameterList of named
 * entries, another IBomOutputConfiguration, and a shared static default. ImportFrom reads each key
 * and falls back to the default configuration when a key is missing. ExportTo writes every key
 * back. Assign copies field by field and lets nested option objects assign themselves, so the
 * existing instances stay in place. Per-view-mode columns and filters live in two optional
 * containers, and the general block travels as one nested string through the AsString and
 * FromString extensions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Options;

namespace Melnotro.BOM.Output.Config
{
    internal sealed class BomOutputConfiguration : IBomOutputConfiguration, IExportableImportable<IParameterList>, ICopyable<IBomOutputConfiguration>
    {
        /// <summary>
        /// The setter is private only so the default builder's object initializer can put a copy of
        /// the general defaults here; Assign and ImportFrom change the existing instance instead of
        /// replacing it.
        /// </summary>
        public IGeneralConfiguration    General             { get; private set; } = new GeneralConfiguration();
        public IBomGroupOrderOption     GroupOrder          { get; } = new GroupOrderOption();
        public IBomSortOrderOption      SortOrder           { get; } = new SortOrderOption();
        public IBomVisibleOrderOption   VisibleOrder        { get; } = new VisibleOrderOption();
        /// <summary>
        /// Each optional is given a factory for a grouped set; ExportTo writes per-mode entries
        /// only when HasValue reports a value.
        /// </summary>
        public IOptional<IViewModeColumnSet>        VisibleColumns  { get; } = new Optional<IViewModeColumnSet>(() => new GroupedColumnSet());
        public IOptional<IViewModeFilterSet>        Filters         { get; } = new Optional<IViewModeFilterSet>(() => new GroupedFilterSet());

        public BomOutputConfiguration()
        {
        }

        public BomOutputConfiguration(IParameterList parameters)
        {
            ImportFrom(parameters);
        }

        public BomOutputConfiguration(IBomOutputConfiguration other)
        {
            Assign(other);
        }

        /// <summary>
        /// Each call builds a new instance and assigns it from the shared default, so callers can
        /// edit the result without altering DefaultConfig.
        /// </summary>
        public static IBomOutputConfiguration Defaults => new BomOutputConfiguration(DefaultConfig);

        public string   ColumnNameFormat   { get; set; }
        /// <summary>
        /// Persisted under the key "Filter", while Filter below uses "FilterString"; property names
        /// and key names do not line up one to one here.
        /// </summary>
        public string   FilterV1           { get; set; }
        public string   Filter             { get; set; }
        public string   PcbDocumentFileName   { get; set; }

        #region IExportableImportable implementation

        /// <summary>
        /// Scalar keys fall back to DefaultConfig. GroupOrder and SortOrder fall back to an empty
        /// string, not the default orders. VisibleOrder falls back to the default column list when
        /// its stored value is missing, empty or whitespace. Example: a list holding only
        /// ColumnNameFormat yields that format, empty group and sort orders, and the six default
        /// visible columns.
        /// </summary>
        public void ImportFrom(IParameterList parameters)
        {
            ColumnNameFormat    = parameters.Get(ParamName.ColumnNameFormat, DefaultConfig.ColumnNameFormat);
            FilterV1            = parameters.Get(ParamName.Filter, DefaultConfig.Filter);
            Filter              = parameters.Get(ParamName.FilterString, DefaultConfig.Filter);
            PcbDocumentFileName = parameters.Get(ParamName.PcbDocumentFileName, DefaultConfig.PcbDocumentFileName);
            General.FromString(parameters.Get(ParamName.General, DefaultConfig.General.AsString()));
            GroupOrder.Set(parameters.Get(ParamName.GroupOrder, ""));
            SortOrder.Set(parameters.Get(ParamName.SortOrder, ""));
            string visibleOrderStr = parameters.Get(ParamName.VisibleOrder, "");
            if (string.IsNullOrWhiteSpace(visibleOrderStr))
            {
                visibleOrderStr = DefaultConfig.VisibleOrder.AsString();
            }
            VisibleOrder.Set(visibleOrderStr);
            // A mode's entry is replaced only when its key exists, so modes absent from the list
            // keep whatever VisibleColumns already held.
            foreach (ActiveBomViewMode viewMode in ParamName.VisibleOrderForViewMode.Keys)
            {
                if (parameters.Contains(ParamName.VisibleOrderForViewMode[viewMode]))
                {
                    // ToColumns is given '|', the same character that separates entries in the
                    // default VisibleOrder string.
                    VisibleColumns.Value[viewMode] = parameters.Get(ParamName.VisibleOrderForViewMode[viewMode], "").ToColumns('|');
                }
            }
            foreach (ActiveBomViewMode viewMode in ParamName.FilterForViewMode.Keys)
            {
                if (parameters.Contains(ParamName.FilterForViewMode[viewMode]))
                {
                    Filters.Value[viewMode] = parameters.Get(ParamName.FilterForViewMode[viewMode], "");
                }
            }
        }

        /// <summary>
        /// Every scalar and order key is written unconditionally, then the per-mode entries. Each
        /// view mode in the optional sets must be one of the three keys in ParamName's
        /// dictionaries, or the indexer throws KeyNotFoundException.
        /// </summary>
        public void ExportTo(IParameterList parameters)
        {
            parameters.Set(ParamName.ColumnNameFormat, ColumnNameFormat);
            parameters.Set(ParamName.Filter, FilterV1);
            parameters.Set(ParamName.FilterString, Filter);
            parameters.Set(ParamName.PcbDocumentFileName, PcbDocumentFileName);
            parameters.Set(ParamName.General, General.AsString());
            parameters.Set(ParamName.GroupOrder, GroupOrder.AsString());
            parameters.Set(ParamName.SortOrder, SortOrder.AsString());
            parameters.Set(ParamName.VisibleOrder, VisibleOrder.AsString());
            if (VisibleColumns.HasValue)
            {
                foreach (ActiveBomViewMode viewMode in VisibleColumns.Value.Keys)
                {
                    parameters.Set(ParamName.VisibleOrderForViewMode[viewMode], VisibleColumns.Value[viewMode].ToParameters().AsString(false, false, '"', false));
                }
            }
            if (Filters.HasValue)
            {
                foreach (ActiveBomViewMode viewMode in Filters.Value.Keys)
                {
                    if (Filters.Value.TryGetValue(viewMode, out String filterValue))
                    {
                        parameters.Set(ParamName.FilterForViewMode[viewMode], filterValue);
                    }
                }
            }
        }

        #endregion

        #region ICopyable implementation

        /// <summary>
        /// Scalars are copied by value, and the nested options, general block and optionals are
        /// assigned through their own AsCopyable().Assign. This object therefore keeps its own
        /// nested instances, and other must not be null.
        /// </summary>
        public void Assign(IBomOutputConfiguration other)
        {
            ColumnNameFormat    = other.ColumnNameFormat;
            FilterV1            = other.FilterV1;
            Filter              = other.Filter;
            PcbDocumentFileName = other.PcbDocumentFileName;
            General.AsCopyable().Assign(other.General);
            GroupOrder.AsCopyable().Assign(other.GroupOrder);
            SortOrder.AsCopyable().Assign(other.SortOrder);
            VisibleOrder.AsCopyable().Assign(other.VisibleOrder);
            VisibleColumns.AsCopyable().Assign(other.VisibleColumns);
            Filters.AsCopyable().Assign(other.Filters);
        }

        public void CopyFrom(IBomOutputConfiguration source)
        {
            Assign(source);
        }

        public void CopyTo(IBomOutputConfiguration destination)
        {
            destination.AsCopyable().Assign(this);
        }

        #endregion

        /// <summary>
        /// This must use the parameterless constructor. The IParameterList constructor reads
        /// DefaultConfig, which is still unset while this runs, and would throw a
        /// NullReferenceException. PcbDocumentFileName stays null here, so ImportFrom yields null
        /// for it when the key is absent.
        /// </summary>
        static IBomOutputConfiguration CreateDefaultConfig()
        {
            var config = new BomOutputConfiguration
            {
                ColumnNameFormat = "CaptionAsName",
                FilterV1 = "",
                Filter = "",
                General = GeneralConfiguration.Defaults
            };
            config.GroupOrder.Set("Comment=True|Footprint=True");
            config.SortOrder.Set("Designator=Up|Comment=Up|Footprint=Up");
            config.VisibleOrder.Set("Comment=120|Description=120|Designator=120|Footprint=120|LibRef=120|Quantity=120");
            return config;
        }

        static IBomOutputConfiguration DefaultConfig { get; } = CreateDefaultConfig();

        private static class ParamName
        {
            public const String ColumnNameFormat    = "ColumnNameFormat";
            public const String Filter              = "Filter";
            public const String FilterString        = "FilterString";
            public const String PcbDocumentFileName = "PcbDocumentFileName";
            public const String General             = "General";
            public const String GroupOrder          = "GroupOrder";
            public const String SortOrder           = "SortOrder";
            public const String VisibleOrder        = "VisibleOrder";
            /// <summary>
            /// Maps each of the three view modes to its own key; a mode missing here cannot be
            /// imported or exported per mode.
            /// </summary>
            public static Dictionary<ActiveBomViewMode, String> VisibleOrderForViewMode { get; } = new Dictionary<ActiveBomViewMode, String>
            {
                [ActiveBomViewMode.Base]         = "VisibleOrder_Base",
                [ActiveBomViewMode.Flat]         = "VisibleOrder_Flat",
                [ActiveBomViewMode.Consolidated] = "VisibleOrder_Consolidated",
            };
            public static Dictionary<ActiveBomViewMode, String> FilterForViewMode { get; } = new Dictionary<ActiveBomViewMode, String>
            {
                [ActiveBomViewMode.Base]         = "FilterString_Base",
                [ActiveBomViewMode.Flat]         = "FilterString_Flat",
                [ActiveBomViewMode.Consolidated] = "FilterString_Consolidated",
            };
        }
    }
}
