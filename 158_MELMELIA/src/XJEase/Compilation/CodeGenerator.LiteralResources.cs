/*
 * Collects large literal values for generated code as files in a temporary directory, grouped per
 * code generator, and later hands them out as named streams. Add creates the directory and map on
 * first use, gives each code generator its own module id, and writes the value under a name of the
 * form Value_module_index. It then returns that name. Compile yields every recorded name with an
 * opener that reads the file back. RemoveModule drops a generator's names from that list but
 * leaves its files. StringValueExtensions uses this path for strings of 1024 characters or more
 * and embeds shorter ones directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;

using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
    internal class LiteralResources : IDisposable
    {
        private TempDir m_resourceDir;
        private Dictionary<ICodeGenerator, ResourceList> m_resources;

        /// <summary>
        /// Counts up across generators, so each ResourceList gets a distinct module id: the first
        /// generator gets 0, the second 1.
        /// </summary>
        int m_nextModuleId;
        private bool m_isDisposed;

        public LiteralResources()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Repeat calls do nothing further. The flag is set even when disposing is false, though
        /// the directory is then left alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing && m_resourceDir != null)
                {
                    m_resourceDir.Dispose();
                }
            }

            m_isDisposed = true;
        }

        public string Add(ICodeGenerator codeGenerator, IXJEaseValue value)
        {
            // No temporary directory exists until the first literal is added, which is why Compile
            // returns null when nothing was added.
            if (m_resourceDir == null)
            {
                m_resourceDir = new TempDir();
                m_resources = new Dictionary<ICodeGenerator, ResourceList>();
            }

            if (!m_resources.TryGetValue(codeGenerator, out var resources))
            {
                m_resources[codeGenerator] = resources = new ResourceList(m_nextModuleId++);
            }
            var name = resources.AddNew();

            // The stream is closed when Add returns, so the file is complete before its name goes
            // back to the caller.
            using var destStream = new FileStream(m_resourceDir.GetPath(name), FileMode.Create, FileAccess.Write);
            value.WriteToStream(destStream);
            return name;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when nothing was ever added. The query is lazy, and
        /// each opener call opens a new stream on the stored file.
        /// </summary>
        public IEnumerable<(string id, Func<Stream> streamOpener)> Compile()
        {
            if (m_isDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            if (m_resourceDir == null)
            {
                return null;
            }

            // Pass them in order of module and number.
            return from module in m_resources.Values
                   from id in module.Resources
                   select (id: id, streamOpener: new Func<Stream>(() => OpenAddedResource(id)));
        }

        public void RemoveModule(ICodeGenerator codeGenerator)
        {
            // Before any Add the map is null, so there is nothing to remove.
            m_resources?.Remove(codeGenerator);
        }

        private Stream OpenAddedResource(string id)
        {
            return File.Open(m_resourceDir.GetPath(id), FileMode.Open);
        }

        private class ResourceList
        {
            private int m_nextResourceId = 0;
            private readonly int m_moduleId;

            public readonly List<string> Resources = new List<string>();

            public ResourceList(int moduleId)
            {
                m_moduleId = moduleId;
            }

            public string AddNew()
            {
                // The index starts at 0, so module 2's third resource is named Value_2_2.
                string resourceName = String.Format("Value_{0}_{1}", m_moduleId, m_nextResourceId++);
                Resources.Add(resourceName);
                return resourceName;
            }
        }
    }

    internal static class StringValueExtensions
    {
        public static CodeExpression WrapExpression(this StringValue value, ICodeGenerator codeGen)
        {
            CodeExpression stringLiteral;
            // Shorter strings are emitted inline. Longer ones are stored as resources and read
            // back through ExtractStringValue using the resource name.
            if (value.Length < 1024) // Arbitrary
            {
                stringLiteral = new CodeStringPrimitiveExpression(value.Value);
            }
            else
            {
                var expr = codeGen.GetLiteralResource(value);
                stringLiteral = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(CodeGenerator.ConstResourcesReference, "ExtractStringValue"), new CodePrimitiveExpression(expr));
            }
            return stringLiteral.OfXJEaseType(ExpressionType.String).AsConst(value);
        }
    }
}
