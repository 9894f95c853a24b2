/*
 * Defines BOM parameters as typed name definitions plus a value of the same type. A definition
 * fixes name, source, system flag and comparer, and takes its BomParameterType and default
 * equality and value comparers once per closed generic type. BomParameter adds a value that is
 * either stored directly or produced on first read by a factory; every typed accessor converts
 * between the requested type and TParamType, and string values are interned when stored.
 * Definitions compare by the definition equality comparer, while parameters override that with
 * value equality for their type.
 */
using Melnotro.BOM.Catalog;
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Schema
{
    internal class BomParameterDefinition<TParamType> : IBomParameterDefinition
    {
        /// <summary>
        /// Static fields exist once per closed generic type, so BomParameterDefinition&lt;int&gt;
        /// and BomParameterDefinition&lt;string&gt; each compute their own.
        /// </summary>
        private static readonly BomParameterType type = typeof(TParamType).ToBomParameterType();
        private static readonly IEqualityComparer<IBomParameterDefinition> equalityComparer = BomParameterDefinitionEqualityComparer.Default;
        private static readonly IEqualityComparer<IBomParameter> parameterEqualityComparer = BomParameterEqualityComparer<TParamType>.Default;
        private static readonly IComparer<IBomParameter> parameterDefaultComparer = BomParameterValueComparer<TParamType>.Default;

        public BomParameterDefinition(string name, BomParameterSource source, IComparer<IBomParameter> comparer = null) : this(name, source, false, comparer) { }
        public BomParameterDefinition(string name, BomParameterSource source, bool isSystem, IComparer<IBomParameter> comparer = null)
        {
            Name = name.Intern();
            Source = source;
            IsSystem = isSystem;
            parameterComparer = comparer;
        }
        public string Name { get; }
        public BomParameterType Type => type;
        public BomParameterSource Source { get; }
        public bool IsSystem { get; }
        public IEqualityComparer<IBomParameter> EqualityComparer => parameterEqualityComparer;
        private readonly IComparer<IBomParameter> parameterComparer;
        /// <summary>
        /// A comparer given at construction wins; otherwise the value comparer for TParamType is
        /// used.
        /// </summary>
        public IComparer<IBomParameter> Comparer => parameterComparer ?? parameterDefaultComparer;

        bool IEquatable<IBomParameterDefinition>.Equals(IBomParameterDefinition other) => equalityComparer.Equals(this, other);
        /// <summary>
        /// BomParameter replaces this override and GetHashCode with ones that use the value
        /// equality comparer instead.
        /// </summary>
        public override bool Equals(object other) => equalityComparer.Equals(this, other as IBomParameterDefinition);
        public override int GetHashCode() => equalityComparer.GetHashCode(this);
    }
    internal class BomParameter<TParamType> : BomParameterDefinition<TParamType>, IBomParameter
    {
        private TParamType value;
        /// <summary>
        /// Non-null only while a lazy value has not been read; GetValue runs it once and clears it.
        /// </summary>
        private Func<TParamType> valueFactory;

        public BomParameter(string name, TParamType value, BomParameterSource source, IComparer<IBomParameter> comparer = null) : this(name, value, source, comparer, false) { }
        public BomParameter(string name, Func<TParamType> valueFactory, BomParameterSource source, IComparer<IBomParameter> comparer = null) : this(name, valueFactory, source, comparer, false) { }
        protected BomParameter(string name, TParamType value, BomParameterSource source, IComparer<IBomParameter> comparer, bool isSystem) : base(name, source, isSystem, comparer)
        {
            SetValue(value);
        }
        protected BomParameter(string name, Func<TParamType> valueFactory, BomParameterSource source, IComparer<IBomParameter> comparer, bool isSystem) : base(name, source, isSystem, comparer)
        {
            SetValue(valueFactory);
        }

        T IBomParameter.GetValue<T>(T defaultValue) => GetParameterValue(defaultValue);
        void IBomParameter.SetValue<T>(T value) => SetParameterValue(value);
        void IBomParameter.SetValue<T>(Func<T> valueFactory) => SetParameterValue(valueFactory);

        object IBomParameter.Value
        {
            get => GetParameterValue<object>();
            // Each setter converts the incoming value to TParamType before storing it and drops
            // any pending factory.
            set => SetParameterValue(value);
        }
        string IBomParameter.StrValue
        {
            get => GetParameterValue("");
            set => SetParameterValue(value);
        }
        bool IBomParameter.BoolValue
        {
            get => GetParameterValue(false);
            set => SetParameterValue(value);
        }
        int IBomParameter.IntValue
        {
            get => GetParameterValue(0);
            set => SetParameterValue(value);
        }
        double IBomParameter.FloatValue
        {
            get => GetParameterValue(0d);
            set => SetParameterValue(value);
        }

        bool IEquatable<IBomParameter>.Equals(IBomParameter other) => EqualityComparer.Equals(this, other);
        int IComparable<IBomParameter>.CompareTo(IBomParameter other) => Comparer.Compare(this, other);
        public override bool Equals(object other) => EqualityComparer.Equals(this, other as IBomParameter);
        public override int GetHashCode() => EqualityComparer.GetHashCode(this);

        /// <summary>
        /// A missing value, or the value "*" on a String parameter, reads as the caller's default:
        /// StrValue gives "", IntValue 0 and BoolValue false.
        /// </summary>
        private T GetParameterValue<T>(T defaultValue = default)
        {
            var tValue = GetValue();
            if (tValue is null)
            {
                return defaultValue;
            }
            if (Type == BomParameterType.String && tValue.ToString() == "*")
            {
                return defaultValue;
            }
            return ConvertFrom<TParamType>.ToType<T>(tValue);
        }
        private void SetParameterValue<T>(T value)
        {
            SetValue(ConvertFrom<T>.ToType<TParamType>(value));
        }
        private void SetParameterValue<T>(Func<T> valueFactory)
        {
            // The conversion is deferred with the factory, so it runs at first read rather than
            // now.
            SetValue(() => ConvertFrom<T>.ToType<TParamType>(valueFactory()));
        }
        private void SetValue(TParamType value)
        {
            this.value = InternValue(value);
            valueFactory = null;
        }
        private void SetValue(Func<TParamType> valueFactory)
        {
            // The stored value is reset so a stale value cannot be returned, and interning is
            // wrapped into the factory.
            this.value = default;
            this.valueFactory = () => InternValue(valueFactory());
        }
        private TParamType InternValue(TParamType value)
        {
            if (value is null)
            {
                return value;
            }
            if (Type != BomParameterType.String)
            {
                // so far string is the only interned type
                return value;
            }
            // Round-trips through string so that the interned instance is what gets stored.
            return ConvertFrom<string>.ToType<TParamType>(value.ToString().Intern());
        }
        private TParamType GetValue()
        {
            TParamType tValue;
            if (valueFactory is not null)
            {
                // The factory result is cached and the factory dropped, so it runs at most once
                // per assignment.
                value = tValue = valueFactory();
                valueFactory = null;
            }
            else
            {
                tValue = value;
            }
            return tValue;
        }
    }
}
