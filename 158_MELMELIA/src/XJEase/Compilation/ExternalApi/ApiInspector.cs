/*
 * Reads a compiled library for inspection only, without running it, and describes the public
 * static methods named by an API target string of the form "Class.Method". GetFunctionInformation
 * loads the file and rejects it unless its platform is Universal or matches the running platform.
 * FindMatchingMethods then resolves the class and collects every overload with that method name.
 * Each overload becomes an ApiMethod with a checked return type and its parameter list. Every
 * failure is raised as ExternalApiCompileException. Deriving from MarshalByRefObject lets a caller
 * in another application domain use it through a proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    [Serializable]
    class ApiInspector : MarshalByRefObject
    {
        /// <summary>
        /// Produces one ApiMethod per matching overload. It throws if any overload's return type is
        /// not a valid API type, or if no overload matches at all.
        /// </summary>
        public List<ApiMethod> GetFunctionInformation(string binary, string target)
        {
            var assembly = Assembly.ReflectionOnlyLoadFrom(binary);

            CheckPlatform(assembly);

            var apiMethodList = new List<ApiMethod>();
            var methods = FindMatchingMethods(assembly, target);
            foreach (var methodInfo in methods)
            {
                var returnType = ApiParameterType.Create(methodInfo.ReturnType);
                if (!returnType.IsValid)
                {
                    throw new ExternalApiCompileException($"Invalid return parameter type {methodInfo.ReturnType.FullName}");
                }

                var inputParameters = methodInfo.GetParameters().Select(p => new ApiMethodParameter(p));
                var functionInformation = new ApiMethod(methodInfo.Name, returnType, inputParameters.ToList());
                apiMethodList.Add(functionInformation);
            }

            // An empty result is reported here rather than in FindMatchingMethods, because that
            // method's filter is lazy and only runs inside the loop above.
            if (apiMethodList.Count == 0)
            {
                throw new ExternalApiCompileException($"API_TARGET method not found: {target}.");
            }

            return apiMethodList;
        }

        static void CheckPlatform(Assembly assembly)
        {
            BuildPlatform apiEntryPlatform = assembly.GetPlatform();
            // For example, a Universal binary always passes, while a binary built for one specific
            // platform passes only when the running platform is the same one.
            if (apiEntryPlatform != BuildPlatform.Universal && apiEntryPlatform != MelmeliaVersion.Platform)
            {
                throw new ExternalApiCompileException($"API_BINARY '{assembly.GetName().Name}' is built for the" +
                                                $" {apiEntryPlatform} platform, so will not" +
                                                $" work on this {MelmeliaVersion.Platform} platform.");
            }
        }

        static IEnumerable<MethodInfo> FindMatchingMethods(Assembly assembly, string target)
        {
            // The split is taken at the last dot so namespaces stay with the class. For example,
            // "Lib.Tools.Api.Run" gives the class "Lib.Tools.Api" and the method "Run".
            var lastDot = target.LastIndexOf('.');
            if (lastDot == -1)
            {
                throw new ExternalApiCompileException($"Invalid API_TARGET: {target}.");
            }

            var className = target.Substring(0, lastDot);
            var apiType = assembly.GetType(className);

            if (apiType == null)
            {
                throw new ExternalApiCompileException($"API_TARGET class not found: {className}.");
            }

            if (apiType.IsNotPublic)
            {
                throw new ExternalApiCompileException($"API_TARGET class invalid: {className} - class must be public.");
            }

            // With a trailing dot, as in "Lib.Api.", the method name is empty and no method will
            // match.
            var methodName = target.Substring(lastDot + 1, target.Length - lastDot - 1);

            var methods = apiType.GetMethods(BindingFlags.Public | BindingFlags.Static);
            if (methods == null || methods.Length == 0)
            {
                throw new ExternalApiCompileException($"No public static methods found for API_TARGET class: {className}.");
            }

            // The name comparison is ordinal, so it is case-sensitive: "run" does not match "Run".
            return methods.Where(m => m.Name.Equals(methodName, StringComparison.Ordinal));
        }
    }
}
