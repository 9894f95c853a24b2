/*
 * Reads a version 5.0 schematic library in full, giving each component its parameter text in
 * addition to the basic index data. ReadAllComponentFullInfo runs the base reader, which clears
 * the list and calls the override below for version 5.0 files. The override walks the streams
 * starting at "Data". From each stream it reads one component record, then the following records
 * up to a NoInstruction terminator. Each component yields one entry, plus one entry per alias that
 * copies the component's fields and parameters. The full-load flag is set once that import
 * finishes.
 */
using System.Collections.Generic;
using System.Text;

using Melnotro.Sch.DataModel.FileFormats;
using Melnotro.Sch.DataModel.ImportExport.Types;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Serialization;

using RT_SchDataModel;

using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport
{
    public class SchDataImporterComponentFullInfo : SchDataImporterComponentInfo, ILibCompFullInfoReader
    {
        /// <summary>
        /// Becomes true after a version 5.0 import, even when no "Data" stream is found. Nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool isSupportFullLoad;

        public SchDataImporterComponentFullInfo(string libraryFilePath, int multiPartNamingMethod)
            : base(libraryFilePath, multiPartNamingMethod)
        {
            // Empty
        }

        #region ILibCompFullInfoReader

        /// <summary>
        /// Returns null when the index is out of range or when the stored entry does not implement
        /// IComponentFullInfo.
        /// </summary>
        public IComponentFullInfo GetState_ComponentFullInfo(int argI)
        {
            return GetState_ComponentInfo(argI) as IComponentFullInfo;
        }

        public bool IsSupportFullLoad()
        {
            return isSupportFullLoad;
        }

        public void ReadAllComponentFullInfo()
        {
            ReadAllComponentInfo();
        }

        #endregion

        protected override void ImportAllComponentInfoV50(List<SchDataComponentInfo> componentInfoList)
        {
            var libraryFilePath = GetState_FileName();
            // One component object and one parameter object are reused for every stream; each
            // import overwrites their previous contents.
            var schematicComponent = new SchDataComponent((ISch_BasicContainer) null, TObjectId.eSchComponent);
            var schematicParameter = new SchDataParameter(null, TObjectId.eParameter);
            var fileFormat = new FileFormatV5();
            using(var serializer = new SchDataSerializerParam(libraryFilePath, 0))
            {
                if (serializer.FindFirstStream("Data"))
                {
                    try
                    {
                        do
                        {
                            // read RECORD instruction
                            byte instruction = (byte) SchDataInstruction.NoInstruction;
                            // The leading record instruction is read and not checked.
                            serializer.Import_Instruction(ref instruction, "RECORD");

                            // get component
                            fileFormat.ImportFromFile(serializer, schematicComponent);

                            // create component entry
                            var component = new SchDataComponentFullInfo(MultiPartNamingMethod);
                            componentInfoList.Add(component);

                            component.ComponentName = schematicComponent.GetLibReference();
                            component.PartCount = schematicComponent.GetPartCount();
                            component.Description = schematicComponent.GetComponentDescription();

                            // don't set a real alias name, because full info class doesn't support it anyway
                            component.AliasName = schematicComponent.GetLibReference();

                            // get parameters
                            var parameters = new StringBuilder();
                            // Both strings hold name=value pairs separated by '\r'. Example:
                            // parameters Value="10k" (shown) and Tolerance="5%" (hidden) give
                            // "Value=10k\rTolerance=5%" and "Value=True\rTolerance=False".
                            var parametersVisibility = new StringBuilder();
                            serializer.Import_Instruction(ref instruction, "RECORD");
                            const char parametersSeparator = '\r';
                            // Reads records until NoInstruction. Only Parameter records are
                            // imported; for any other instruction, just the next instruction is
                            // read.
                            while(instruction != (byte) SchDataInstruction.NoInstruction)
                            {
                                if (instruction == (byte) SchDataInstruction.Parameter)
                                {
                                    fileFormat.ImportFromFile(serializer, schematicParameter);

                                    parameters.Append(schematicParameter.GetName());
                                    parameters.Append('=');
                                    parameters.Append(schematicParameter.GetText());
                                    parameters.Append(parametersSeparator);

                                    parametersVisibility.Append(schematicParameter.GetName());
                                    parametersVisibility.Append('=');
                                    parametersVisibility.Append(!schematicParameter.GetIsHidden());
                                    parametersVisibility.Append(parametersSeparator);
                                }
                                serializer.Import_Instruction(ref instruction, "RECORD");
                            }

                            // Removes the trailing separator; with no parameters both strings stay
                            // empty.
                            if(parameters.Length > 0)
                            {
                                parameters.Length--; // discard last parameters separator
                            }
                            if (parametersVisibility.Length > 0)
                            {
                                parametersVisibility.Length--; // discard last parameters separator
                            }

                            component.Parameters = parameters.ToString();
                            component.ParametersVisibility = parametersVisibility.ToString();

                            // create aliases entries
                            var aliases = schematicComponent.GetAliasList();
                            // Alias entries copy the component's name, part count, description and
                            // both parameter strings, and take their alias name from the alias
                            // list.
                            for(int i = 0, count = aliases.GetCount(); i < count; i++)
                            {
                                var alias = new SchDataComponentFullInfo(MultiPartNamingMethod);
                                componentInfoList.Add(alias);

                                alias.PartCount = component.PartCount;
                                alias.ComponentName = component.ComponentName;
                                alias.Description = component.Description;
                                alias.AliasName = aliases.GetValue(i);
                                alias.Parameters = component.Parameters;
                                alias.ParametersVisibility = component.ParametersVisibility;
                            }
                        } while (serializer.FindNextStream());
                    }
                    finally
                    {
                        // The stream search is closed and the "Data" stream ended even when
                        // reading throws.
                        serializer.FindCloseStream();
                        // close 'Data' stream
                        serializer.EndStream();
                    }
                }
            }

            isSupportFullLoad = true;
        }
    }
}
