using MELMELIA.DeveloperCommon.BusinessLayer;
using Autofac;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Library;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    // Autofac types that are instanced per lifetime scope and resolved as IEnumerable<T>
    // are instanced in reverse order. Therefore as we want NoteBookEditor to be used in
    // preference to LibraryManager to edit PG strings (for example), we need to register
    // it later. NoteBookEditor is registered in SessionScopeManager, so we need to register
    // all types registered as SessionLifetime later to make reverse order resolution correct.
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.NextAfterSessionLifetime)]
    internal class LibrarySettings : ILibrarySettings
    {
        // Designer Plugins don't support PG lines.
        public string CompanyPartNumbersPath { get => ""; set { } }
        /// <summary>
        /// Library paths are fixed to an empty string and their setters ignore values, so library
        /// path settings cannot be changed here.
        /// </summary>
        public int? CurrentLibraryBuild { get; set; }
        public string DefaultXJEaseLibraryPath => "";

        public string XJEaseLibraryPath
        {
            get => DefaultXJEaseLibraryPath;
            set { }
        }

#pragma warning disable CS0067 // The event 'LibrarySettings.XJEaseLibraryPathSet' is never used
        /// <summary>
        /// The event is declared only to satisfy the interface; it is never raised here because the
        /// path never changes.
        /// </summary>
        public event System.EventHandler<(string, string)> XJEaseLibraryPathSet;
#pragma warning restore CS0067 // The event 'LibrarySettings.XJEaseLibraryPathSet' is never used

        public bool ShowLibraryFilesInCategories { get; set; }
        public NotifiableUniqueList<XJEaseLibraryMetadata> UserXJEaseLibraries { get; } = new NotifiableUniqueList<XJEaseLibraryMetadata>();
    }
}
