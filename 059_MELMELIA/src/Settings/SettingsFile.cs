using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using MELMELIA.IO;
using MELMELIA.Reflection;

namespace MELMELIA.Settings
{
	/// <summary>
	/// XML settings for T in one folder. Reads the current file or migrates from an older one, but
	/// writes only the current name.
	/// </summary>
	[DebuggerDisplay("{GetDebuggerDisplay(),nq}")]
	public class SettingsFile<T> :
		ISettingsFile<T>
	{
		[UsedImplicitly]
		public SettingsFile(IDirectSettingsStoreFolder folder, SettingsFileId fileId)
		{
			m_folder = folder;
			m_fileId = fileId;
		}

		/// <summary>
		/// Returns default (null for reference types) when no file is found or anything fails.
		/// Never writes, so migrated data is stored under the new name only once saved.
		/// </summary>
		[CanBeNull]
		public T Load()
		{
			T retval = default;

			try
			{
				var (filename, isMigration) = GetOpenFilename();
				// Null means neither the current file nor a migration source exists.
				if (filename != null)
				{
					using var inStream = m_folder.Read(filename);

					var xmlSerializer = new XmlSerializer(typeof(T));
					retval = (T)xmlSerializer.Deserialize(inStream);

					// If a post-migration method throws, the deserialized value is already in
					// retval and is still returned.
					if (isMigration)
						CallPostMigrationMethod(retval);
				}
			}
			catch
			{
				// Ignore
			}


			return retval;
		}

		/// <summary>
		/// Returns the name of a filename to open and whether it will be a migrated file.
		/// Returns null if the desired filename does not exist.
		/// </summary>
		private (string filename, bool migration) GetOpenFilename()
		{
			bool CanMigrate()
			{
				return !typeof(T).HasAttribute<NoMigrationAttribute>();
			}

			var desiredFilename = SettingsFileVersioning.GetFilename(m_fileId);
			// An existing file under the current name always wins over migration.
			if (m_folder.Exists(desiredFilename))
				return (desiredFilename, false);

			// Migration applies only to version-scoped files whose type lacks NoMigration; the
			// returned source may still be null.
			if (!m_folder.Exists(desiredFilename) && m_fileId.Scope == SettingsFileScope.Version && CanMigrate())
				return (m_folder.FindMigrationFilename(m_fileId), true);

			return (null, false);
		}

		/// <summary>
		/// Calls any method that is decorated with the PostMigrationAttribute on the given object instance
		/// </summary>
		private void CallPostMigrationMethod(T value)
		{
			bool IsPostMigrationMethod(MethodInfo m)
			{
				return m.ReturnType == typeof(void)
				       && m.GetParameters().Length == 0
				       && m.HasAttribute<PostMigrationAttribute>();
			}

			// Searches public and non-public instance methods; every matching one is called, in no
			// defined order.
			var migrationMethods = typeof(T).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(IsPostMigrationMethod);

			// An exception stops the remaining methods and is swallowed by Load.
			foreach (var method in migrationMethods)
				// None of the problems that may occur below are fatal
				method.Invoke(value, new object[] { });
		}


		public void Save(T value)
		{
			var settings = new XmlWriterSettings { Indent = true, IndentChars = "  " };
			try
			{
				// Always writes the current name, or the version-free name for other scopes, never
				// the migration source.
				var filename = SettingsFileVersioning.GetFilename(m_fileId);
				var xmlSerializer = new XmlSerializer(typeof(T));
				// Create mode truncates an existing file. Errors are swallowed, so callers get no
				// signal of a failed save.
				using (var stream = m_folder.Write(filename))
				using (var xw = XmlWriter.Create(stream, settings))
					xmlSerializer.Serialize(xw, value);
			}
			catch
			{
				// Ignore
			}
		}

		private string GetDebuggerDisplay()
		{
			return $"{m_folder}/{m_fileId}";
		}

		private readonly IDirectSettingsStoreFolder m_folder;

		private readonly SettingsFileId m_fileId;
	}
}
