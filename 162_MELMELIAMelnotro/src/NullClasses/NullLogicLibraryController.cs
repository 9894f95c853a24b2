/*
 * Satisfies ILogicLibraryController. Only GetLogicLibrary returns normally, and every other member
 * throws NotImplementedException when called. Code that uses this instance can ask for the library
 * and must cope with getting nothing back. Any check, lookup or copy operation stops with an
 * exception.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Project)]
    class NullLogicLibraryController : ILogicLibraryController
    {
        public IEnumerable<LDDFile> AllLDDFiles
        {
            get { throw new NotImplementedException(); }
        }

        public bool CheckLibrary(Action<bool> saveProjectHandler, UpdateLogicHandler updateLogicHandler, out IEnumerable<string> errors)
        {
            throw new NotImplementedException();
        }

        public string GetDisplayNameForLogicFile(MelmeliaFile file)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than throwing, so a caller asking for the project's logic library
        /// gets no library and must handle the null result instead of an exception.
        /// </summary>
        public LDDFile GetLogicLibrary()
        {
            return null;
        }

        public bool IsFileMelmeliaLogicLibrary(MelmeliaFile file)
        {
            throw new NotImplementedException();
        }

        public bool IsLogicDefinitionUsed(MelmeliaFile file, LDDFileNamespace ns, string logicKey)
        {
            throw new NotImplementedException();
        }

        public bool IsTruthTableUsed(MelmeliaFile file, LDDFileNamespace ns, string truthTableKey)
        {
            throw new NotImplementedException();
        }

        public LDDFile StoreLocalCopyOfLogicLibraryDefinition(MelmeliaFile sourceFile, MelmeliaFile fileToUse, string logicKey, out string error)
        {
            throw new NotImplementedException();
        }
    }
}
