/*
 * Records one external API binary: the path it was named by, the path it loads from, its write
 * time at compile, option flags, an alias and its dependencies. Fields marked ProtoMember are what
 * protobuf-net persists, and SkipConstructor means deserialized objects bypass the constructor.
 * CheckTimestamp rejects a load file written after compile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using ProtoBuf;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	[ProtoContract(SkipConstructor = true)]
	internal class ExternalApiDetails
	{
		public ExternalApiDetails([NotNull] string specifiedPath, [NotNull] string loadPath, DateTime lastModified,
			ExternalApiOptions options = ExternalApiOptions.None, RuntimeInterface runtimeInterface = null,
			IReadOnlyList<ExternalApiDetails> dependencies = null)
		{
			m_fullSpecifiedPath = specifiedPath;
			m_loadPath = loadPath;
			m_lastModified = lastModified;
			m_options = options;
			// The list is copied. A null argument leaves the field null, and Dependencies then
			// returns an empty array.
			m_dependencies = dependencies?.ToList();
			// A missing interface becomes RuntimeInterface.Null, which filters use to detect APIs
			// without an interface type.
			RuntimeInterface = runtimeInterface ?? MELMELIA.XJEase.Compilation.ExternalApi.RuntimeInterface.Null;
		}

		[ProtoMember(1)] readonly string m_fullSpecifiedPath;

		public string FullSpecifiedPath => m_fullSpecifiedPath;

		[ProtoMember(2)] readonly string m_loadPath;

		public string LoadPath => m_loadPath;

		[ProtoMember(3)] readonly DateTime m_lastModified;

		public DateTime LastModified => m_lastModified;

		[ProtoMember(4)] readonly ExternalApiOptions m_options;

		public ExternalApiOptions Options => m_options;
		public bool IsTemp => m_options.HasFlag(ExternalApiOptions.IsUnpacked);
		/// <summary>
		/// An IsDuplicate entry stands for a second reference to a binary already loaded, and it
		/// reports as not loaded.
		/// </summary>
		public bool IsLoaded => !m_options.HasFlag(ExternalApiOptions.IsDuplicate);
		public bool InGac => m_options.HasFlag(ExternalApiOptions.InGac);
		public bool InBinDir => m_options.HasFlag(ExternalApiOptions.InBinDir);

		[ProtoMember(5)] string m_alias;

		public string Alias
		{
			get => m_alias;
			// ExternalApis.AddDll assigns apiN here when the entry is registered.
			set => m_alias = value;
		}

		public RuntimeInterface RuntimeInterface { get; }

		[ProtoMember(6)] readonly List<ExternalApiDetails> m_dependencies;

		public IReadOnlyList<ExternalApiDetails> Dependencies => (IReadOnlyList<ExternalApiDetails>)m_dependencies ?? Array.Empty<ExternalApiDetails>();

		public void CheckTimestamp()
		{
			// Only a later write, such as a rebuilt dll, throws; an equal or earlier time passes.
			if (File.GetLastWriteTime(LoadPath) > LastModified)
			{
				throw new XJEaseRuntimeException("'" + FullSpecifiedPath +
					"' modified since last compile. Please recompile your XJEase code.");
			}
		}

		public override string ToString()
		{
			var str = new StringBuilder(FullSpecifiedPath);
			str.Append($" alias={Alias} loaded={IsLoaded}");

			if (LoadPath != FullSpecifiedPath)
			{
				str.Append(" loadFrom=" + LoadPath);
			}

			return str.ToString();
		}
	}
}
