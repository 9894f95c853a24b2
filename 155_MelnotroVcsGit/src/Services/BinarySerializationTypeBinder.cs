using System;
using System.Runtime.Serialization;

namespace Melnotro.Vcs.Git.Services
{
    [Serializable]
    public class BinarySerializationTypeBinder : SerializationBinder
    {
        public const char Splitter = ',';

        private readonly System.Reflection.Assembly allowedAssembly;

        /// <summary>
        /// Only types declared in allowedAssembly, the assembly of the type being read, are bound.
        /// </summary>
        public BinarySerializationTypeBinder(System.Reflection.Assembly allowedAssembly)
        {
            this.allowedAssembly = allowedAssembly;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize = null;

            string currentAssembly = assemblyName.Split(Splitter)[0];

            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                string assemblyFullName = a.FullName;

                // The character after the prefix must be a comma, so "Lib" matches "Lib, ..." but
                // not "LibExtra, ...".
                if (string.CompareOrdinal(assemblyFullName, 0, currentAssembly, 0, currentAssembly.Length) == 0 && assemblyFullName[currentAssembly.Length] == Splitter)
                {
                    try
                    {
                        typeToDeserialize = a.GetType(typeName);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    break;
                }
            }

            // A type that no loaded assembly holds, or one outside the allowed assembly, is refused
            // rather than left to the formatter's own lookup.
            if (typeToDeserialize == null || typeToDeserialize.Assembly != allowedAssembly)
            {
                throw new SerializationException(string.Format("Type {0} is not expected here", typeName));
            }
            return typeToDeserialize;
        }
    }
}
