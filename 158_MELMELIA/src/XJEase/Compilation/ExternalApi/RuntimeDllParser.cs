/*
 * Describes the signature of an external method for compilation. ApiMethod holds a return type and
 * a list of ApiMethodParameter, each wrapping an ApiParameterType that maps an enum type to its
 * underlying integral type while keeping the enum's name. Parameters built from reflection go
 * through ApiParameterType.Create, and a type it cannot map makes the parameter constructor throw
 * ExternalApiCompileException. QualifyEnumTypes later prefixes each kept enum name with a DLL
 * alias, and GetCsharpType turns a type into a CodeDom reference, using the enum name where one is
 * kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    [Serializable]
    internal class ApiMethod
    {
        public ApiParameterType ReturnType { get; private set; }

        public bool HasReturn
        {
            // Compared by full name with ordinal rules, so ReturnType must hold a non-null Type
            // here.
            get { return !string.Equals("System.Void", ReturnType.Type.FullName, StringComparison.Ordinal); }
        }

        public readonly string Name;
        private readonly List<ApiMethodParameter> m_parameters;
        public IList<ApiMethodParameter> Parameters
        {
            // The wrapper stops changes to the list, but the parameter objects can still change
            // through QualifyEnumType.
            get { return m_parameters.AsReadOnly(); }
        }

        // Caches for faster lookups
        public readonly int XJEaseInCount;
        public readonly int XJEaseOutCount;

        public ApiMethod(string name, ApiParameterType returnType, List<ApiMethodParameter> parameters)
        {
            Name = name;
            ReturnType = returnType;
            m_parameters = parameters;

            // Counted once from the list given here, which is stored itself rather than copied;
            // by-ref parameters count as out and all others as in.
            XJEaseInCount = parameters.Count(p => p.IsXJEaseInParameter);
            XJEaseOutCount = parameters.Count(p => p.IsXJEaseOutParameter);
        }

        public void QualifyEnumTypes(string dllAlias)
        {
            // ApiParameterType is an immutable struct, so the qualified copy must be assigned
            // back.
            ReturnType = ReturnType.QualifyEnumType(dllAlias);

            foreach (var parameter in m_parameters)
            {
                parameter.QualifyEnumType(dllAlias);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}({2})", ReturnType, Name, Parameters.Select(p => p.ToString()).StringJoin(", "));
        }
    }

    [Serializable]
    internal class ApiMethodParameter
    {
        private ApiParameterType m_type;
        public ApiParameterType Type { get { return m_type; } }

        public bool IsXJEaseInParameter { get { return !Type.Type.IsByRef; } }
        /// <summary>
        /// A ref parameter counts here even though IsOut is false for it.
        /// </summary>
        public bool IsXJEaseOutParameter { get { return Type.Type.IsByRef; } }

        public readonly bool IsOut;

        public ApiMethodParameter(ApiParameterType type, bool isOut)
        {
            m_type = type;
            IsOut = isOut;
        }

        public ApiMethodParameter(ParameterInfo pi)
        {
            m_type = ApiParameterType.Create(pi.ParameterType);
            if(!Type.IsValid)
            {
                throw new ExternalApiCompileException(string.Format("Invalid parameter type {0}", pi.ParameterType.FullName));
            }

            // True only for by-ref parameters marked out; plain ref parameters stay false.
            IsOut = pi.ParameterType.IsByRef && pi.IsOut;
        }

        public override string ToString()
        {
            var name = Type.ToString();
            if(IsOut)
            {
                // Ref parameters print without "&" because IsOut is false for them.
                name += "&";
            }

            return name;
        }

        public void QualifyEnumType(string dllAlias)
        {
            m_type = m_type.QualifyEnumType(dllAlias);
        }
    }

    [Serializable]
    internal struct ApiParameterType
    {
        public readonly Type Type;
        public readonly string EnumName;

        public bool IsValid { get { return Type != null; } }

        public ApiParameterType(Type baseType, string enumName = "")
        {
            Type = baseType;
            EnumName = enumName;
        }

        public static ApiParameterType Create(Type type)
        {
            // Types in the System namespace, including by-ref ones such as System.Int32&, are kept
            // unchanged and never treated as enums.
            if(type.FullName.StartsWith("System."))
            {
                return new ApiParameterType(type);
            }
            var baseType = type;

            // ReSharper disable once ConvertIfStatementToSwitchStatement
            if(type.IsByRef)
            {
                baseType = type.GetElementType();
            }

            try
            {
                // For a nested enum Outer+Mode passed by ref, FullName "Ns.Outer+Mode&" gives
                // "Ns.Outer.Mode".
                var enumName = type.FullName.Replace("&", "").Replace("+", ".");
                // Throws for a non-enum type, which the catch turns into an invalid value; an
                // int-backed enum yields System.Int32.
                var newType = Enum.GetUnderlyingType(baseType);
                if(type.IsByRef)
                {
                    return new ApiParameterType(newType.MakeByRefType(), enumName);
                }
                return new ApiParameterType(newType, enumName);
            }
            catch(Exception)
            {
                // The default struct has a null Type, so IsValid is false.
                return new ApiParameterType();
            }
        }

        public override string ToString()
        {
            if(EnumName.Length == 0)
            {
                return Type.Name;
            }

            // Example: enum Ns.Mode passed by ref prints "(Ns.Mode)Int32&".
            return string.Format("({0}){1}", EnumName, Type.Name);
        }

        public System.CodeDom.CodeTypeReference GetCsharpType()
        {
            if(EnumName.Length > 0)
            {
                return new System.CodeDom.CodeTypeReference(EnumName);
            }
            var baseType = GetBaseType();
            if(Type.IsArray || baseType.IsArray)
            {
                // For int[] the base type is already int; for int[]& it is int[], whose element
                // int is taken; both yield a rank-one int array.
                var elementType = baseType.GetElementType() == null ? baseType : baseType.GetElementType();
                return new System.CodeDom.CodeTypeReference(new System.CodeDom.CodeTypeReference(elementType), 1);
            }
            return new System.CodeDom.CodeTypeReference(baseType);
        }

        public Type GetBaseType()
        {
            // Strips a single level of by-ref, array or pointer.
            return Type.GetElementType() == null ? Type : Type.GetElementType();
        }

        public ApiParameterType QualifyEnumType(string dllAlias)
        {
            // The "::" check keeps repeated calls from prefixing twice; alias "lib" turns
            // "Ns.Mode" into "lib::Ns.Mode".
            if(EnumName.Length > 0 && !EnumName.Contains("::"))
            {
                return new ApiParameterType(Type, string.Format("{0}::{1}", dllAlias, EnumName));
            }

            return this;
        }
    }
}
