/*
 * Adds a typed Value that is kept in step with the base DisplayValue, IDataErrorInfo validation of
 * Value against the parameter's type and range, and a bindable focus flag. Setting Value writes
 * its ToString into DisplayValue, whose subclass hook parses the text back into Value.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    using System.ComponentModel;
    using Newtonsoft.Json;
    using VaultExplorer.Common.Interfaces.UI;

    public class SearchParameterViewModelBase<T> : ParameterViewModelBase, IDataErrorInfo, IFocusable
    {

        private T parameterValue;

        private bool isFocused;

        /// <summary>
        /// No object-level error is reported; only per-property errors come through the indexer.
        /// </summary>
        [JsonIgnore]
        public string Error => null;

        [JsonIgnore]
        public T Value
        {
            get
            {
                return this.parameterValue;
            }
            // A null Value sets DisplayValue to null.
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.SetAndRun(
                    ref this.parameterValue,
                    value,
                    () => { this.DisplayValue = this.Value?.ToString(); },
                    nameof(this.Value));
            }
        }

        public string this[string columnName] => this.ValidateProperty(columnName);

        [JsonIgnore]
        public bool IsFocused
        {
            get
            {
                return this.isFocused;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.Set(ref this.isFocused, value, nameof(this.IsFocused));
            }
        }

        /// <summary>
        /// Only Value is validated; every other property yields null, meaning no error.
        /// </summary>
        protected virtual string ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(this.Value))
            {
                return this.ValidateValue();
            }

            return null;
        }

        /// <summary>
        /// Unlike the base ValidateValue(object), this checks the current Value and returns fixed
        /// English messages.
        /// </summary>
        protected virtual string ValidateValue()
        {
            if (string.IsNullOrEmpty(this.TypeName))
            {
                return "Undefined type.";
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            // Interpolation turns a null Value into an empty string before parsing.
            if (!Utils.Validate.TryGetRangeValue($"{this.Value}", this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return "Incorrect value";
            }

            return string.Empty;
        }
    }
}
