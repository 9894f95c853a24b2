using System;
using System.Collections.Generic;
using Melnotro.BOM;
using Melnotro.BOM.Options;

namespace Melnotro.ActiveBOM.Options
{
    /// <summary>Column captions: parameter name and alias.</summary>
    internal sealed class ColumnsAliasesOption : StringParameterListOption, IColumnsAliasesOption
    {
        public ColumnsAliasesOption() { }

        public ColumnsAliasesOption(IEnumerable<Tuple<string, string>> option) : base(option) { }

        public void Assign(IColumnsAliasesOption other) => Set(other);
        public void CopyFrom(IColumnsAliasesOption source) => Assign(source);
        public void CopyTo(IColumnsAliasesOption destination) => destination.AsCopyable().Assign(this);
    }

    /// <summary>User-defined columns: name and width (a width that is not a number is -1, the default width).</summary>
    internal sealed class CustomColumnsOption : ParameterListOption<int>, ICustomColumnsOption
    {
        public CustomColumnsOption() { }

        public CustomColumnsOption(IEnumerable<Tuple<string, int>> option) : base(option) { }

        protected override IEnumerable<Tuple<string, int>> SelectFromParameters(IParameterList parameters) =>
            System.Linq.Enumerable.Select(parameters, p => Tuple.Create(p.Key, int.TryParse(p.Value, out var width) ? width : -1));

        protected override IEnumerable<KeyValuePair<string, string>> SelectToParameters(IEnumerable<Tuple<string, int>> option) =>
            System.Linq.Enumerable.Select(option, c => new KeyValuePair<string, string>(c.Item1, c.Item2.ToString()));

        public void Assign(ICustomColumnsOption other) => Set(other);
        public void CopyFrom(ICustomColumnsOption source) => Assign(source);
        public void CopyTo(ICustomColumnsOption destination) => destination.AsCopyable().Assign(this);
    }

    /// <summary>The level of each BOM check, by check id.</summary>
    internal sealed class BomCheckOptions : StringParameterListOption, IBomCheckOptions
    {
        public BomCheckOptions() { }

        public BomCheckOptions(IEnumerable<Tuple<string, string>> option) : base(option) { }

        public void Assign(IBomCheckOptions other) => Set(other);
        public void CopyFrom(IBomCheckOptions source) => Assign(source);
        public void CopyTo(IBomCheckOptions destination) => destination.AsCopyable().Assign(this);
    }
}
