using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Export;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;
using RT_Workspace;
using IBomComponent = Melnotro.BOM.Schema.IBomComponent;

namespace Melnotro.BOM.Report.Utils
{
    /// <summary>Where supplier data of a report comes from.</summary>
    public enum SupplyChainUpdateMode
    {
        FromDocument,
        RealTime,
    }

    /// <summary>Whether an option can be used, and why not.</summary>
    public sealed class FeatureAvailability
    {
        public FeatureAvailability(bool isAvailable, string reason = null)
        {
            IsAvailable = isAvailable;
            Reason = reason;
        }

        public bool IsAvailable { get; }
        public string Reason { get; }
    }

    /// <summary>
    /// A value taken from its source when first read and again on each Update, which tells of a
    /// change.
    /// </summary>
    public class SourcedValue<T> : NotifyPropertyChangedBase
    {
        private readonly Func<T> source;
        private bool hasValue;
        private T value;

        public SourcedValue(Func<T> source)
        {
            this.source = source;
        }

        public T Value
        {
            get
            {
                if (!hasValue)
                {
                    value = source();
                    hasValue = true;
                }
                return value;
            }
        }

        public void Update()
        {
            var newValue = source();
            var changed = !hasValue || !EqualityComparer<T>.Default.Equals(value, newValue);
            value = newValue;
            hasValue = true;
            if (changed)
                OnPropertyChanged(nameof(Value));
        }
    }

    /// <summary>What a variant choice is made for (the report).</summary>
    public interface IVariantViewModelContext
    {
    }

    /// <summary>A project variant to choose, or no variation.</summary>
    public sealed class VariantViewModel : IEquatable<VariantViewModel>
    {
        public const string NoVariationName = "[No Variations]";

        public VariantViewModel(IProjectVariant variant, IVariantViewModelContext context)
        {
            Name = variant?.DM_Description() ?? NoVariationName;
            IsNoVariation = variant == null;
            Context = context;
        }

        public static IEnumerable<VariantViewModel> ForProject(IProject project, IVariantViewModelContext context)
        {
            yield return new VariantViewModel(null, context);
            for (var i = 0; i < project.DM_ProjectVariantCount(); i++)
                yield return new VariantViewModel(project.DM_ProjectVariants(i), context);
        }

        public string Name { get; }
        public bool IsNoVariation { get; }
        public IVariantViewModelContext Context { get; }

        /// <summary>The project's variant of this name; null for no variation.</summary>
        public IProjectVariant GetProjectVariant(IProject project)
        {
            if (IsNoVariation)
                return null;
            for (var i = 0; i < project.DM_ProjectVariantCount(); i++)
            {
                var variant = project.DM_ProjectVariants(i);
                if (string.Equals(variant.DM_Description(), Name, StringComparison.OrdinalIgnoreCase))
                    return variant;
            }
            return null;
        }

        public bool Equals(VariantViewModel other) => other != null && IsNoVariation == other.IsNoVariation && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => Equals(obj as VariantViewModel);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        public override string ToString() => Name;
    }

    /// <summary>A BOM set of the Active BOM to apply to the report, or none.</summary>
    public sealed class BomSetViewModel : IEquatable<BomSetViewModel>
    {
        public static BomSetViewModel NotSpecified { get; } = new BomSetViewModel(null);

        public BomSetViewModel(IBomSet bomSet)
        {
            BomSet = bomSet;
        }

        public static IEnumerable<BomSetViewModel> ForSetOfSets(IEnumerable<IBomSet> bomSets)
        {
            yield return NotSpecified;
            foreach (var bomSet in bomSets ?? Enumerable.Empty<IBomSet>())
                yield return new BomSetViewModel(bomSet);
        }

        public IBomSet BomSet { get; }
        public bool IsSpecified => BomSet != null;
        public string Name => BomSet?.Name ?? "[Not specified]";

        public bool Equals(BomSetViewModel other) => other != null && string.Equals(BomSet?.Name, other.BomSet?.Name);
        public override bool Equals(object obj) => Equals(obj as BomSetViewModel);
        public override int GetHashCode() => BomSet?.Name?.GetHashCode() ?? 0;
        public override string ToString() => Name;
    }

    /// <summary>A file format to export the report to: its report mode and exporter.</summary>
    public sealed class ExporterViewModel : IEquatable<ExporterViewModel>
    {
        public ExporterViewModel(BomReportMode reportMode, IBomExporter exporter)
        {
            ReportMode = reportMode;
            Exporter = exporter;
        }

        public static ExporterViewModel ForMode(BomReportMode reportMode)
        {
            return new ExporterViewModel(reportMode, BomExportFactory.ExportManager.GetExporterByName(reportMode.ToExporterName()));
        }

        /// <summary>
        /// The report modes whose exporter is there and available, and the current one in any case.
        /// </summary>
        public static IEnumerable<ExporterViewModel> GetAllAvailable(ExporterViewModel current)
        {
            foreach (BomReportMode mode in Enum.GetValues(typeof(BomReportMode)).Cast<BomReportMode>().Distinct())
            {
                string name;
                try
                {
                    name = mode.ToExporterName();
                }
                catch (BomException)
                {
                    continue;
                }
                var exporter = BomExportFactory.ExportManager.GetExporterByName(name);
                if (exporter != null && (exporter.IsAvailable(out _) || Equals(current?.ReportMode, mode)))
                    yield return new ExporterViewModel(mode, exporter);
            }
        }

        public BomReportMode ReportMode { get; }
        public IBomExporter Exporter { get; }
        public bool SupportsTemplate => Exporter?.SupportsTemplate == true;
        public string DisplayName => Exporter?.DisplayName() ?? ReportMode.ToString();

        public bool Equals(ExporterViewModel other) => other != null && ReportMode == other.ReportMode;
        public override bool Equals(object obj) => Equals(obj as ExporterViewModel);
        public override int GetHashCode() => ReportMode.GetHashCode();
        public override string ToString() => DisplayName;
    }

    /// <summary>A line of the report; its values are read by parameter name.</summary>
    public sealed class BomReportRowViewModel
    {
        public BomReportRowViewModel(int index, IBomComponent component)
        {
            Index = index;
            Component = component;
        }

        public int Index { get; }
        public IBomComponent Component { get; }
        public object this[string name] => ((IIndexableProperty<string, object>)Component.Parameters.Value)[name];
    }

    public static class ReportExtensions
    {
        /// <summary>The path relative to the folder (as far as it can be).</summary>
        public static string GetRelativePath(this string path, string folder)
        {
            var folderUri = new Uri(folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar);
            return Uri.UnescapeDataString(folderUri.MakeRelativeUri(new Uri(path)).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>A relative path taken in the folder of the base path (a folder, or a file in it).</summary>
        public static string GetAbsolutePath(this string basePath, string relativePath)
        {
            var folder = Directory.Exists(basePath) ? basePath : Path.GetDirectoryName(basePath);
            return Path.GetFullPath(Path.Combine(folder ?? string.Empty, relativePath));
        }
    }
}
