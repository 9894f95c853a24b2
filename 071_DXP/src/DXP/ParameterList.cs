using System;
using System.Collections.Generic;
using System.Globalization;

namespace DXP
{
    /// <summary>
    /// Command parameters in the host's form "Name=Value|Name2=Value2"; names compare without case.
    /// </summary>
    public class ParameterList
    {
        public class Parameter
        {
            public Parameter(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; }
            public string Value { get; set; }
        }

        private readonly List<Parameter> parameters = new List<Parameter>();

        public ParameterList()
        {
        }

        /// <summary>
        /// Reads "Name=Value" pairs separated by '|'; a pair without '=' is a name with an empty value.
        /// </summary>
        public ParameterList(string argParameters)
        {
            if (string.IsNullOrEmpty(argParameters))
            {
                return;
            }
            foreach (var pair in argParameters.Split('|'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                var separator = pair.IndexOf('=');
                if (separator < 0)
                {
                    AddParameter(pair, string.Empty);
                }
                else
                {
                    AddParameter(pair.Substring(0, separator), pair.Substring(separator + 1));
                }
            }
        }

        public Parameter FindParameter(string argName)
        {
            return parameters.Find(p => string.Equals(p.Name, argName, StringComparison.OrdinalIgnoreCase));
        }

        public Parameter GetParameter(string argName)
        {
            return FindParameter(argName);
        }

        public void RemoveParameter(string argName)
        {
            parameters.RemoveAll(p => string.Equals(p.Name, argName, StringComparison.OrdinalIgnoreCase));
        }

        public void AddOrReplaceParameter(string argName, string argValue)
        {
            this[argName] = argValue;
        }

        /// <summary>
        /// Values are written with the invariant culture (bool as True/False).
        /// </summary>
        public void AddParameter(string argName, object argValue)
        {
            parameters.Add(new Parameter(argName, Convert.ToString(argValue, CultureInfo.InvariantCulture) ?? string.Empty));
        }

        /// <summary>
        /// Reading a missing name gives null; setting one replaces its value or adds it.
        /// </summary>
        public string this[string argName]
        {
            get { return FindParameter(argName)?.Value; }
            set
            {
                var parameter = FindParameter(argName);
                if (parameter == null)
                {
                    AddParameter(argName, value);
                }
                else
                {
                    parameter.Value = value ?? string.Empty;
                }
            }
        }

        public override string ToString()
        {
            var result = string.Empty;
            foreach (var parameter in parameters)
            {
                Utils.SetParamterValue(ref result, parameter.Name, parameter.Value);
            }
            return result;
        }
    }
}
