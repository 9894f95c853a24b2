/*
 * Turns provider DLLs on disk into NativeProvider objects. LoadProvidersFromFolder selects a
 * folder's Vcs_*.dll files and passes each one to LoadProviderFromFile, which looks up the file's
 * metadata. A file known by name is wrapped without being loaded here, together with its stored
 * repository count and TryLoadProvider. Any other file is loaded at once through TryLoadProvider,
 * which accepts either a native ProviderFactory export or a managed plugin class.
 */
using System;
using System.IO;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using DXP;
using RT_ClientServerInterface;
using RT_VCSFileNames;
using RT_VcsInterfaces;
using System.Collections.Generic;
// using RT_VCSFileExtensions; -- declared nowhere and nothing of it is used
using System.Runtime.InteropServices;
using System.Reflection;
// using RT_HelperInterfaces; -- declared nowhere and nothing of it is used

namespace Melnotro.VersionControl.DomainServices
{
    public class ProviderLoader : IProviderLoader
    {
        /// <summary>
        /// Options section from which the stored repository names are read.
        /// </summary>
        private const string ServerName = "VersionControl";
        private readonly IClient client;
        private readonly IFileSystemService fileSystemService;
        private readonly IProviderDefinitions providerDefinitions;

        public ProviderLoader(IClient client, IFileSystemService fileSystemService, IProviderDefinitions providerDefinitions)
        {
            this.client = client;
            this.fileSystemService = fileSystemService;
            this.providerDefinitions = providerDefinitions;
        }

        /// <summary>
        /// Tries the native export first. If there is no ProviderFactory export, it treats the file
        /// as a managed assembly, creates the plugin type and calls InvokeProviderFactory with the
        /// client. It then converts the result through its dispatch interface. A null anywhere on
        /// that path leaves provider null and returns false; handle holds the LoadLibrary result
        /// either way.
        /// </summary>
        private bool TryLoadProvider(string filename, out IVcsProvider provider, out IntPtr handle)
        {
            provider = null;
            handle = WindowsAPI.LoadLibrary(filename);
            IntPtr dllFactoryPtr = WindowsAPI.GetProcAddress(handle, "ProviderFactory");
            if (dllFactoryPtr != IntPtr.Zero)
            {
                NativeMethods.ProviderFactory providerFactoryFunc = (NativeMethods.ProviderFactory)Marshal.GetDelegateForFunctionPointer(
                        dllFactoryPtr,
                        typeof(NativeMethods.ProviderFactory));

                int retval = providerFactoryFunc(out provider);
            }
            else
            {
                object newob = Activator.CreateInstanceFrom(filename, "CSharpProviderFactory_Plugin.ProviderFactory_Plugin")?.Unwrap();
                MethodInfo invokeMethod = newob?.GetType().GetMethod("InvokeProviderFactory");
                object inv = invokeMethod?.Invoke(newob, new object[] { client });
                if (inv != null)
                {
                    provider = DxpSdkLibrary.GetHardInterfaceByDispatch<IVcsProvider>(inv);
                }
            }
            return provider != null;
        }

        /// <summary>
        /// Counts consecutive entries under the provider's id, stopping at the first empty value.
        /// With prefix gitRepoName, if entries 0 and 1 exist and 2 is missing, it returns 2 even
        /// when entry 3 exists.
        /// </summary>
        private int GetProviderStoredRepositoriesCount(ProviderMetadata metadata)
        {
            IOptionsReader optionsReader = GlobalVars.Client.GetOptionsManager().GetOptionsReader(ServerName, string.Empty);

            int i = 0;
            while (true)
            {
                string value = optionsReader.ReadString(metadata.Id, metadata.StoreOption + i.ToString(), "");
                if (string.IsNullOrEmpty(value))
                {
                    return i;
                }

                i++;
            }
        }

        public NativeProvider LoadProviderFromFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !fileSystemService.IsFileExists(filePath))
            {
                return null;
            }
            var metadata = providerDefinitions.GetProviderByFileName(filePath);


            // A recognised file name gives the type in advance, so the DLL is not loaded here. An
            // unrecognised name falls back to ptNativeProvider and must be loaded to learn the
            // provider's name.
            if (metadata.ProviderType != TProviderType.ptNativeProvider)
            {
                var counterOfRepositories = GetProviderStoredRepositoriesCount(metadata);
                return new NativeProvider(metadata, filePath, TryLoadProvider, counterOfRepositories);
            }

            IVcsProvider provider;
            IntPtr handle;
            if (TryLoadProvider(filePath, out provider, out handle))
            {
                // Metadata comes from the name the loaded provider reports, again falling back to
                // the native entry for unknown names.
                return new NativeProvider(providerDefinitions.GetProviderByName(provider.GetName()), provider, handle);
            }
            else
            {
                return null;
            }


        }

        public List<NativeProvider> LoadProvidersFromFolder(string folderPath, bool checkHandle)
        {
            List<NativeProvider> result = new List<NativeProvider>();
            if (!Directory.Exists(folderPath))
            {
                return result;
            }
            var filesNames = Directory.GetFiles(folderPath, "Vcs_*.dll");
            foreach (string fileName in filesNames)
            {
                // With checkHandle set, DLLs already loaded in this process are skipped; files
                // that fail to load are left out of the result.
                if (checkHandle && NativeMethods.GetModuleHandle(fileName) != IntPtr.Zero)
                {
                    continue;
                }
                var provider = LoadProviderFromFile(fileName);
                if (provider != null)
                {
                    result.Add(provider);
                }
            }
            return result;
        }
    }
}
