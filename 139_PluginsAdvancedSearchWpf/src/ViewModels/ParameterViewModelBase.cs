/*
 * Holds one search parameter's stored settings (order, default and display values, override and
 * column flags, name and type key) as JSON-mapped properties with change notification, and derives
 * range bounds and validation messages from the current display value and type. Setting
 * DisplayValue hands the virtual OnDisplayValueChanged hook to SetAndRun, so typed subclasses can
 * parse the text into their own Value. Changing Name or TypeName also raises notification for
 * DisplayName or ReadableTypeName, which are computed from them on each read. Each of the four
 * Get* range methods reparses DisplayValue through Validate.TryGetRangeValue, so the bounds
 * reflect the text at call time.
 */
namespace Plugins.AdvancedSearch.Wpf.ViewModels
{
    using System;
    using System.ComponentModel;
    using Melnotro.Controls.Wpf;
    using Newtonsoft.Json;
    using Properties;
    using VaultExplorer.Common.Utils;

    public abstract class ParameterViewModelBase : NotifyPropertyChangedBase
    {
        #region Fields

        private string name;

        private string typeName;

        private static char[] separators = { '_' };

        private string displayValue;

        #endregion

        #region Public properties

        /// <summary>
        /// The JsonProperty strings are the serialized keys, so changing one means JSON written
        /// under the old key no longer binds to the property.
        /// </summary>
        [JsonProperty("SearchParameterOrder")]
        public int Order { get; set; }

        [JsonProperty("SearchParameterDefaultValue")]
        public string DefaultValue { get; set; }

        [JsonProperty("IsAllowOverride")]
        public bool IsAllowOverride { get; set; }

        [JsonProperty("ColumnVisible")]
        public bool ColumnVisible { get; set; }

        [JsonProperty("SearchParameterDisplayValue")]
        public string DisplayValue
        {
            get
            {
                return this.displayValue;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.SetAndRun(ref this.displayValue, value, () => this.OnDisplayValueChanged(value), nameof(this.DisplayValue));
            }
        }

        [JsonProperty("SearchParameterName")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.SetAndNotifyChangedProperties(ref this.name, value, nameof(this.Name), nameof(this.DisplayName));
            }
        }

        /// <summary>
        /// Computed from Name on every read and never serialized; the Name setter raises its change
        /// notification.
        /// </summary>
        [JsonIgnore]
        public string DisplayName
        {
            get
            {
                return ParameterNameConverter.ConvertParameterToColumnName(this.Name);
            }
        }

        [JsonProperty("SearchParameterType")]
        public string TypeName
        {
            get
            {
                return this.typeName;
            }
            set
            {
                //// ReSharper disable once ExplicitCallerInfoArgument
                this.SetAndNotifyChangedProperties(ref this.typeName, value, nameof(this.TypeName), nameof(this.ReadableTypeName));
            }
        }

        public string ReadableTypeName
        {
            get
            {
                // A null or empty TypeName yields an empty string instead of a lookup in
                // Helpers.ParameterTypes.
                if (!string.IsNullOrEmpty(this.TypeName))
                {
                    return Helpers.ParameterTypes[this.TypeName];
                }

                return string.Empty;
            }
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            return this.Name + " [" + this.ReadableTypeName + "] = " + this.DisplayValue;
        }

        /// <summary>
        /// With no type, or a text type, the maximum is unbounded. If the display value does not
        /// parse, this returns negative infinity while GetMinValue returns positive infinity, so
        /// the bounds form an empty range that no value satisfies.
        /// </summary>
        public double GetMaxValue()
        {
            if (string.IsNullOrEmpty(this.TypeName) || this.IsTextType)
            {
                return double.PositiveInfinity;
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            if (Validate.TryGetRangeValue(this.DisplayValue, this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return maxValue;
            }

            return double.NegativeInfinity;
        }

        /// <summary>
        /// Inclusion defaults to true both for untyped or text parameters and when the display
        /// value does not parse.
        /// </summary>
        public bool GetMaxInclude()
        {
            if (string.IsNullOrEmpty(this.TypeName) || this.IsTextType)
            {
                return true;
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            if (Validate.TryGetRangeValue(this.DisplayValue, this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return maxInclude;
            }

            return true;
        }

        public double GetMinValue()
        {
            if (string.IsNullOrEmpty(this.TypeName) || this.IsTextType)
            {
                return double.NegativeInfinity;
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            if (Validate.TryGetRangeValue(this.DisplayValue, this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return minValue;
            }

            return double.PositiveInfinity;
        }

        public bool GetMinInclude()
        {
            if (string.IsNullOrEmpty(this.TypeName) || this.IsTextType)
            {
                return true;
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            if (Validate.TryGetRangeValue(this.DisplayValue, this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return minInclude;
            }

            return true;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison against one fixed type key, so a differently cased
        /// key is not treated as text.
        /// </summary>
        public bool IsTextType
        {
            get { return string.Equals(this.TypeName, "4884412E-AAD1-4E69-922A-23C1C75250B1"); }
        }

        /// <summary>
        /// Checks the given value, not DisplayValue; a null value is passed on as null. An empty
        /// string means no error, and a resource message is returned for a missing type or
        /// unparsable value.
        /// </summary>
        public string ValidateValue(object value)
        {
            if (string.IsNullOrEmpty(this.TypeName))
            {
                return Resources.ParameterViewModelBase_ValidateValue_UndefinedType;
            }

            double minValue, maxValue;
            bool minInclude, maxInclude;
            if (!Validate.TryGetRangeValue(value?.ToString(), this.TypeName, out minValue, out maxValue, out minInclude, out maxInclude))
            {
                return Resources.ParameterViewModelBase_ValidateValue_IncorrectValue;
            }

            return string.Empty;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Runs with the new text each time DisplayValue is set; the base does nothing.
        /// </summary>
        protected virtual void OnDisplayValueChanged(string value)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// True for names carrying the suffix that SearchEditDialogViewModel appends to dynamic
        /// parameters; Name must be non-null when this is read.
        /// </summary>
        public bool IsDynamicParameter => this.Name.EndsWith("D^n@m1c");

        #endregion
    }
}
