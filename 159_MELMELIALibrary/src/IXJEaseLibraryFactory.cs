using System;
using System.Data;
using Autofac;
using Autofac.Core;
using CommonCS;
using MELMELIA.Common;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
    /// <summary>
    /// Interface defining methods for performing XJEase library related actions.
    /// </summary>
    public interface IXJEaseLibraryFactory
    {
        /// <summary>
        /// Default installation path for XJEase libraries.
        /// </summary>
        string DefaultInstallationPath { get; }

        /// <summary>
        /// Create a <see cref="IXJEaseLibrary"/> object that wraps the library database file.
        /// </summary>
        IXJEaseLibrary Open(string filename);

        /// <summary>
        /// Attempts to open the given XJEase library.
        /// </summary>
        /// <param name="filename">The full path and filename of the XJEase library to open.</param>
        /// <param name="name">The name of the library.</param>
        /// <param name="library">An <see cref="IXJEaseLibrary"/> object. <c>Null</c>
        /// if the library couldn't be opened.</param>
        /// <param name="errorMessage">Error message. This is <c>null</c> if the open operation is successful.</param>
        /// <returns>True if the open operation was successful; otherwise, false.</returns>
        /// <remarks>Note: <c>library</c> is not set to null on return if <c>TryOpenLibrary</c> fails;
        /// it can be used as an IDisposable object regardless of the outcome of <c>TryOpenLibrary</c>.</remarks>
        bool TryOpenLibrary(string filename, string name, out IXJEaseLibrary library, out string errorMessage);


        /// <summary>
        /// Open a raw library connection.
        /// </summary>
        /// <remarks>Raw connections are not thread safe and for internal use only.</remarks>
        IDbConnection OpenRaw(string filename);

        /// <summary>
        /// Get the build number from the library.
        /// </summary>
        int GetBuildNumber(string filename);

        /// <summary>
        /// Obtain an object that can perform editing tasks.
        /// </summary>
        /// <remarks>
        /// This new approach is intended to replace use of <see cref="IEditableDatabase"/>, which relies
        /// as data layer that is not performing satisfactorily.
        /// </remarks>
        IDatabaseEditor Edit(string filename);

        /// <summary>
        /// Creates a new library file. When libraryId is omitted, Parameters.Create supplies the
        /// default id.
        /// </summary>
        void CreateNewLibrary(string filename, Guid? libraryId = null, string description = "");
    }
}
