/*
 * Fills the dependency container with the Git plug-in's services. Each call registers one
 * interface and its implementation, and most calls also give a lifetime: Singleton for shared
 * state such as preferences, credentials and settings, and PerRequest for services like the Git
 * service, file system, storage and cache. The calls are chained because each Register returns the
 * container. This must run before GitProvider is resolved, since GitProvider is built from these
 * registrations.
 */
using System;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Implementation;
using Melnotro.Vcs.Git.Implementation.LibGit2;
using Melnotro.Vcs.Git.InversionOfControl;
using Melnotro.Vcs.Git.Services;
using DXP;

namespace Melnotro.Vcs.Git
{
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            // GlobalVars.Client is read when this call is made, so the client must already be
            // assigned; ProviderFactory_Plugin does that before calling Initialize.
            container
                .RegisterInstanceFactoryMethodFor(GlobalVars.Client, Lifetime.Singleton)
                .Register<IGitPreferences, GitPreferences>(Lifetime.Singleton)
                .Register<IIconService, IconService>(Lifetime.Singleton)
                .Register<IGitService, NGitService>(Lifetime.PerRequest)
                .Register<Func<IGitService>, Func<NGitService>>(Lifetime.PerRequest)
                .Register<IGitDesignVaultFactory, GitDesignVaultFactory>(Lifetime.Singleton)
                .Register<IFileSystemService, FileSystemService>(Lifetime.PerRequest)
                .Register<ICredentialsService, CredentialsService>(Lifetime.Singleton)
                .Register<IStorageService<byte[]>, RegistryByteArrayStorageService>(Lifetime.PerRequest, string.Empty)
                .Register<IStorageService<string>, RegistryStringStorageService>(Lifetime.PerRequest, string.Empty)
                .Register<ISerializationService<byte[]>, BinarySerializationService>(Lifetime.PerRequest)
                .Register<ICacheService, MemoryCacheService>(Lifetime.PerRequest)
                .Register<IGitProvider, GitProvider>(Lifetime.PerRequest)
                .Register<IGitVcsFileNamesFactory, GitVcsFileNamesFactory>(Lifetime.Singleton)
                .Register<ICredentialsProvider, CredentialsProvider>()
                .Register<ISettingsService, SettingsService>(Lifetime.Singleton)
                .Register<IIconService, IconService>(Lifetime.Singleton)
                .Register<LibGitService>()
                .Register<UserIdentityService>()
                ;
        }
    }
}
