/*
 * Declares P/Invoke entry points into two native libraries loaded from a System subfolder.
 * SimDataEngine locates top-level models in text and creates editor elements wrapped in
 * SafeEditorElementHandle. It returns their strings and arrays as IntPtr, with element counts as
 * uint out parameters. SimSupport returns a model file's text. Strings are passed as ANSI, except
 * in VerifyModel, which takes a BSTR.
 */
using System;
using System.Runtime.InteropServices;
using SimModel.DataModels.ImplementationsData;
using SimModel.Infrastructure;
using SimModel.Models;

namespace SimModel.Infrastructure
{
    public static class SimDataEngineImports
    {
        /// <summary>
        /// Returns the model's line index as uint. TextBoxScrollToModelBehavior casts it to int and
        /// passes -1 as the model type.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern uint TopLevelModelLine([MarshalAs(UnmanagedType.LPStr)] string text,
            [MarshalAs(UnmanagedType.LPStr)] string modelName, int modelType);

        /// <summary>
        /// Returns a raw pointer that the caller must marshal into a string itself.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr TopLevelModelText([MarshalAs(UnmanagedType.LPStr)] string text,
            [MarshalAs(UnmanagedType.LPStr)] string modelName, int modelType);

        /// <summary>
        /// The native element comes back already wrapped in SafeEditorElementHandle, which the
        /// getters below take instead of a raw pointer.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern SafeEditorElementHandle CreateElement([MarshalAs(UnmanagedType.LPStr)] string modelName, int modelType,
            [MarshalAs(UnmanagedType.LPStr)] string text, [MarshalAs(UnmanagedType.LPStr)] string syntaxName);
        
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern SafeEditorElementHandle CreateElementByModelKind([MarshalAs(UnmanagedType.LPStr)] string modelKind,
            [MarshalAs(UnmanagedType.LPStr)] string syntaxName);
        
        /// <summary>
        /// Unlike the getters, this takes a raw IntPtr rather than the safe handle.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void ReleaseElement(IntPtr element);

        /// <summary>
        /// Each string getter writes a native string pointer to the out parameter, and the caller
        /// converts it.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetLegacyModelKind(SafeEditorElementHandle element, out IntPtr modelKindPtr);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetLegacyModelSubKind(SafeEditorElementHandle element, out IntPtr modelSubKindPtr);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetSpicePrefix(SafeEditorElementHandle element, out IntPtr spicePrefixPtr);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetModelTypeName(SafeEditorElementHandle element, out IntPtr modelTypeNamePtr);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetSyntaxName(SafeEditorElementHandle element, out IntPtr syntaxNamePtr);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern void GetNetlistTemplate(SafeEditorElementHandle element, out IntPtr netlistTemplatePtr);

        /// <summary>
        /// The return value points at an array, and parametersNumber receives its length. The
        /// model, pin and kind-list functions below follow the same pattern.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetElementParameters(SafeEditorElementHandle element, out uint parametersNumber);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetModelParameters(SafeEditorElementHandle element, out uint parametersNumber);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetModelPins(SafeEditorElementHandle element, out uint pinsNumber);

        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetAvailableModelKindList(out uint kindsNumber);

        /// <summary>
        /// Uses the Unicode charset with a TBStr argument, unlike the other functions. Errors come
        /// back as a pointer plus a count.
        /// </summary>
        [DllImport("System\\SimDataEngine.dll", CharSet = CharSet.Unicode)]
        public static extern void VerifyModel([MarshalAs(UnmanagedType.TBStr)] string text,
            out IntPtr errorsPtr, out uint errorsNumber);
    }

    public static class SimSupportImports
    {        
        /// <summary>
        /// With PreserveSig false, a failing native HRESULT is raised as an exception, and the BSTR
        /// result becomes the managed return value.
        /// </summary>
        [DllImport("System\\SimSupport.dll", PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string GetModelFileText([MarshalAs(UnmanagedType.BStr)] string fileName);
    }
}
