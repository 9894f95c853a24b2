using System;
using RT_SchDataModel;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// Represents a schematic parameter (a key-value pair).
    /// </summary>
    public class ParameterInfo
    {
        /// <summary>
        /// The name of the parameter, trimmed of its configuration name, if present (Ex: "Width" in "Width:Blue,Small")
        /// </summary>
        public string Name { get; }
        
        /// <summary>
        /// The configuration part of the parameter name, if present (Ex: "Blue,Small" in "Width:Blue,Small")
        /// </summary>
        public string ConfigurationName { get; }

        /// <summary>
        /// Lazily resolves rule descriptions or formulas on first read, so the result can differ
        /// from RawValue.
        /// </summary>
        public string Value
        {
            get
            {
                CalculateValueIfNeeded();
                return value;
            }
        }
        
        /// <summary>
        /// The raw value of the parameter, which could contain formula notation.
        /// </summary>
        public string RawValue { get; }
        
        public string UniqueId { get; }
        
        public string Description
        {
            get
            {
                // With no description, non-virtual parameters and comments fall back to the stored
                // value; virtual non-comment parameters return the empty description.
                if (description.Length == 0 && (!IsVirtual || IsComment))
                    return value;
                
                return description;
            }
        }
        
        public bool IsVisible { get; }
        
        /// <remarks>
        /// <para>The value is <see langword="true"/> if the parameter must not be processed by the netlist processing classes 
        /// (<see cref="PartInfoChecker"/>, <see cref="ConnectionsTransmitter"/>).</para>
        /// </remarks>
        public bool IsVirtual { get; private set; }
        
        public bool AllowLibSync { get; }
        
        public bool AllowDbSync { get; }

        public bool IsComment { get; }

        public bool IsRule { get; }

        /// <summary>
        /// ParameterData field is the reference to the entity in DSN object model.
        /// </summary>
        /// <remarks>
        /// <para>This representation of parameter provides a link to the entity serves as the source for creating this instance. Thus
        /// every instance of this type is built always upon some math schematic and core entities (for example <see cref="Sch.Core.Design.Parameter"/> one). Because of that the
        /// reference to the entity always exists. Meaning that in particular contexts you may use this link to invoke some methods of entity.
        /// But <see cref="ParameterData"/> field is used mostly in purely technical matter: as the key criterion in dictionaries for multi-sheet parts.</para>
        /// </remarks>
        public ISchDataParameter ParameterData { get; private set; }

        public string OverrideRawValue { get; private set; }

        /// <summary>
        /// Shortcut for a plain visible-false, non-virtual parameter with no configuration, id or
        /// description; library and database sync stay allowed.
        /// </summary>
        public ParameterInfo(string name, string rawValue)
            : this(name, string.Empty, rawValue, string.Empty, string.Empty, false, false, true, true)
        {
        }

        private bool needsCalculation = true;
        private string value;
        private bool isOverriden;
        private readonly string description;

        public ParameterInfo(string name, string configurationName, string rawValue, string uniqueId, string description,
            bool isVisible, bool isVirtual, bool allowLibSync = true, bool allowDbSync = true)
        {
            Name = name ?? string.Empty;
            ConfigurationName = configurationName ?? string.Empty;
            RawValue = rawValue ?? string.Empty;
            UniqueId = uniqueId ?? string.Empty;
            IsVisible = isVisible;
            IsVirtual = isVirtual;
            AllowLibSync = allowLibSync;
            AllowDbSync = allowDbSync;

            // The Comment check wins over Rule, so a parameter is never both; matching ignores
            // case.
            IsComment = Name.Equals("Comment", StringComparison.OrdinalIgnoreCase);
            IsRule = !IsComment && Name.Equals("Rule", StringComparison.OrdinalIgnoreCase);

            // An asterisk raw value is treated as "no value" and becomes an empty string, while
            // RawValue keeps the asterisk.
            value = !RawValue.IsAsterisk() ? RawValue : string.Empty;
            this.description = description ?? string.Empty;
        }

        /// <summary>A parameter of a schematic object that is not virtual.</summary>
        public ParameterInfo(ISchDataParameter parameterData)
            : this(parameterData, false)
        {
        }

        public ParameterInfo(ISchDataParameter parameterData, bool isVirtual)
        {
            // Splits "Width:Blue,Small" into "Width" and "Blue,Small"; this constructor is the
            // only one that splits, the others take the name as given.
            TryDivideNameIntoNameAndConfigurationName(parameterData.GetName() ?? string.Empty,
                out string name, out string configurationName);
            Name = name;
            ConfigurationName = configurationName;

            RawValue = parameterData.GetText() ?? string.Empty;
            UniqueId = parameterData.GetUniqueId() ?? string.Empty;
            // IsVisible is the inverse of the hidden flag on the data parameter.
            IsVisible = parameterData.GetIsHidden() == false;
            IsVirtual = isVirtual;
            AllowLibSync = parameterData.GetAllowLibrarySynchronize();
            AllowDbSync = parameterData.GetAllowDatabaseSynchronize();

            IsComment = Name.Equals("Comment", StringComparison.OrdinalIgnoreCase);
            IsRule = !IsComment && Name.Equals("Rule", StringComparison.OrdinalIgnoreCase);

            ParameterData = parameterData;
            value = !RawValue.IsAsterisk() ? RawValue : string.Empty;
            description = parameterData.GetDescription() ?? string.Empty;
        }

        /// <summary>
        /// Copies the cached value and needsCalculation too, so a copy made after evaluation does
        /// not evaluate the formula again.
        /// </summary>
        public ParameterInfo(ParameterInfo parameterInfo)
        {
            Name = parameterInfo.Name;
            ConfigurationName = parameterInfo.ConfigurationName;
            RawValue = parameterInfo.RawValue;
            UniqueId = parameterInfo.UniqueId;
            IsVisible = parameterInfo.IsVisible;
            IsVirtual = parameterInfo.IsVirtual;
            AllowLibSync = parameterInfo.AllowLibSync;
            AllowDbSync = parameterInfo.AllowDbSync;
            IsComment = parameterInfo.IsComment;
            IsRule = parameterInfo.IsRule;
            ParameterData = parameterInfo.ParameterData;
            OverrideRawValue = parameterInfo.OverrideRawValue;

            value = parameterInfo.value;
            isOverriden = parameterInfo.isOverriden;
            description = parameterInfo.description;
            needsCalculation = parameterInfo.needsCalculation;
        }

        private void TryDivideNameIntoNameAndConfigurationName(string nameToDivide, out string name, out string configurationName)
        {
            // Only the first colon splits, so "A:B:C" gives name "A" and configuration "B:C"; both
            // parts are trimmed.
            int indexColon = nameToDivide.IndexOf(':');

            if(indexColon != -1)
            {
                name = nameToDivide.Substring(0, indexColon).Trim();
                configurationName = nameToDivide.Substring(indexColon + 1).Trim();
            }
            else
            {
                name = nameToDivide.Trim();
                configurationName = string.Empty;
            }
        }

        public void SetValue(string value)
        {
            // Setting a value re-arms evaluation, so an overriding formula string is calculated on
            // the next read.
            needsCalculation = true;
            isOverriden = true;
            this.value = value ?? string.Empty;
        }

        public bool HasOverrideValue()
        {
            CalculateValueIfNeeded();
            // An override counts only if it produced text, or if the raw value was not an
            // asterisk; an empty override of an asterisk parameter is no override.
            return isOverriden && (this.value.Length != 0 || !RawValue.IsAsterisk());
        }

        public void SetIsVirtual(bool isVirtual)
        {
            IsVirtual = isVirtual;
        }

        public void SetParameterData(ISchDataParameter parameterData)
        {
            ParameterData = parameterData;
        }

        public void SetOverrideRawValue(string overrideRawValue)
        {
            OverrideRawValue = overrideRawValue ?? string.Empty;
        }

        private void CalculateValueIfNeeded()
        {
            if (needsCalculation)
            {
                // Cleared first so the calculation runs at most once per value set, even if a
                // later step returns early.
                needsCalculation = false;

                // A Rule with a description uses the description as its value and skips formula
                // evaluation.
                if (IsRule && description.Length != 0)
                {
                    value = description;
                    return;
                }

                if (ParameterUtils.IsFormulaString(value))
                {
                    value = FormulaEvaluator.CalculateFormula(value);
                }
            }
        }
    }
}
