/*
 * Finds version 2 isolated storage folders that belong to the assemblies in
 * AssemblyStore.MigrateData. The constructor locates the user's isolated storage root and indexes
 * the stores by name. Enumeration then lazily walks the StrongName.* subfolders, reads each
 * folder's identity.dat with a binder restricted to strong-name types, and yields an
 * IsolatedStorageFolder for the AssemFiles subfolder of each match. An IOException while reading
 * an identity skips only that folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Policy;
using MELMELIA.IO;

namespace MELMELIA.Common.Settings.Migrate
{
    class IsolatedStorageEnumerator : IEnumerable<IsolatedStorageFolder>
    {
        /// <summary>
        /// Static and case-insensitive, so identity names match store names whatever their case;
        /// the constructor fills it.
        /// </summary>
        private static readonly Dictionary<string, AssemblyStore> m_melmeliaAssemblies =
            new Dictionary<string, AssemblyStore>(StringComparer.OrdinalIgnoreCase);

        private readonly DirectoryInfo m_baseDir;

        public IsolatedStorageEnumerator()
        {
            m_baseDir = FindUserFolder();

            foreach (var store in AssemblyStore.MigrateData)
            {
                m_melmeliaAssemblies.Add(store.Name, store);
            }
        }

        #region IEnumerable<IsolatedStorageFolder> Members

        /// <summary>
        /// Runs lazily, so nothing is read from disk until the caller iterates; a missing or
        /// unresolved base folder yields nothing.
        /// </summary>
        public IEnumerator<IsolatedStorageFolder> GetEnumerator()
        {
            if (m_baseDir != null && m_baseDir.Exists)
            {
                foreach (var subdir in m_baseDir.GetDirectories("StrongName.*"))
                {
                    var identity = ReadIdentity<StrongName>(subdir);
                    // Only major version 2 identities are taken; a null identity from a failed or
                    // mismatched read skips the folder.
                    if (identity != null && identity.Version.Major == 2)
                    {
                        AssemblyStore assemblyStore;
                        if (m_melmeliaAssemblies.TryGetValue(identity.Name, out assemblyStore))
                        {
                            // We've spotted one of our folders.
                            var migrateFolder = Path.Combine(subdir.FullName, "AssemFiles");
                            // AssemFiles is only joined onto the path; whether that folder exists
                            // is not checked here.
                            yield return new IsolatedStorageFolder(assemblyStore, migrateFolder);
                        }
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion // IEnumerable<IsolatedStorageFolder> Members

        /// <summary>
        /// Returns null when identity.dat is absent, when reading throws an IOException, or when
        /// the deserialised object is not a T.
        /// </summary>
        private T ReadIdentity<T>(DirectoryInfo subdir) where T : class
        {
            T ret = null;
            try
            {
                // For some reason we get an ACCESS DENIED error in here sometimes
                IoHelpers.WrapIoExceptions(() =>
                {
                    var idFile = Path.Combine(subdir.FullName, "identity.dat");
                    if (File.Exists(idFile))
                    {
                        using (var stream = new FileStream(idFile, FileMode.Open))
                        {
                            var bformatter = new BinaryFormatter { Binder = new IdentityBinder() };
                            ret = bformatter.Deserialize(stream) as T;
                        }
                    }
                });
            }
            catch (IOException)
            {
                // It's fine - just bail without any data
            }

            return ret;
        }

        /// <summary>
        /// Takes the first subfolder of LocalApplicationData\IsolatedStorage and then the first
        /// subfolder inside that one; an empty level, or an IOException while listing, gives null.
        /// </summary>
        private static DirectoryInfo FindUserFolder()
        {
            var base1 = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "IsolatedStorage");

            var baseDir = new DirectoryInfo(base1);

            return IoHelpers.WrapIoExceptions(() =>
            {
                try
                {
                    var subDir = baseDir.GetDirectories().FirstOrDefault();
                    if (subDir != null)
                    {
                        var userDir = subDir.GetDirectories().FirstOrDefault();
                        if (userDir != null)
                        {
                            return userDir;
                        }
                    }
                }
                catch (IOException)
                {
                }

                return null;
            });
        }

        /// <summary>
        /// Only lets the types that make up a strong name identity be deserialised.
        /// </summary>
        private sealed class IdentityBinder : SerializationBinder
        {
            /// <summary>
            /// Matched by full type name with ordinal comparison; the assembly name plays no part.
            /// </summary>
            private static readonly HashSet<string> m_allowedTypes = new HashSet<string>(StringComparer.Ordinal)
            {
                "System.Security.Policy.StrongName",
                "System.Security.Permissions.StrongNamePublicKeyBlob",
                "System.Version",
            };

            /// <summary>
            /// Any type outside the set throws and stops deserialisation; for an allowed type,
            /// returning null leaves the formatter to resolve it by its default binding.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (!m_allowedTypes.Contains(typeName))
                {
                    throw new SerializationException(string.Format("Unexpected type in identity file: {0}", typeName));
                }

                return null;
            }
        }
    }
}
