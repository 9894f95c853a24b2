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

    /// <summary>User-defined columns: name and default value.</summary>
    internal sealed class CustomColumnsOption : StringParameterListOption, ICustomColumnsOption
    {
        public CustomColumnsOption() { }

        public CustomColumnsOption(IEnumerable<Tuple<string, string>> option) : base(option) { }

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
