using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings.Messages;

namespace Melnotro.Infrastructure.Settings
{
    /// <summary>Identifies a settings section: the component and the section path within it.</summary>
    [Serializable]
    public struct SettingsSectionId : IEquatable<SettingsSectionId>
    {
        public SettingsSectionId(string componentKey, string sectionKey)
        {
            ComponentKey = componentKey ?? string.Empty;
            SectionKey = sectionKey ?? string.Empty;
        }

        public string ComponentKey { get; }
        public string SectionKey { get; }

        public bool Equals(SettingsSectionId other) =>
            string.Equals(ComponentKey, other.ComponentKey, StringComparison.OrdinalIgnoreCase) && string.Equals(SectionKey, other.SectionKey, StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => obj is SettingsSectionId other && Equals(other);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(ComponentKey ?? "") ^ StringComparer.OrdinalIgnoreCase.GetHashCode(SectionKey ?? "");
        public override string ToString() => ComponentKey + ":" + SectionKey;
    }

    public enum SectionDataSerializationMethod
    {
        DataContract,
        Binary,
    }

    /// <summary>A settings section as it is stored: serialized data with its type and version.</summary>
    public class SettingsSectionDto
    {
        public SettingsSectionId Id { get; set; }
        public byte[] Data { get; set; }
        /// <summary>The assembly-qualified name of the type of the data.</summary>
        public string DataType { get; set; }
        public SectionDataSerializationMethod SerializationMethod { get; set; }
        public Version Version { get; set; }
    }

    /// <summary>A settings section with its data.</summary>
    public class SettingsSection<T>
    {
        public SettingsSection(SettingsSectionId id)
        {
            Id = id;
        }

        public SettingsSectionId Id { get; }
        public Version Version { get; set; } = new Version(1, 0);
        public T Data { get; set; }
        public SectionDataSerializationMethod SerializationMethod { get; set; } = SectionDataSerializationMethod.DataContract;
    }

    /// <summary>Where settings sections are kept.</summary>
    public interface ISettingsStorageService
    {
        /// <summary>The stored section, or null when there is none.</summary>
        SettingsSectionDto GetSection(SettingsSectionId sectionId);
        void UpdateSection(SettingsSectionDto section);
        void RemoveSection(SettingsSectionId sectionId);
    }

    /// <summary>
    /// Settings sections of a component: read from the storage, changed in memory and written
    /// back by <see cref="CommitChanges"/>.
    /// </summary>
    public interface ISettingsDataSource
    {
        bool HasChanges { get; }
        SettingsSection<T> GetSection<T>(SettingsSectionId sectionId);
        void UpdateSection<T>(SettingsSection<T> section);
        void RemoveSection(SettingsSectionId sectionId);
        void CommitChanges();
        /// <summary>Drops the sections read so far (and uncommitted changes), so they are read again.</summary>
        void Invalidate();
    }

    public class SettingsDataSource : ISettingsDataSource
    {
        private readonly ISettingsStorageService storage;
        private readonly IMessenger messenger;
        private readonly Dictionary<SettingsSectionId, object> cache = new Dictionary<SettingsSectionId, object>();
        private readonly Dictionary<SettingsSectionId, SettingsSectionDto> pending = new Dictionary<SettingsSectionId, SettingsSectionDto>();
        private readonly HashSet<SettingsSectionId> removed = new HashSet<SettingsSectionId>();

        public SettingsDataSource(ISettingsStorageService storage, IMessenger messenger = null)
        {
            this.storage = storage ?? throw new ArgumentNullException(nameof(storage));
            this.messenger = messenger;
        }

        public bool HasChanges => pending.Count > 0 || removed.Count > 0;

        public SettingsSection<T> GetSection<T>(SettingsSectionId sectionId)
        {
            if (cache.TryGetValue(sectionId, out var cached) && cached is SettingsSection<T> section)
                return section;
            if (removed.Contains(sectionId))
                return null;
            var dto = pending.TryGetValue(sectionId, out var p) ? p : storage.GetSection(sectionId);
            if (dto?.Data == null)
                return null;
            try
            {
                section = new SettingsSection<T>(sectionId)
                {
                    Version = dto.Version,
                    SerializationMethod = dto.SerializationMethod,
                    Data = (T)Deserialize(dto.Data, typeof(T), dto.SerializationMethod),
                };
            }
            catch (Exception e) when (e is SerializationException || e is InvalidCastException || e is System.Xml.XmlException)
            {
                return null;
            }
            cache[sectionId] = section;
            return section;
        }

