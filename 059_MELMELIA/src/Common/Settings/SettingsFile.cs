using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// XML-serialised settings file. The open delegates decide which versioned file is read or
    /// written.
    /// </summary>
    internal class SettingsFile<T> : ISettingsFile<T>
    {
        #region Fields

        private readonly Func<System.IO.Stream> m_openForLoad;
        private readonly Func<System.IO.Stream> m_openForSave;

        #endregion // Fields

        public SettingsFile(Func<System.IO.Stream> openForLoad, Func<System.IO.Stream> openForSave)
        {
            m_openForLoad = openForLoad;
            m_openForSave = openForSave;
        }

        /// <summary>
        /// Loads the settings from the file. If a failure occurs during de-serialisation, the default values will be returned.
        /// </summary>
        public T Load()
        {
            T thingToLoad = default(T);

            try
            {
                // The load opener returns null when no file was found. Using a null resource is
                // allowed, and default(T) is then returned.
                using (var stream = m_openForLoad())
                {
                    if (stream != null)
                    {
                        var serializer = new XmlSerializer(typeof(T));
                        thingToLoad = (T)serializer.Deserialize(stream);
                    }
                }
            }
            catch
            {
                // we ignore any reading errors and just return defaults.
            }

            return thingToLoad;
        }

        /// <summary>
        /// Saves a specific settings object to the specified file. Failures opening the file or serialising are ignored.
        /// </summary>
        public void Save(T value)
        {
            // Two-space indenting keeps the files readable by hand.
            var writerSettings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "  "
            };

            try
            {
                // Create the serialiser
                var serializer = new XmlSerializer(typeof(T));

                // FileMode.Create truncates any existing file. A failure during serialising can
                // therefore leave a partly written file.
                using (var stream = m_openForSave())
                {
                    using (var writer = XmlWriter.Create(stream, writerSettings))
                    {
                        serializer.Serialize(writer, value);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
