/*
 * Builds an indexed list of the components in a schematic library file without loading the
 * components themselves. ReadAllComponentInfo clears the list and leaves it empty when the file is
 * missing or matches neither recognized format. Otherwise it calls the version 4.0 binary reader
 * or the version 5.0 reader, which a subclass can override. Each component yields one entry, and
 * aliases yield entries of their own. Callers then read entries by index through
 * GetState_ComponentInfo and NumComponentInfos.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.ImportExport.Types;
using Melnotro.Sch.DataModel.Serialization;

using RT_SchDataModel;

using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataImporterComponentInfo : ILibCompInfoReader
    {
        /// <summary>
        /// Filled only by ReadAllComponentInfo and the import methods it calls; each read replaces
        /// the previous contents.
        /// </summary>
        private readonly List<SchDataComponentInfo> componentInfoList;
        private readonly string libraryFilePath;
        /// <summary>
        /// Passed unchanged to every created entry.
        /// </summary>
        private readonly int multiPartNamingMethod;

        protected int MultiPartNamingMethod
        {
            get { return multiPartNamingMethod; }
        }

        public SchDataImporterComponentInfo(string libraryFilePath, int multiPartNamingMethod)
        {
            this.libraryFilePath = libraryFilePath;
            this.multiPartNamingMethod = multiPartNamingMethod;
            this.componentInfoList = new List<SchDataComponentInfo>();
        }

        public IComponentInfo GetState_ComponentInfo(int argI)
        {
            // Out-of-range indices give null instead of throwing.
            if(argI < 0 || argI >= componentInfoList.Count)
            {
                return null;
            }
            return componentInfoList[argI];
        }

        public string GetState_FileName()
        {
            return libraryFilePath;
        }

        public IntPtr I_ObjectAddress()
        {
            throw new NotImplementedException(GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        public int NumComponentInfos()
        {
            return componentInfoList.Count;
        }

        public void ReadAllComponentInfo()
        {
            componentInfoList.Clear();
            if (!File.Exists(libraryFilePath))
            {
                return;
            }
            if (FileFormatUtils.IsCylelorBinarySchematicLibraryFileV40(libraryFilePath))
            {
                ImportAllComponentInfoV40(componentInfoList);
            }
            else if (FileFormatUtils.IsCylelorBinarySchematicLibraryFileV50(libraryFilePath))
            {
                ImportAllComponentInfoV50(componentInfoList);
            }
        }

        /// <summary>
        /// Reads only the "FileHeader" stream's index, in which every value is keyed by the
        /// component's position.
        /// </summary>
        protected virtual void ImportAllComponentInfoV50(List<SchDataComponentInfo> componentInfoList)
        {
            using(var serializer = new SchDataSerializerParam(libraryFilePath, 0))
            {
                serializer.StartStream(string.Empty, "FileHeader");

                // skip RECORD instruction
                byte instruction = (byte) SchDataInstruction.NoInstruction;
                // The leading record instruction is read and not checked.
                serializer.Import_Instruction(ref instruction, "RECORD");

                int compCount = 0;
                serializer.Import_LongInt(ref compCount, "CompCount");
                for(int i = 0; i < compCount; i++)
                {
                    // create component entry
                    var component = new SchDataComponentInfo(multiPartNamingMethod);
                    // The component's own entry uses its library reference as both name and alias.
                    componentInfoList.Add(component);

                    string index = i.ToString();

                    // get library reference
                    string libRef = string.Empty;
                    serializer.Import_DynamicString(ref libRef, "LibRef" + index);

                    // put library reference and alias as reference
                    component.ComponentName = libRef;
                    component.AliasName = libRef;

                    // get part count
                    int partCount = 0;
                    serializer.Import_ShortInt(ref partCount, "PartCount" + index);
                    component.PartCount = partCount;

                    // get component description
                    string description = string.Empty;
                    serializer.Import_DynamicString(ref description, "CompDescr" + index);
                    component.Description = description;

                    // get aliases count
                    int aliasesCount = 0;
                    // Each component entry is followed by one entry per alias, so with aliases the
                    // list is longer than CompCount.
                    serializer.Import_ShortInt(ref aliasesCount, "AliasCount" + index);

                    // create aliases entries
                    for(int j = 0; j < aliasesCount; j++)
                    {
                        // create alias entry
                        var alias = new SchDataComponentInfo(multiPartNamingMethod);
                        componentInfoList.Add(alias);

                        // copy some info from parent component
                        alias.PartCount = component.PartCount;
                        alias.ComponentName = component.ComponentName;
                        alias.Description = component.Description;

                        // The alias key combines both positions; for component 2, alias 1 it is
                        // "Comp2Alias1".
                        string aliasIndex = string.Format("{0}{1}{2}{3}", "Comp", index, "Alias", j);

                        // get alias name
                        string aliasName = string.Empty;
                        serializer.Import_DynamicString(ref aliasName, aliasIndex);
                        alias.AliasName = aliasName;
                    }
                }

                serializer.EndStream();
            }
        }

        /// <summary>
        /// Reads the version 4.0 binary layout in two passes. The first pass reads the index of
        /// offsets and alias names; the second seeks to each offset for the description and part
        /// count.
        /// </summary>
        private void ImportAllComponentInfoV40(List<SchDataComponentInfo> componentInfoList)
        {
            using (var serializer = new SchDataSerializerBinary(libraryFilePath, 0))
            {
                // check header tag
                string header = string.Empty;
                serializer.Import_String(ref header, "HEADER");
                // A header that does not match leaves the list empty, because ReadAllComponentInfo
                // cleared it before this call.
                if(!string.Equals(header, "Cylelor for Windows - Schematic Library Editor Binary File Version 1.2 - 2.0", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                string tempString = string.Empty;
                int tempInt = 0;

                // skip reading weight.
                serializer.Import_LongInt(ref tempInt, "Weight");

                serializer.Import_DynamicString(ref tempString, "Organisation");
                serializer.Import_DynamicString(ref tempString, "Address1");
                serializer.Import_DynamicString(ref tempString, "Address2");
                serializer.Import_DynamicString(ref tempString, "Address3");
                serializer.Import_DynamicString(ref tempString, "Address4");
                serializer.Import_DynamicString(ref tempString, "Title");
                serializer.Import_DynamicString(ref tempString, "DocNum");
                serializer.Import_DynamicString(ref tempString, "Revision");
                serializer.Import_ShortInt(ref tempInt, "SheetNum");
                serializer.Import_ShortInt(ref tempInt, "SheetCount");

                SchDataImporterExporterUtils.ImportFontTableV40(serializer);

                int componentCount = 0;
                // Unlike the version 5.0 reader, this count is read as a short integer.
                serializer.Import_ShortInt(ref componentCount, "ComponentCount");
                for(int i = 0; i < componentCount; i++)
                {
                    string componentName = string.Empty;
                    int nextComponentOffset = 0;
                    serializer.Import_LongInt(ref nextComponentOffset, "FilePosition");
                    int aliasCount = 0;
                    serializer.Import_ShortInt(ref aliasCount, "AliasCount");
                    // Alias numbering starts at 1. The first alias name becomes the component name
                    // for it and every later alias. A component with zero aliases gets no entry.
                    for(int j = 1; j <= aliasCount; j++)
                    {
                        string aliasName = string.Empty;
                        serializer.Import_String(ref aliasName, "Alias" + j.ToString());
                        if(j == 1)
                        {
                            componentName = aliasName;
                        }

                        // create component entry
                        var compInfo = new SchDataComponentInfo(multiPartNamingMethod);
                        componentInfoList.Add(compInfo);

                        // All aliases of one component share its file offset, so the second pass
                        // reads the same record once per alias.
                        compInfo.Offset = nextComponentOffset;
                        compInfo.ComponentName = componentName;
                        compInfo.AliasName = aliasName;
                    }
                }

                // The second pass starts only after the whole index has been read, because the
                // records it reads sit at the stored offsets.
                foreach (var compInfo in componentInfoList)
                {
                    var dummy = string.Empty;

                    // Each read starts at the entry's own offset, so what earlier entries read
                    // does not affect it.
                    serializer.Seek(compInfo.Offset);

                    // skip reading library path.
                    serializer.Import_String(ref dummy, "LibraryPath");

                    string description = string.Empty;
                    serializer.Import_String(ref description, "ComponentDescription");
                    compInfo.Description = description;

                    // skip reading footprints, names and descriptions count is 4
                    for(int j = 0; j < 4; j++)
                    {
                        serializer.Import_String(ref dummy, "Footprint" + j.ToString());
                    }

                    // skip reading library fields, "URL" & "Datasheet Location" & 5 reserved fields -
                    // total field count is 8 fields
                    for(int j = 0; j < 8; j++)
                    {
                        serializer.Import_String(ref dummy, "LibraryField" + j.ToString());
                    }

                    serializer.Import_String(ref dummy, "Designator");

                    // skip SheetPartFileName
                    serializer.Import_String(ref dummy, "SheetPartFileName");

                    // read and construct component part count.
                    // The part count read from file represents the actual part count -1
                    // (ie; a single part is stored as 0) as a single part component must have a
                    // part count of 1, 2 part component must have a part count of 2 etc -
                    // so add one to the part count You have to add one to the part count because
                    // everywhere in the code there is an assumption that part count==1 if there
                    // is only one part.
                    int partCount = 0;
                    serializer.Import_ShortInt(ref partCount, "PartCount");
                    // Example: a stored 0 becomes a part count of 1, and a stored 1 becomes 2.
                    compInfo.PartCount = partCount + 1;
                }
            }
        }
    }
}
