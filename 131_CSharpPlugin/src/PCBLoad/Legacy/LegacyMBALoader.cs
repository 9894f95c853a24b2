/*
 * Reads an older multi-board assembly file stored as an OLE compound file, keeping only the
 * placement transforms of PCB and STEP parts and the view colors. Load walks the binary
 * DocumentData stream through tagged property lists, skipping records it does not need by their
 * length prefix and decoding only parts. It then parses the INI-style ViewConfiguration stream for
 * colors. Results accumulate in the three public collections, so each Load call appends to what
 * earlier calls left there. IsLegacyDocument is a separate probe that opens the file on its own
 * and never throws.
 */
using CSharpPlugin.Utils;
using CSharpPlugin.ViewerCallback;
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using OpenMcdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CSharpPlugin.PCBLoad.Legacy
{
    internal class LegacyMBALoader
    {
        private readonly string filename;
        /// <summary>
        /// Pairs each PCB part's srcid string with its converted transform; a part with no srcid
        /// property is stored under an empty string, and repeated keys are kept because this is a
        /// list.
        /// </summary>
        public List<KeyValuePair<string, ImportedTransform4x4>> PCBTransforms { get; }
        /// <summary>
        /// Same as PCBTransforms but keyed by the part's path property, for STEP parts.
        /// </summary>
        public List<KeyValuePair<string, ImportedTransform4x4>> STEPTransforms { get; }
        /// <summary>
        /// Maps color IDs from the view configuration to the integer color values stored beside
        /// them.
        /// </summary>
        public Dictionary<MBAColorID, int> Colors { get; }

        public LegacyMBALoader(string filename)
        {
            this.filename = filename;

            PCBTransforms = new List<KeyValuePair<string, ImportedTransform4x4>>();
            STEPTransforms = new List<KeyValuePair<string, ImportedTransform4x4>>();
            Colors = new Dictionary<MBAColorID, int>();
        }

        /// <summary>
        /// Returns true only when the DocumentTag stream's UTF-8 text contains MultiBoardAssembly
        /// anywhere; a missing file, a non-compound file or a missing stream all end in the catch
        /// and give false.
        /// </summary>
        public bool IsLegacyDocument()
        {
            try
            {
                using (CompoundFile ole = new CompoundFile(filename))
                {
                    var docTag = ole.RootStorage.GetStream("DocumentTag");
                    var strTag = System.Text.Encoding.UTF8.GetString(docTag.GetData());

                    if (strTag.Contains("MultiBoardAssembly"))
                        return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Both streams must exist and be well formed: an unknown tag, a bad signature or a parse
        /// failure throws out of Load, leaving whatever was already added to the collections in
        /// place.
        /// </summary>
        public void Load()
        {
            using (CompoundFile ole = new CompoundFile(filename))
            {
                using (BinaryReader stream = new BinaryReader(new MemoryStream(ole.RootStorage.GetStream("DocumentData").GetData())))
                {
                    // first tag is always the document tag
                    string docsig = stream.ReadPString();
                    if (docsig != "MBADOCUMENT")
                        throw new Exception("Invalid tag: " + docsig);

                    // The top level is a count followed by that many named properties, each handed
                    // to a reader that must consume exactly its own bytes, or every later tag name
                    // is read from the wrong offset.
                    int propCnt = stream.ReadInt32();
                    for (int i = 0; i < propCnt; i++)
                    {
                        string tagname = stream.ReadCString();
                        switch (tagname)
                        {
                            case "objects":
                                ReadObjects(stream);
                                break;
                            case "conns":
                                ReadConnections(stream);
                                break;
                            case "footprints":
                                ReadFootprints(stream);
                                break;
                            case "meshes":
                                ReadMeshes(stream);
                                break;
                            case "pinmaps":
                                ReadPinMaps(stream);
                                break;
                            // These top-level properties carry no length of their own, so an
                            // unrecognised tag cannot be stepped over and the load stops.
                            default:
                                throw new Exception("Unknown property: " + tagname);
                        }
                    }
                }

                using (StreamReader view_stream = new StreamReader(new MemoryStream(ole.RootStorage.GetStream("ViewConfiguration").GetData())))
                {
                    var parser = new IniDataParser();
                    var data = parser.Parse(view_stream.ReadToEnd()).Sections.GetSectionData("MBAViewConfiguration");
                    // ColorCount bounds the index i; each index may hold two independent pairs,
                    // ColorID1_i with Color1_i and ColorID2_i with Color2_i, and a pair whose ID
                    // key is absent is skipped.
                    int keyCount = int.Parse(data.Keys["ColorCount"]);

                    for (int i = 0; i < keyCount; i++)
                    {
                        var keyID1 = data.Keys.GetKeyData(string.Format("ColorID1_{0}", i));
                        if (keyID1 != null)
                        {
                            int keyColor = int.Parse(data.Keys[string.Format("Color1_{0}", i)]);
                            // The ID text is parsed as an integer and cast to MBAColorID;
                            // Dictionary.Add throws if the same ID appears twice, including across
                            // the two pair slots.
                            Colors.Add((MBAColorID)int.Parse(keyID1.Value), keyColor);
                        }

                        var keyID2 = data.Keys.GetKeyData(string.Format("ColorID2_{0}", i));
                        if (keyID2 != null)
                        {
                            int keyColor = int.Parse(data.Keys[string.Format("Color2_{0}", i)]);
                            Colors.Add((MBAColorID)int.Parse(keyID2.Value), keyColor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each object record is a 16-bit type and a 64-bit byte length; only PCB and STEP parts
        /// are decoded, and every other record is skipped by that length.
        /// </summary>
        private void ReadObjects(BinaryReader reader)
        {
            int objCnt = reader.ReadInt32();
            for (int i = 0; i < objCnt; i++)
            {
                ObjectType type = (ObjectType)reader.ReadInt16();
                long dataLength = reader.ReadInt64();

                // Parts are parsed property by property instead of skipped, so ReadPart has to use
                // up exactly dataLength bytes for the next record header to line up.
                if(type == ObjectType.oidPartPCB || type == ObjectType.oidPartSTEP)
                {
                    ReadPart(reader, type);
                }
                else
                    reader.Skip((int)dataLength);
            }
        }

        /// <summary>
        /// Connection records are skipped whole; this runs both for the top-level conns tag and for
        /// a conns property inside a part.
        /// </summary>
        private void ReadConnections(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ObjectType type = (ObjectType)reader.ReadInt16();
                long dataLength = reader.ReadInt64();
                reader.Skip((int)dataLength);
            }
        }

        /// <summary>
        /// Footprint records are length-prefixed like objects and are skipped without decoding.
        /// </summary>
        private void ReadFootprints(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ObjectType type = (ObjectType)reader.ReadInt16();
                long dataLength = reader.ReadInt64();
                reader.Skip((int)dataLength);
            }
        }

        /// <summary>
        /// Mesh records are skipped by their length prefix.
        /// </summary>
        private void ReadMeshes(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ObjectType type = (ObjectType)reader.ReadInt16();
                long dataLength = reader.ReadInt64();
                reader.Skip((int)dataLength);
            }
        }

        /// <summary>
        /// Pin map records are skipped by their length prefix.
        /// </summary>
        private void ReadPinMaps(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ObjectType type = (ObjectType)reader.ReadInt16();
                long dataLength = reader.ReadInt64();
                reader.Skip((int)dataLength);
            }
        }

        /// <summary>
        /// Reads a part's named properties and keeps srcid, path, the 4x4 transform and the pivot
        /// point, then converts the transform and files it under PCBTransforms or STEPTransforms by
        /// part type. Properties that are not kept are still read so the stream advances past them.
        /// </summary>
        private void ReadPart(BinaryReader reader, ObjectType partType)
        {
            string sourceID = "";
            string sourcePath = "";

            // These defaults stay in place if the part lacks a transfrom or pivotpt property, so
            // the conversion below runs on whatever these constructors produce.
            ImportedTransform4x4 transform4x4 = new ImportedTransform4x4();
            ImportedPoint3D pivotPoint = new ImportedPoint3D();

            int propCnt = reader.ReadInt32();
            for (int i = 0; i < propCnt; i++)
            {
                string propName = reader.ReadCString();
                switch (propName)
                {
                    case "children":
                        ReadChildren(reader);
                        break;
                    case "transfrom":
                        // The value is 64 bytes holding sixteen floats, four bytes each, assigned
                        // in order M00 through M33.
                        var tr = reader.ReadMBAValue(64);
                        transform4x4.M00 = BitConverter.ToSingle(tr, 0);
                        transform4x4.M01 = BitConverter.ToSingle(tr, 4);
                        transform4x4.M02 = BitConverter.ToSingle(tr, 8);
                        transform4x4.M03 = BitConverter.ToSingle(tr, 12);
                        transform4x4.M10 = BitConverter.ToSingle(tr, 16);
                        transform4x4.M11 = BitConverter.ToSingle(tr, 20);
                        transform4x4.M12 = BitConverter.ToSingle(tr, 24);
                        transform4x4.M13 = BitConverter.ToSingle(tr, 28);
                        transform4x4.M20 = BitConverter.ToSingle(tr, 32);
                        transform4x4.M21 = BitConverter.ToSingle(tr, 36);
                        transform4x4.M22 = BitConverter.ToSingle(tr, 40);
                        transform4x4.M23 = BitConverter.ToSingle(tr, 44);
                        transform4x4.M30 = BitConverter.ToSingle(tr, 48);
                        transform4x4.M31 = BitConverter.ToSingle(tr, 52);
                        transform4x4.M32 = BitConverter.ToSingle(tr, 56);
                        transform4x4.M33 = BitConverter.ToSingle(tr, 60);
                        break;
                    // Only the reference is consumed; the mesh itself is not loaded.
                    case "mesh":
                        reader.ReadMBAReference();
                        break;
                    case "pivotpt":
                        var pv = reader.ReadMBAValue(12);
                        pivotPoint.X = BitConverter.ToSingle(pv, 0);
                        pivotPoint.Y = BitConverter.ToSingle(pv, 4);
                        pivotPoint.Z = BitConverter.ToSingle(pv, 8);
                        break;
                    // Read and dropped, like every remaining case except srcid and path, only to
                    // move the reader forward.
                    case "colormult":
                        var cm = reader.ReadMBAValue(16);
                        break;
                    case "visible":
                        var vz = reader.ReadMBAValue(1)[0];
                        break;
                    case "conns":
                        ReadConnections(reader);
                        break;
                    case "srcid":
                        sourceID = reader.ReadMBAString();
                        break;
                    case "dsgntr":
                        string dsgr = reader.ReadMBAString();
                        break;
                    case "path":
                        sourcePath = reader.ReadMBAString();
                        break;
                    case "title":
                        string title = reader.ReadMBAString();
                        break;
                    case "items":
                        ReadItems(reader);
                        break;
                    case "id":
                        var idata = reader.ReadMBAValue(16);
                        break;
                    case "name":
                        string name = reader.ReadMBAString();
                        break;
                    case "stringparams":
                        string sparams = reader.ReadMBAString();
                        break;
                    // Without a per-property length an unknown name cannot be stepped over, so it
                    // aborts the load.
                    default:
                        throw new Exception("Unknown property: " + propName);
                }
            }

            // The SharpDX constructor takes its arguments row by row, so feeding M00, M10, M20,
            // M30 first builds the transpose of the stored matrix.
            var matrix = new SharpDX.Matrix(transform4x4.M00, transform4x4.M10, transform4x4.M20, transform4x4.M30,
                                            transform4x4.M01, transform4x4.M11, transform4x4.M21, transform4x4.M31,
                                            transform4x4.M02, transform4x4.M12, transform4x4.M22, transform4x4.M32,
                                            transform4x4.M03, transform4x4.M13, transform4x4.M23, transform4x4.M33);

            // Pre-multiplying by a translation to the pivot applies the pivot offset before the
            // part transform under SharpDX's row-vector convention. With an identity part
            // transform and pivot (1, 2, 3), the product's last row is (1, 2, 3, 1).
            matrix = SharpDX.Matrix.Translation(new SharpDX.Vector3((float)pivotPoint.X, (float)pivotPoint.Y, (float)pivotPoint.Z)) * matrix;
            // The copy-back negates the entries that pair the third axis with one of the others
            // (M02, M12, M20, M21, M32), flipping that axis' sign, while M22 and M23 keep their
            // sign. The pivot example above becomes M30 = 1, M31 = 2, M32 = -3.
            transform4x4.M00 = matrix.M11;
            transform4x4.M01 = matrix.M12;
            transform4x4.M02 = -matrix.M13;
            transform4x4.M03 = matrix.M14;
            transform4x4.M10 = matrix.M21;
            transform4x4.M11 = matrix.M22;
            transform4x4.M12 = -matrix.M23;
            transform4x4.M13 = matrix.M24;
            transform4x4.M20 = -matrix.M31;
            transform4x4.M21 = -matrix.M32;
            transform4x4.M22 = matrix.M33;
            transform4x4.M23 = matrix.M34;
            transform4x4.M30 = matrix.M41;
            transform4x4.M31 = matrix.M42;
            transform4x4.M32 = -matrix.M43;
            transform4x4.M33 = matrix.M44;

            // Only the translation row is scaled, so the example ends as 0.0254, 0.0508 and
            // -0.0762 while rotation entries are unchanged.
            transform4x4.M30 = transform4x4.M30 * 0.0254f;
            transform4x4.M31 = transform4x4.M31 * 0.0254f;
            transform4x4.M32 = transform4x4.M32 * 0.0254f;

            if (partType == ObjectType.oidPartPCB)
                PCBTransforms.Add(new KeyValuePair<string, ImportedTransform4x4>(sourceID, transform4x4));
            else if (partType == ObjectType.oidPartSTEP)
                STEPTransforms.Add(new KeyValuePair<string, ImportedTransform4x4>(sourcePath, transform4x4));
        }

        /// <summary>
        /// Children and items are counts of GUID references that are read and discarded.
        /// </summary>
        private void ReadChildren(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                reader.ReadMBAGUID();
        }

        private void ReadItems(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                reader.ReadMBAGUID();
        }

        /// <summary>
        /// Decodes three floats at byte offsets 0, 4 and 8 into X, Y and Z, so rawData needs at
        /// least 12 bytes; ReadPart decodes the pivot inline with the same layout.
        /// </summary>
        private ImportedPoint3D ParsePoint3D(byte[] rawData)
        {
            ImportedPoint3D pt = new ImportedPoint3D();
            pt.X = BitConverter.ToSingle(rawData, 0);
            pt.Y = BitConverter.ToSingle(rawData, 4);
            pt.Z = BitConverter.ToSingle(rawData, 8);

            return pt;
        }

        /// <summary>
        /// Decodes sixteen floats in the same order and offsets as ReadPart's transfrom case and
        /// needs at least 64 bytes; it applies no pivot, axis or scale conversion.
        /// </summary>
        private ImportedTransform4x4 ParseTransform(byte[] rawData)
        {
            ImportedTransform4x4 tr = new ImportedTransform4x4();

            tr.M00 = BitConverter.ToSingle(rawData, 0);
            tr.M01 = BitConverter.ToSingle(rawData, 4);
            tr.M02 = BitConverter.ToSingle(rawData, 8);
            tr.M03 = BitConverter.ToSingle(rawData, 12);
            tr.M10 = BitConverter.ToSingle(rawData, 16);
            tr.M11 = BitConverter.ToSingle(rawData, 20);
            tr.M12 = BitConverter.ToSingle(rawData, 24);
            tr.M13 = BitConverter.ToSingle(rawData, 28);
            tr.M20 = BitConverter.ToSingle(rawData, 32);
            tr.M21 = BitConverter.ToSingle(rawData, 36);
            tr.M22 = BitConverter.ToSingle(rawData, 40);
            tr.M23 = BitConverter.ToSingle(rawData, 44);
            tr.M30 = BitConverter.ToSingle(rawData, 48);
            tr.M31 = BitConverter.ToSingle(rawData, 52);
            tr.M32 = BitConverter.ToSingle(rawData, 56);
            tr.M33 = BitConverter.ToSingle(rawData, 60);

            return tr;
        }
    }
}
