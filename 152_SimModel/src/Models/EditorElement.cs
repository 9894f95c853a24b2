/*
 * Wraps one native simulation editor element. Each constructor creates the element through the
 * engine imports, then Initialize copies its descriptive strings, both parameter sets and its pin
 * list into managed properties. Every read goes through the same handle and copies ANSI strings
 * out of native memory. The properties are therefore snapshots taken at construction and are never
 * refreshed. Dispose releases the native element through its safe handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SimModel.DataModels.ImplementationsData;
using SimModel.Infrastructure;

namespace SimModel.Models
{
    public class EditorElement : IDisposable
    {
        /// <summary>
        /// Shared signature of the element and model parameter getters, so GetParameters can read
        /// either list the same way. The return value points to the native pointer array, and the
        /// out value gives the parameter count.
        /// </summary>
        private delegate IntPtr GetParametersDelegate(SafeEditorElementHandle element, out uint parametersNumber);
        
        /// <summary>
        /// Owns the native element, and every Init step reads through it, so it must be assigned
        /// before Initialize runs.
        /// </summary>
        private readonly SafeEditorElementHandle handle;

        public EditorElement(string modelName, int modelType, string text, string syntax)
        {
            handle =  SimDataEngineImports.CreateElement(modelName, modelType, text, syntax);
            Initialize();
        }

        public EditorElement(string modelKind, string syntax)
        {
            handle = SimDataEngineImports.CreateElementByModelKind(modelKind, syntax);
            Initialize();
        }

        public void Dispose()
        {
            handle?.Dispose();
        }

        public string ModelKind { get; private set; }

        public string ModelSubKind { get; private set; }

        public string SpicePrefix { get; private set; }

        public string ModelTypeName { get; private set; }

        public string Syntax { get; private set; }

        public string NetlistTemplate { get; private set; }

        public Dictionary<string, ParameterData> ElementParameters { get; private set; }

        public Dictionary<string, ParameterData> ModelParameters { get; private set; }

        public List<string> PinNames { get; private set; }

        /// <summary>
        /// Called once from each constructor, after the handle is set, to fill every public
        /// property.
        /// </summary>
        private void Initialize()
        {
            InitKindAndSubKind();
            InitSpicePrefix();
            InitModelTypeName();
            InitSyntax();
            InitNetlistTemplate();
            InitParameters();
            InitPins();
        }

        private void InitKindAndSubKind()
        {
            // Marshal.PtrToStringAnsi returns null for a zero pointer, so a missing kind or
            // subkind ends up null instead of throwing.
            SimDataEngineImports.GetLegacyModelKind(handle, out var modelKindPointer);
            ModelKind = Marshal.PtrToStringAnsi(modelKindPointer);

            SimDataEngineImports.GetLegacyModelSubKind(handle, out var modelSubKindPointer);
            ModelSubKind = Marshal.PtrToStringAnsi(modelSubKindPointer);
        }

        private void InitSpicePrefix()
        {
            SimDataEngineImports.GetSpicePrefix(handle, out var spicePrefixPointer);
            SpicePrefix = Marshal.PtrToStringAnsi(spicePrefixPointer);
        }

        private void InitModelTypeName()
        {
            SimDataEngineImports.GetModelTypeName(handle, out var modelTypePointer);
            ModelTypeName = Marshal.PtrToStringAnsi(modelTypePointer);
        }

        private void InitSyntax()
        {
            SimDataEngineImports.GetSyntaxName(handle, out var syntaxNamePointer);
            Syntax = Marshal.PtrToStringAnsi(syntaxNamePointer);
        }

        private void InitNetlistTemplate()
        {
            SimDataEngineImports.GetNetlistTemplate(handle, out var templatePointer);
            NetlistTemplate = Marshal.PtrToStringAnsi(templatePointer);
        }

        private void InitParameters()
        {
            ElementParameters = GetParameters(SimDataEngineImports.GetElementParameters);
            ModelParameters = GetParameters(SimDataEngineImports.GetModelParameters);
        }

        /// <summary>
        /// The native array holds three pointers per parameter, laid out in turn as name, value and
        /// default. With 2 parameters, 6 pointers are copied and the loop reads indices 0–2, then
        /// 3–5. A zero count skips the copy and returns an empty dictionary.
        /// </summary>
        private Dictionary<string, ParameterData> GetParameters(GetParametersDelegate getParametersFunction)
        {
            var getParametersResult = getParametersFunction.Invoke(handle, out var parametersNumber);
            var result = new Dictionary<string, ParameterData>();

            if (parametersNumber != 0)
            {
                var parameterPointers = new IntPtr[(int)parametersNumber * 3];
                Marshal.Copy(getParametersResult, parameterPointers, 0, parameterPointers.Length);

                for (var i = 0; i < parameterPointers.Length; i += 3)
                {
                    var parameterName = Marshal.PtrToStringAnsi(parameterPointers[i]);
                    var parameterValue = Marshal.PtrToStringAnsi(parameterPointers[i + 1]);
                    var parameterDefaultValue = Marshal.PtrToStringAnsi(parameterPointers[i + 2]);

                    // Value and InitialValue both start from the engine's current value, and
                    // DefaultValue comes from the third pointer.
                    var parameter = new ParameterData()
                    {
                        Name = parameterName,
                        Value = parameterValue,
                        DefaultValue = parameterDefaultValue,
                        InitialValue = parameterValue
                    };

                    ImplementationDataUtils.AddParameter(result, parameter);
                }
            }

            return result;
        }

        private void InitPins()
        {
            // The result points to pinsNumber string pointers, which are copied into PinNames in
            // native order. A zero count leaves the list empty.
            var getModelPinsResult = SimDataEngineImports.GetModelPins(handle, out var pinsNumber);
            PinNames = new List<string>();

            if (pinsNumber != 0)
            {
                var pinNamePointers = new IntPtr[pinsNumber];
                Marshal.Copy(getModelPinsResult, pinNamePointers, 0, pinNamePointers.Length);

                for (var i = 0; i < pinNamePointers.Length; i++)
                {
                    var pinName = Marshal.PtrToStringAnsi(pinNamePointers[i]);
                    PinNames.Add(pinName);
                }
            }
        }
    }
}
