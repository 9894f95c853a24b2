/*
 * Writes a DataContext to a stream and reads one back into an existing DataContext, exposing
 * version information and capability checks.
 */
using System;
using System.IO;

namespace Melnotro.ExtensibleLibraries.Service.IO
{
	internal interface IDataContextSerializer
	{
		Version Version { get; }

		Version MinReaderVersion { get; }

		bool CanSerialize(DataContext dataContext);

		bool CanDeserialize(Stream stream);

		void Serialize(Stream stream, DataContext dataContext);

		bool Deserialize(Stream stream, DataContext dataContext);
	}
}
