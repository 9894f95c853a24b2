/*
 * Holds a target object and a reflected method and calls it with XJEase values. The values are
 * converted to the method's parameter types, and the output values are converted back after the
 * call.
 */
using System.Reflection;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime.Isolation
{
/// <summary>Encapsulates everything needed to invoke an XJEase method that is declared
/// in a C# type.</summary>
///
internal struct TestFunctionMethod
{
    public readonly object Target;
    public readonly MethodInfo Method;

    public TestFunctionMethod(object target, MethodInfo method)
    {
        Target = target;
        Method = method;
    }


    public void Invoke(CircuitBase circuit, string callStackDescription,
        IXJEaseValue[] inputs, IXJEaseValue[] outputs)
    {
        // Parameters are expected in order: inputs first, then outputs, so the method needs at
        // least inputs.Length + outputs.Length parameters.
        ParameterInfo[] parameterInfos = Method.GetParameters();

        object[] runtimeParams =
            new object[inputs.Length + outputs.Length];

        for (int i = 0; i < inputs.Length; i++)
        {
            runtimeParams[i] =
                ValueConverter.ConvertTo(parameterInfos[i].ParameterType, inputs[i]);
        }

        // Outputs start right after the inputs; with 2 inputs and 1 output, the output goes in
        // runtimeParams[2] and is typed by parameterInfos[2].
        int offsetIntoParameterInfos = inputs.Length;
        for (int i = 0; i < outputs.Length; i++)
        {
            runtimeParams[offsetIntoParameterInfos + i] =
                ValueConverter.ConvertTo(parameterInfos[offsetIntoParameterInfos + i].ParameterType, outputs[i]);
        }

        // The call goes through the circuit, with the call stack description, instead of invoking
        // Method directly.
        circuit.InvokeXJEaseMethod(callStackDescription, Method, Target, runtimeParams);

        if (outputs.Length > 0)
        {
            for (int i = 0; i < outputs.Length; i++)
            {
                // Each output slot is replaced by the post-call argument, converted back to the
                // runtime type of the value that was there before, so every outputs element must
                // be non-null.
                outputs[i] =
                    (IXJEaseValue)ValueConverter.ConvertTo(outputs[i].GetType(),
                        runtimeParams[offsetIntoParameterInfos + i]);
            }
        }
    }


    public override string ToString()
    {
        return $"[{Target}].{Method.Name}";
    }
}
}