        public void UpdateSection<T>(SettingsSection<T> section)
        {
            removed.Remove(section.Id);
            cache[section.Id] = section;
            pending[section.Id] = new SettingsSectionDto
            {
                Id = section.Id,
                Version = section.Version,
                SerializationMethod = section.SerializationMethod,
                DataType = typeof(T).AssemblyQualifiedName,
                Data = Serialize(section.Data, typeof(T), section.SerializationMethod),
            };
        }

        public void RemoveSection(SettingsSectionId sectionId)
        {
            pending.Remove(sectionId);
            cache.Remove(sectionId);
            removed.Add(sectionId);
        }

        public void CommitChanges()
        {
            var changed = pending.Keys.Concat(removed).ToList();
            foreach (var id in removed)
                storage.RemoveSection(id);
            foreach (var dto in pending.Values)
                storage.UpdateSection(dto);
            pending.Clear();
            removed.Clear();
            foreach (var id in changed)
                messenger?.Send(new SettingsSectionChangedMessage(this, id));
        }

        public void Invalidate()
        {
            cache.Clear();
            pending.Clear();
            removed.Clear();
        }

        internal static byte[] Serialize(object data, Type type, SectionDataSerializationMethod method)
        {
            using (var stream = new MemoryStream())
            {
                if (method == SectionDataSerializationMethod.Binary)
                    new BinaryFormatter().Serialize(stream, data);
                else
                    new DataContractSerializer(type).WriteObject(stream, data);
                return stream.ToArray();
            }
        }

        internal static object Deserialize(byte[] data, Type type, SectionDataSerializationMethod method)
        {
            using (var stream = new MemoryStream(data))
            {
                return method == SectionDataSerializationMethod.Binary
                    ? new BinaryFormatter().Deserialize(stream)
                    : new DataContractSerializer(type).ReadObject(stream);
            }
        }
    }

    /// <summary>
    /// Keeps settings sections in one XML file (written on each change).
    /// </summary>
    public class FileSettingsStorage : ISettingsStorageService
    {
        private readonly object sync = new object();

        public FileSettingsStorage(string storageFilePath)
        {
            StorageFilePath = storageFilePath;
        }

        public string StorageFilePath { get; }

        private XDocument Load() =>
            File.Exists(StorageFilePath) ? XDocument.Load(StorageFilePath) : new XDocument(new XElement("Settings"));

        private static XElement Find(XDocument document, SettingsSectionId id) =>
            document.Root.Elements("Section").FirstOrDefault(e =>
                string.Equals((string)e.Attribute("Component"), id.ComponentKey, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)e.Attribute("Key"), id.SectionKey, StringComparison.OrdinalIgnoreCase));

        public SettingsSectionDto GetSection(SettingsSectionId sectionId)
        {
            lock (sync)
            {
                var element = Find(Load(), sectionId);
                if (element == null)
                    return null;
                return new SettingsSectionDto
                {
                    Id = sectionId,
                    Version = new Version((string)element.Attribute("Version") ?? "1.0"),
                    DataType = (string)element.Attribute("DataType"),
                    SerializationMethod = (SectionDataSerializationMethod)Enum.Parse(typeof(SectionDataSerializationMethod), (string)element.Attribute("SerializationMethod") ?? "DataContract"),
                    Data = Convert.FromBase64String(element.Value),
                };
            }
        }

        public void UpdateSection(SettingsSectionDto section)
        {
            lock (sync)
            {
                var document = Load();
                Find(document, section.Id)?.Remove();
                document.Root.Add(new XElement("Section",
                    new XAttribute("Component", section.Id.ComponentKey),
                    new XAttribute("Key", section.Id.SectionKey),
                    new XAttribute("Version", section.Version?.ToString() ?? "1.0"),
                    new XAttribute("DataType", section.DataType ?? ""),
                    new XAttribute("SerializationMethod", section.SerializationMethod),
                    Convert.ToBase64String(section.Data ?? new byte[0])));
                Save(document);
            }
        }

        public void RemoveSection(SettingsSectionId sectionId)
        {
            lock (sync)
            {
                var document = Load();
                var element = Find(document, sectionId);
                if (element == null)
                    return;
                element.Remove();
                Save(document);
            }
        }

        private void Save(XDocument document)
        {
            var directory = Path.GetDirectoryName(StorageFilePath);
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            document.Save(StorageFilePath);
        }
    }
}

namespace Melnotro.Infrastructure.Settings.Messages
{
    public class SettingsSectionChangedMessage : MessageBase
    {
        public SettingsSectionChangedMessage(object sender, SettingsSectionId sectionId)
            : base(sender)
        {
            SectionId = sectionId;
        }

        public SettingsSectionId SectionId { get; }
    }
}
