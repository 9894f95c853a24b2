using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Melnotro.BOM.Options
{
    /// <summary>
    /// An ordered list of (name, value) pairs kept as an option, persisted as a parameter list string.
    /// </summary>
    public interface IParameterListOption<T> : IEnumerable<Tuple<string, T>>, ICopyable<IParameterListOption<T>>,
        IExportableImportable<IParameterList>, IEquatable<IParameterListOption<T>>, INotifyPropertyChanged
    {
        void SetDefaults();
        bool InDefaultState { get; }
        IEnumerable<Tuple<string, T>> Defaults { get; }
        void Set(IEnumerable<Tuple<string, T>> option);
        void Set(IParameterList option);
        void Set(string value);
        void Set(string value, char delimiter);
        string AsString(bool useQuotes = true);
        string AsString(char delimiter, bool useQuotes);
    }

    public enum BomGroupParameterState
    {
        Unchecked = 0,
        Checked = 1,
        Ignored = 2
    }

    public interface IBomSortOrderOption : IParameterListOption<ListSortDirection>, ICopyable<IBomSortOrderOption>
    {
    }

    public interface IBomGroupOrderOption : IParameterListOption<bool>, ICopyable<IBomGroupOrderOption>
    {
        IEnumerable<string> ParameterNames { get; }
        void Set(IEnumerable<string> parameterNames);
    }

    public interface IBomVisibleOrderOption : IParameterListOption<int>, ICopyable<IBomVisibleOrderOption>
    {
    }

    public interface IBomGroupParametersOption : IParameterListOption<BomGroupParameterState>, ICopyable<IBomGroupParametersOption>
    {
        IEnumerable<string> CheckParameterNames { get; }
    }

    public interface IManufacturerLinkParametersOption : IParameterListOption<string>, ICopyable<IManufacturerLinkParametersOption>
    {
    }
}
