using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// Fully describes a file in the settings store.
    /// </summary>
    public class SettingsFileId
    {
        #region Constructors

        public SettingsFileId(string filename, Type type)
            : this(filename, type, SettingsFileScope.VersionSpecific)
        {
        }

        public SettingsFileId(string filename, Type type, SettingsFileScope scope)
        {
            // Drops both the directory and the extension, so "a/b.xml" becomes "b".
            m_baseFilename = System.IO.Path.GetFileNameWithoutExtension(filename);
            Type = type;
            Scope = scope;
        }

        #endregion // Constructors
        #region Fields

        // This is the filename after it's been stripped of extension. When we create a SettingsFileId
        // we make sure we always pass it through Path.GetFileNameWithoutExtension, because if the
        // user passes this function a full path it'll be stripped down to just the filename.
        private readonly string m_baseFilename;

        #endregion // Fields
        #region Properties

        public string Filename
        {
            get
            {
                // Adding ".xml" makes versioning treat the name as already complete, so no version
                // number is added to it.
                if (Scope == SettingsFileScope.VersionAgnostic)
                {
                    return m_baseFilename + ".xml";
                }
                else
                {
                    return m_baseFilename;
                }
            }
        }

        public Type Type { get; private set; }

        public SettingsFileScope Scope { get; private set; }

        #endregion // Properties
        #region Methods

        /// <summary>
        /// Returns an enumeration of all SettingsFileIds that the given type defines.
        /// </summary>
        public static IEnumerable<SettingsFileId> GetAllFiles(Type definingType)
        {
            var bindingFlags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static;

            // Collects the public static SettingsFileId fields of the type. Fields holding null
            // produce null entries.
            var fields = definingType.GetFields(bindingFlags)
                .OfType<System.Reflection.FieldInfo>()
                .Where(f => f.FieldType == typeof(SettingsFileId));

            return fields.Select(f => (SettingsFileId)f.GetValue(null));
        }

        #endregion // Methods
    }
}
