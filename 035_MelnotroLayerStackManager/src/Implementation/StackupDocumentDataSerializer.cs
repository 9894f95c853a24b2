/*
 * Reads and writes stackup document data by delegating to serializer engines resolved from the DI
 * container, each bound to one StackupDocumentFormat. Reading probes engines from the newest
 * format version to the oldest and takes the first that accepts the stream. Writing picks the
 * lowest-version engine whose format is at or above the requested one. When a layer schema named
 * "DefaultLayerSchema" is registered, it is passed to each engine through its layerSchema
 * constructor parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public class StackupDocumentDataSerializer : IStackupDocumentDataSerializer
    {
        public StackupDocumentDataSerializer(IDIContainer container)
        {
            Container = container;
        }

        private IDIContainer Container { get; }

        public StackupDocumentData Deserialize(Stream stream, out StackupDocumentFormat format, StackupDocumentFormat formatHint = null)
        {
            // The start position is restored before each probe and each read, so every engine sees
            // the same bytes; the stream must therefore be seekable.
            long position = stream.Position;
            ITypeMetadataProvider layerSchema = Container.TryResolve<ITypeMetadataProvider>("DefaultLayerSchema");

            IEnumerable<IStackupDocumentDataSerializerEngine> engines = layerSchema == null
                ? Container.ResolveAll<IStackupDocumentDataSerializerEngine>().OrderByDescending(x => x.Format.Version)
                : Container.ResolveAll<IStackupDocumentDataSerializerEngine>(new CtorParameterOverride("layerSchema", layerSchema)).OrderByDescending(x => x.Format.Version);

            // Any exception from probing or reading is swallowed and the next engine is tried; the
            // generic exception below surfaces only when every engine has declined or failed.
            foreach (IStackupDocumentDataSerializerEngine engine in engines)
            {
                try
                {
                    stream.Position = position;

                    if (!engine.CanDeserializeFrom(stream))
                        continue;

                    stream.Position = position;

                    StackupDocumentData document = engine.Deserialize(stream);

                    format = engine.Format;
                    return document;
                }
                catch (Exception)
                {
                }
            }
            
            throw new Exception("Can not deserialize stackup document");
        }

        public StackupDocumentData Deserialize(string filePath, out StackupDocumentFormat format, StackupDocumentFormat formatHint = null)
        {
            using (var stream = System.IO.File.OpenRead(filePath))
            {
                return Deserialize(stream, out format, formatHint);
            }
        }

        public void Serialize(Stream stream, IStackupDocumentData document, StackupDocumentFormat formatHint = null, IStackupData masterStackupData = null)
        {
            formatHint = formatHint ?? StackupDocumentFormats.Default;

            ITypeMetadataProvider layerSchema = Container.Resolve<ITypeMetadataProvider>("DefaultLayerSchema");
            // Of the engines whose Format compares >= the hint, the lowest version wins: with
            // formats 1, 2 and 3 registered and a hint of 2, formats 2 and 3 qualify and 2 is
            // used. Unlike reading, this path resolves the layer schema with Resolve rather than
            // TryResolve.
            IStackupDocumentDataSerializerEngine engine = Container.ResolveAll<IStackupDocumentDataSerializerEngine>(new CtorParameterOverride("layerSchema", layerSchema)).ToList().Where(ser => ser.Format >= formatHint).OrderBy(x => x.Format.Version).FirstOrDefault();

            if (engine == null)
                throw new Exception($"There is no engine to serialize stackup document to format {formatHint}");

            engine.Serialize(stream, document, masterStackupData);
        }

        public void Serialize(string filePath, IStackupDocumentData document, StackupDocumentFormat formatHint = null, IStackupData stackupData = null)
        {
            // The document is serialized into memory first, and the file is written only after
            // that succeeds, so a throwing engine leaves an existing file untouched.
            using (var stream = new MemoryStream())
            {
                Serialize(stream, document, formatHint, stackupData);
                System.IO.File.WriteAllBytes(filePath, stream.ToArray());
            }
        }
    }
}
