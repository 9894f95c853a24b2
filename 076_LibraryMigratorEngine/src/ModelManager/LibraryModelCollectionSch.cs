/*
 * Loads a schematic symbol library, lists each component under its library reference and every
 * alias, and builds Symbol models that also carry the component's SIM implementations.
 * InitializeData exports the file if needed, creates and loads the library and reads its
 * components; on failure the library is destroyed and the exception rethrown. CreateModel walks
 * each component's first-level implementations and, for each SIM one, that implementation's
 * first-level parameters. FinalizeData clears the items and then destroys the library, whose
 * component objects the items and models reference.
 */
namespace LibraryMigrator.Engine.ModelManager
{
    using System.Collections.Generic;
    using System.IO;
    using System;
    using Contracts;
    using Helpers;
    using Types;
    using Rt_Schematic;

    public class LibraryModelCollectionSch : LibraryModelCollectionBase
    {
        private ISch_Lib schLibrary;

        public LibraryModelCollectionSch(string baseDirectory) : base(baseDirectory)
        {
        }

        public override ModelLibraryType GetCollectionType()
        {
            return ModelLibraryType.Sch;
        }

        /// <summary>
        /// Returns false without creating a library when the exported path does not exist.
        /// </summary>
        public override bool InitializeData(string libraryFilePath)
        {
            string newLibraryFilePath = ExportVFSFile(libraryFilePath);

            if (!File.Exists(newLibraryFilePath))
            {
                return false;
            }
            this.schLibrary = SCH.GlobalVars.SchServer.CreateSchLibraryWrapped();
            try
            {
                this.schLibrary.LoadFromFile(newLibraryFilePath);
                ReadComponentsFromLibrary(this.schLibrary);
            }
            catch
            {
                SCH.GlobalVars.SchServer.DestroySchLibrary(ref this.schLibrary);
                throw;
            }

            return true;
        }

        public override void FinalizeData()
        {
            base.FinalizeData();
            if (schLibrary != null)
            {
                SCH.GlobalVars.SchServer.DestroySchLibrary(ref this.schLibrary);
            }
        }

        /// <summary>
        /// Returns null for an entity that is not an ISch_Component.
        /// </summary>
        protected override LibraryModel CreateModel(string name, object entity)
        {
            ISch_Component component = entity as ISch_Component;

			if (component == null)
			{
				return null;
			}
            // Empty when the component has no comment object of type ISch_Comment; the designator
            // below is left null in the same case.
            string comment = (component.GetState_SchComment() as ISch_Comment)?.GetState_Text() ?? string.Empty;

            // The hash is taken with both flags false, while LibraryModel.ServerHash recomputes it
            // from the same component with both flags true.
            string hash = component.GetFullHash(false, false);

            LibraryModel model = new LibraryModel(ModelType.Symbol, name, comment, component.GetState_ComponentDescription(), hash, component)
            {
                HasConfiguredPinMapping = component.HasConfiguredPinMapping(),
                Designator = (component.GetState_SchDesignator() as ISch_Designator)?.GetState_Text(),
            };

            ISch_Iterator iterator = ((ISch_BasicContainer)component).SchIterator_Create();
            try
            {
                // Only implementation objects directly under the component are visited.
                TObjectSet objectSet = new TObjectSet(new TObjectId[] { TObjectId.eImplementation });
                iterator.AddFilter_ObjectSet(ref objectSet);
                iterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);

                ISch_Implementation implementation = iterator.FirstSchObject() as ISch_Implementation;
                while (implementation != null)
                {
                    // Implementations of any other model type are not copied into the model.
                    if (implementation.GetState_ModelType().IsSameText("SIM"))
                    {
                        SimulationModelData data = new SimulationModelData()
                        {
                            Description = implementation.GetState_Description(),
                            PortMap = implementation.GetState_MapAsString(),
                        };

                        ISch_Iterator parameterIterator = implementation.SchIterator_Create();
                        try
                        {
                            TObjectSet objectSetParameter = new TObjectSet(new TObjectId[] { TObjectId.eParameter });
                            parameterIterator.AddFilter_ObjectSet(ref objectSetParameter);
                            parameterIterator.SetState_IterationDepth(TIterationDepth.eIterateFirstLevel);

                            ISch_Parameter parameter = parameterIterator.FirstSchObject() as ISch_Parameter;
                            while (parameter != null)
                            {
                                string parameterName = parameter.GetState_Name();
                                string value = parameter.GetState_Text();

                                // The five known parameter names fill dedicated fields, and if one
                                // of them repeats, the last value wins. Any other name is appended
                                // to Parameters in iteration order, so duplicates are kept.
                                if (parameterName.IsSameText("Netlist"))
                                {
                                    data.Netlist = value;
                                }
                                else if (parameterName.IsSameText("Kind"))
                                {
                                    data.Kind = value;
                                }
                                else if (parameterName.IsSameText("SubKind"))
                                {
                                    data.SubKind = value;
                                }
                                else if (parameterName.IsSameText("Spice Prefix"))
                                {
                                    data.SpicePrefix = value;
                                }
                                else if (parameterName.IsSameText("Excluded Parts"))
                                {
                                    data.ExcludedParts = value;
                                }
                                else
                                {
                                    KeyValuePair<string, string> keyValue = new KeyValuePair<string, string>(parameterName, value);
                                    data.Parameters.Add(keyValue);
                                }
                                parameter = parameterIterator.NextSchObject() as ISch_Parameter;
                            }
                        }
                        finally
                        {
                            // Destroyed in finally on the implementation that created it, before
                            // the component destroys the outer iterator.
                            implementation.SchIterator_Destroy(ref parameterIterator);
                        }

                        // One entry per SIM implementation, so a component with two SIM
                        // implementations gives a model with two entries.
                        ModelImplementation modelImplementation = new ModelImplementation()
                        {
                            Name = implementation.GetState_ModelName(),
                            Type = "SIM",
                            Data = data
                        };
                        model.ImplementationList.Add(modelImplementation);
                    }

                    implementation = iterator.NextSchObject() as ISch_Implementation;
                }

            }
            finally
            {
                component.SchIterator_Destroy(ref iterator);
            }
            return model;
        }

        private void ReadComponentsFromLibrary(ISch_Lib library)
        {
            try
            {
                ISch_Iterator iterator = library.SchLibIterator_Create();
                try
                {
                    TObjectSet objectSet = new TObjectSet(new TObjectId[] { TObjectId.eSchComponent });
                    iterator.AddFilter_ObjectSet(ref objectSet);

                    ISch_Component component = iterator.FirstSchObject() as ISch_Component;
                    while (component != null)
                    {
                        string name = component.GetState_LibReference();
                        // Each component is registered under its library reference and then under
                        // each alias, all pointing to the same component object, so each name
                        // later yields its own model with the same hash. A name already taken by
                        // an earlier component or alias is skipped.
                        AddNewItem(name, component, true);

                        for (int i = 0; i < component.GetState_AliasCount(); i++)
                        {
                            string aliasName = component.GetState_AliasAt(i);
                            AddNewItem(aliasName, component, true);
                        }

                        component = iterator.NextSchObject() as ISch_Component;
                    }
                }
                finally
                {
                    library.SchIterator_Destroy(ref iterator);
                }
            }
            catch
            {
                // Clearing on any failure keeps a partly read library from leaving entries behind.
                ClearItems();
                throw;
            }
        }
    }
}
