/*
 * Extends the inherited parameter-definition set with four general columns and with one group of
 * manufacturer and supplier columns per solution slot. The slot count comes from the manager's
 * options, so the options must be final before the schema is transformed.
 */
using System;
using System.Collections.Generic;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class ActiveBomParameterDefinitionsTransform : ParameterDefinitionsTransform
    {
        /// <summary>
        /// Read only for its Options, which decide how many solution slots get parameter
        /// definitions.
        /// </summary>
        private readonly IActiveBomManager manager;

        public static IBomSchemaTransform Manager(IActiveBomManager manager) =>
            new ActiveBomParameterDefinitionsTransform(manager);

        private ActiveBomParameterDefinitionsTransform(IActiveBomManager manager)
        {
            this.manager = manager;
        }

        protected override void AddGeneralParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions)
        {
            base.AddGeneralParameterDefinitions(definitions);

            // The base definitions are added first, so these four columns come after the inherited
            // general ones.
            definitions.AddDefinition("ItemType", BomParameterType.String);
            definitions.AddDefinition("TargetPrice", BomParameterType.Numeric);
            definitions.AddDefinition("Note", BomParameterType.String);
            // Natural comparison sorts "Line #" values with embedded numbers by numeric value
            // rather than character by character.
            definitions.AddDefinition("Line #", BomParameterType.String, comparer: BomParameterStrValueComparer.Natural);
        }

        protected override void AddSolutionParameterDefinitions(Dictionary<string, IBomParameterDefinition> definitions)
        {
            // Slot count is SolutionsPerItem times SuppliersPerSolution, with 0 suppliers counted
            // as 1. For example, 2 solutions and 3 suppliers give 6 slots, and 2 solutions and 0
            // suppliers give 2 slots with manufacturer columns only.
            for(int i = 0; i < manager.Options.SolutionsPerItem * Math.Max(1, manager.Options.SuppliersPerSolution); ++i)
            {
                AddManufacturerParameterDefinitions(definitions, i);
                if(manager.Options.SuppliersPerSolution != 0)
                {
                    AddSupplierParameterDefinitions(definitions, i);
                }
            }
        }
    }
}
