using System;
using System.Runtime.Serialization;

namespace Melnotro.Vcs.Git.Services
{
    [Serializable]
    public class BinarySerializationTypeBinder : SerializationBinder
    {
        public const char Splitter = ',';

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

            // Null when no loaded assembly matches.
            return typeToDeserialize;
        }
    }
}
