/*
 * Wraps one parameter so its value can be read or written as an object, string, bool, int or
 * double; name, type and source come from the definition base class.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    internal sealed class ProxyBomParameter : ProxyBomParameterDefinition, IProxyBomParameter
    {
        private readonly IBomParameter parameter;

        public ProxyBomParameter(IBomParameter parameter)
          : base(parameter)
          => this.parameter = parameter;

        public object GetValue() => parameter.Value;

        public string GetStrValue() => parameter.StrValue;

        public bool GetBoolValue() => parameter.BoolValue;

        public int GetIntValue() => parameter.IntValue;

        public double GetFloatValue() => parameter.FloatValue;

        /// <summary>
        /// Every setter writes straight through to the wrapped parameter, so conversion between the
        /// typed views is left to it.
        /// </summary>
        public void SetValue(object value) => parameter.Value = value;

        public void SetStrValue(string value) => parameter.StrValue = value;

        public void SetBoolValue(bool value) => parameter.BoolValue = value;

        public void SetIntValue(int value) => parameter.IntValue = value;

        public void SetFloatValue(double value) => parameter.FloatValue = value;
    }
}
