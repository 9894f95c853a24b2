/*
 * A file-backed version of the settings store. The constructor loads the settings XML file into
 * m_document. Writing emits a root Settings element holding the in-memory entries, followed by any
 * loaded elements whose names are not among the current keys, so unrecognised settings survive a
 * round trip. Loading and writing both swallow IO, access and XML errors. An unreadable file
 * leaves lookups using memory only, and a failed write is silent.
 */
using System;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Linq;

namespace MELMELIA.AppsCommon
{
    [Lifetime(Lifetime.Scoped, LifetimeScope.Project)]
    public class ProjectSettings : NonPersistentProjectSettings
    {
        readonly string m_filename;

        public ProjectSettings(string settingsPath)
        {
            m_filename = settingsPath;
            LoadSettings();
        }

        public static string GetSettingsFileName(string projectPath)
        {
            // Path.GetDirectoryName gives null for a root or null path, so an empty folder is used
            // instead. For example, C:\p\Board.xjd gives C:\p\Board.settings.
            string folder = Path.GetDirectoryName(projectPath) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(projectPath);

            return Path.Combine(folder, name + ".settings");
        }

        public override void WriteSettings()
        {
            base.WriteSettings();

            Write(m_filename);
        }

        public override void WriteSettings(string settingsPath)
        {
            // Writing to another path leaves m_filename unchanged, so a later parameterless
            // WriteSettings still targets the original file.
            Write(settingsPath);
        }

        private void Write(string filename)
        {
            // Entitize writes newlines inside values as character entities, so they survive being
            // loaded back.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                NewLineHandling = NewLineHandling.Entitize,
            };

            try
            {
                using (XmlWriter writer = XmlWriter.Create(filename, settings))
                {
                    //Make sure there is at least an empty file

                    writer.WriteStartElement("Settings");

                    foreach (var kvp in m_settings)
                    {
                        kvp.Value.WriteTo(writer);
                    }

                    //We need to write out any settings keys we didn't recognise to preserve them in the file

                    if (m_document != null)
                    {
                        // Only direct children of the loaded root Settings element are carried
                        // over; deeper elements come along only inside their parent.
                        foreach (var node in m_document.Elements("Settings").Elements())
                        {
                            // Matching is by local name against the setting keys, so a current
                            // entry always replaces a loaded element of the same name.
                            if (!m_settings.ContainsKey(node.Name.LocalName))
                            {
                                node.WriteTo(writer);
                            }
                        }
                    }

                    writer.WriteEndElement();
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (SecurityException)
            {
            }
        }

        private void LoadSettings()
        {
            // m_document is cleared before loading, so a failed load leaves it null and GetSetting
            // falls back to in-memory entries only.
            m_document = null;

            try
            {
                m_document = XDocument.Load(m_filename);
            }
            catch (XmlException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (SecurityException)
            {
            }
        }
    }
}
