/*
 * Builds a configuration Variable from string inputs: a name, a type name, labels, an optional
 * default, optional enum members and an optional condition. Create first checks every input in the
 * local Validate, then maps the type name to a Variable with either a scalar type or an enum type,
 * then converts the default in SetDefault, and finally attaches the display text and the
 * condition. The two private builders assemble the enum member lists, and integer-enum defaults
 * are rewritten as hexadecimal text before they are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.XJEase.Preamble
{
    public static class ConfigVariableFactory
    {
        /// <summary>
        /// One enum member as the caller gives it: Description is the label, and Value is raw text
        /// that is checked against the type name and parsed as an integer only for integer enums.
        /// </summary>
        public record EnumValue(string Description, string Value);
        /// <summary>
        /// Validate throws ArgumentException before anything is built. Example: type EnumInt with
        /// members "1" and "2" and default "2" yields an integer enum variable whose default is
        /// built from the text "0x2".
        /// </summary>
        public static Variable Create(string name,
                                      string typeName,
                                      string displayName,
                                      string description,
                                      string? defaultValue,
                                      IEnumerable<EnumValue>? enumValues,
                                      string? condition,
                                      bool invertCondition)
        {
            // Must run before the switch: it ensures enumValues is non-null and non-empty for enum
            // types, which the null-forgiving operators below rely on, and it turns a null
            // condition into an empty string.
            Validate();

            Variable newVariable = typeName switch
            {
                VariableTypeNames.Boolean => new Variable(name, VariableType.Boolean),
                VariableTypeNames.Integer => new Variable(name, VariableType.Integer),
                VariableTypeNames.String => new Variable(name, VariableType.String),
                VariableTypeNames.FileName => new Variable(name, VariableType.FileName),
                VariableTypeNames.EnumString => new Variable(name, CreateStringEnumVariableType(enumValues!)),
                VariableTypeNames.EnumInt => new Variable(name, CreateIntEnumType(enumValues!)),
                _ => throw new InvalidOperationException("The requested configuration variable type is not supported.")
            };

            // Runs after newVariable is assigned because this local function writes its Default; a
            // null defaultValue leaves Default unset.
            SetDefault();

            newVariable.Description = displayName;
            newVariable.Help = description;
            if (!string.IsNullOrEmpty(condition))
            {
                // A leading "!" negates the condition, so "X" with invertCondition true becomes
                // "!X"; an empty condition leaves Condition unset, and invertCondition is then
                // ignored.
                newVariable.Condition = new Condition((invertCondition ? "!" : "") + condition);
            }

            return newVariable;

            void Validate()
            {
                Guard.AgainstNullOrEmpty(name, nameof(name));
                if (!ConfigVariableValidator.IsValidName(name))
                {
                    throw new ArgumentException("The specified variable name is invalid.", nameof(name));
                }

                Guard.AgainstNullOrEmpty(typeName, nameof(typeName));
                if (!ConfigVariableValidator.IsValidType(typeName))
                {
                    throw new ArgumentException("The specified variable type name is invalid.", nameof(typeName));
                }

                Guard.AgainstNullOrEmpty(displayName, nameof(displayName));

                if (condition == null)
                {
                    condition = "";
                }
                // The condition is validated as a variable name, so it names a single variable
                // rather than an expression.
                if (condition != "" && !ConfigVariableValidator.IsValidName(condition))
                {
                    throw new ArgumentException("The specified condition variable name is invalid.", nameof(condition));
                }

                if (defaultValue != null && !ConfigVariableValidator.IsValidValue(defaultValue, typeName))
                {
                    throw new ArgumentException("The specified default value is invalid.", nameof(defaultValue));
                }

                if (VariableTypeNames.IsTypeNameEnum(typeName))
                {
                    if (enumValues is null || !enumValues.Any())
                    {
                        throw new ArgumentException("Enum values must be provided when the type specified is an enum type.", nameof(enumValues));
                    }

                    // Each member needs a non-empty label and a value that is valid for the type;
                    // duplicate values or labels are not rejected here.
                    foreach (EnumValue ev in enumValues)
                    {
                        if (string.IsNullOrEmpty(ev.Description))
                            throw new ArgumentException("Descriptions of enum values must not be empty.");

                        if (!ConfigVariableValidator.IsValidValue(ev.Value, typeName))
                            throw new ArgumentException("One of the specified default values is invalid.", nameof(enumValues));
                    }
                }
                else
                {
                    // A non-empty enum list for a scalar type is rejected rather than ignored,
                    // while a null or empty list is accepted.
                    if (enumValues != null && enumValues.Any())
                    {
                        throw new ArgumentException("Enum values should only be provided when the type specified is an enum type.", nameof(enumValues));
                    }
                }
            }

            void SetDefault()
            {
                if (defaultValue == null)
                {
                    return;
                }

                switch (typeName)
                {
                    // Boolean and Integer defaults share the integer config value path, so a
                    // Boolean default is stored as an integer value set from its text.
                    case VariableTypeNames.Boolean:
                    case VariableTypeNames.Integer:
                        newVariable.Default = GetIntConfigValueValue(name, defaultValue);
                        break;

                    case VariableTypeNames.String:
                    case VariableTypeNames.FileName:
                    case VariableTypeNames.EnumString:
                        #pragma warning disable CA2000 // Constructs a StringConfigValue, whose logic is complicated if we try to dispose it in callers.
                        // String-like defaults keep the raw default text as the value.
                        newVariable.Default = new StringConfigValue("", name, defaultValue);
                        #pragma warning restore CA2000
                        break;

                    case VariableTypeNames.EnumInt:
                        // Integer-enum defaults are turned into hex text first; if the text is
                        // neither 0x-prefixed nor an int, hexValue is null and the variable keeps
                        // no default.
                        string? hexValue = FormatIntegerAsHex(defaultValue);
                        if (hexValue != null)
                        {
                            #pragma warning disable CA2000 // Constructs an IntegerConfigValue, whose logic is complicated if we try to dispose it in callers.
                            newVariable.Default = new IntegerConfigValue("", name, hexValue);
                            #pragma warning restore CA2000
                        }
                        break;
                    default:
                        throw new InvalidOperationException("The requested configuration variable type is not supported.");
                }
            }
        }

        /// <summary>
        /// Keeps the caller's member order and parses each value with IntValue.ParseString.
        /// </summary>
        private static IntegerEnumVariableType CreateIntEnumType(IEnumerable<EnumValue> enumValues)
        {
            List<EnumMember<IntValue>> enumMembers = new List<EnumMember<IntValue>>();

            foreach (EnumValue ev in enumValues)
            {
                enumMembers.Add(new EnumMember<IntValue>(IntValue.ParseString(ev.Value), ev.Description));
            }

            return new IntegerEnumVariableType(enumMembers);
        }

        private static StringEnumVariableType CreateStringEnumVariableType(IEnumerable<EnumValue> enumValues)
        {
            List<EnumMember<string>> enumMembers = new List<EnumMember<string>>();

            foreach (EnumValue ev in enumValues)
            {
                enumMembers.Add(new EnumMember<string>(ev.Value, ev.Description));
            }

            return new StringEnumVariableType(enumMembers);
        }

        private static IntegerConfigValue? GetIntConfigValueValue(string name, string defaultValue)
        {
            #pragma warning disable CA2000 // IntegerConfigValue is disposed by the consumer
            // The value starts as default(IntValue) and Set then assigns it from the default text.
            IntegerConfigValue value = new IntegerConfigValue("", name, default(IntValue));
            #pragma warning restore
            value.Set(defaultValue);
            return value;
        }

        private static string? FormatIntegerAsHex(string originalValue)
        {
            // Text that starts with 0x or 0X is returned unchanged, and its digits are not
            // checked.
            if (originalValue.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
            {
                // Assume it's hexadecimal.
                return originalValue;
            }
            else if (int.TryParse(originalValue, out int intValue))
            {
                // Decimal text is rewritten as lowercase hex: "255" gives "0xff", and "-1" gives
                // "0xffffffff" because the x format shows a negative int in two's complement.
                return string.Format("0x{0:x}", intValue);
            }

            // Any other text, such as "abc" or a number too large for int, yields null.
            return null;
        }
    }
}
