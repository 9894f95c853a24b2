/*
 * XmlReader helpers for hand-written deserialization: ReadContent walks an element's children and
 * reports each start tag name to a callback, and ReadCollection lazily deserializes a run of
 * same-named child elements with a supplied serializer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
namespace Melnotro.SystemBOM.DataModel
{
    internal static class Extensions
    {
        public static bool ReadContent(this XmlReader reader, Action<string> onElementRead)
        {
            // An empty element is consumed without calling the callback, and false is returned.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return false;
            }
            string initialElementName = reader.Name;
            int initialDepth = reader.Depth;
            bool found = false;
            reader.MoveToContent();
            // The callback may move the reader itself, for instance by reading a collection, and
            // the walk then continues from wherever it left the reader.
            while (reader.Read() && !found)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        onElementRead?.Invoke(reader.Name);
                        break;
                    case XmlNodeType.EndElement:
                        // Matching both depth and name keeps a nested element of the same name
                        // from ending the walk early.
                        if ((reader.Depth == initialDepth) && (reader.Name == initialElementName))
                            found = true;
                        break;
                }
            }

            return true;
        }
        public static IEnumerable<T> ReadCollection<T>(this XmlReader reader, string itemElementName, XmlSerializer itemSerializer)
        {
            if (reader.IsEmptyElement)
                yield break;
            if (!reader.ReadToDescendant(itemElementName))
                yield break;
            do
            {
                if (!reader.HasAttributes)
                    continue;
                // The subtree reader confines the serializer to one item, and disposing it leaves
                // the outer reader on that item's end so ReadToNextSibling can continue.
                using (XmlReader itemReader = reader.ReadSubtree())
                    yield return (T)itemSerializer.Deserialize(itemReader);
            }
            while (reader.ReadToNextSibling(itemElementName));
        }
    }
}
