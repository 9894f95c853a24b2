/*
 * Answers queries about a compiled target assembly by loading it reflection-only inside the
 * ReflectionAppDomain this class creates. Reflection-only loading reads metadata without running
 * the assembly's code. Each public method forwards to a RemoteInspector built in that domain.
 * Dispose releases the inspector and then the domain. The assembly loads on the first query, and
 * every query scans its types again. The queries return tokens of methods carrying
 * XJEaseCodeAttribute, the file name from a class's XJEaseMainFileAttribute, and a method's
 * XJEaseCodeAttribute name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELMELIA.Common;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Debugger
{
    internal class TargetMetadataInspector : IDisposable
    {
        private bool m_isDisposed;
        private readonly ReflectionAppDomain m_appDomain;
        private readonly RemoteInspector m_remote;

        public TargetMetadataInspector(string assemblyPath)
        {
            m_appDomain = new ReflectionAppDomain("reflection");
            Type remoteType = typeof(RemoteInspector);
            // The assembly path goes in as the RemoteInspector constructor argument; no file is
            // read until the first query.
            m_remote = m_appDomain.Instantiate<RemoteInspector>(new object[] { assemblyPath });
        }


        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs only once and only for a disposing call. The remote inspector is
            // disposed before the domain that hosts it.
            if (!m_isDisposed & disposing)
            {
                if (m_appDomain != null)
                {
                    m_remote.Dispose();
                    m_appDomain.Dispose();
                }
            }
            m_isDisposed = true;
        }

        public List<int> GetUserCodeMethodTokens()
        {
            return m_remote.GetUserCodeMethodTokens();
        }

        public string GetMainFilename(int classToken)
        {
            return m_remote.GetMainFilename(classToken);
        }

        public string GetFunctionName(int classToken, int functionToken)
        {
            return m_remote.GetFunctionName(classToken, functionToken);
        }
        private class RemoteInspector : DeterministicMarshalByRefObject
        {
            private readonly string m_assemblyPath;
            private Lazy<Assembly> m_targetAssembly;
            public RemoteInspector(string assemblyPath)
            {
                m_assemblyPath = assemblyPath;
                // Lazy defers ReflectionOnlyLoadFrom until first use, so a bad path surfaces from
                // the first query rather than from the constructor.
                m_targetAssembly = new Lazy<Assembly>(() => Assembly.ReflectionOnlyLoadFrom(m_assemblyPath));
            }

            public List<int> GetUserCodeMethodTokens()
            {
                var tokens = new List<int>();

                // Attributes are matched by full type name through GetCustomAttributesData. That
                // reads attribute metadata without constructing the attribute, which
                // reflection-only loading requires.
                string attrName = typeof(XJEaseCodeAttribute).FullName;

                var methods = EnumerateMethods(m_targetAssembly.Value);
                foreach (var mi in methods)
                {
                    bool haveAttr = mi.GetCustomAttributesData()
                        .Any(a => a.Constructor.DeclaringType.FullName == attrName);
                    if (haveAttr)
                    {
                        // Method and constructor tokens are collected together. Their order
                        // follows GetTypes, with each type's methods before its constructors.
                        tokens.Add(mi.MetadataToken);
                    }
                }

                return tokens;
            }

            private IEnumerable<MethodBase> EnumerateMethods(Assembly assembly)
            {
                // Without DeclaredOnly, inherited public and protected methods are returned again
                // for each derived type. So the same method can be yielded more than once, under
                // different types.
                const BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.NonPublic |
                                                  BindingFlags.Static | BindingFlags.Instance;
                Type[] types = assembly.GetTypes();
                foreach (var type in types)
                {
                    foreach (var mi in type.GetMethods(bindingFlags))
                    {
                        yield return mi;
                    }
                    foreach (var ci in type.GetConstructors(bindingFlags))
                    {
                        yield return ci;
                    }
                }
            }

            public string GetMainFilename(int classToken)
            {
                Type[] types = m_targetAssembly.Value.GetTypes();
                // The lookup is by TypeDef token; a token that matches no type gives null.
                Type classType = types.FirstOrDefault(t => t.MetadataToken == classToken);
                if (classType == null)
                {
                    return null;
                }

                var attrs = CustomAttributeData.GetCustomAttributes(classType);
                var attr = attrs.FirstOrDefault(
                    a => a.Constructor.DeclaringType.FullName == typeof(XJEaseMainFileAttribute).FullName);
                // Only a first constructor argument of type string is accepted. A missing
                // attribute, an attribute with no arguments, or a non-string first argument gives
                // null.
                if (attr == null || attr.ConstructorArguments.Count == 0
                    || attr.ConstructorArguments[0].ArgumentType != typeof(string))
                {
                    return null;
                }
                else
                {
                    return (string)attr.ConstructorArguments[0].Value;
                }
            }

            public string GetFunctionName(int classToken, int functionToken)
            {
                var methods = EnumerateMethods(m_targetAssembly.Value);
                MethodBase method = methods
                    .FirstOrDefault(m => m.MetadataToken == functionToken && m.DeclaringType.MetadataToken == classToken);
                if (method == null)
                {
                    return null;
                }

                var attrs = CustomAttributeData.GetCustomAttributes(method);
                var attr = attrs.FirstOrDefault(
                    a => a.Constructor.DeclaringType.FullName == typeof(XJEaseCodeAttribute).FullName);
                // Same rule as GetMainFilename: the name is the attribute's first constructor
                // argument when it is a string, and otherwise null.
                if (attr == null || attr.ConstructorArguments.Count == 0
                    || attr.ConstructorArguments[0].ArgumentType != typeof(string))
                {
                    return null;
                }
                else
                {
                    return (string)attr.ConstructorArguments[0].Value;
                }
            }
        }
    }
}
