/*
 * Holds two sets of schematic object types that other code checks membership against. The second
 * set starts as a copy of the first with five more types added, so at initialization it is a
 * superset.
 */
using System.Collections.Generic;
using Rt_Schematic;

namespace Melnotro.Sch.Base.Utils
{
    public static class ModelConsts
    {
        /// <summary>
        /// The field is readonly, but the set itself is not, so any Add or Remove by a caller
        /// changes it for every user. Listing a type twice in the initializer would not throw;
        /// HashSet.Add just returns false.
        /// </summary>
        public static readonly HashSet<TObjectId> IgnoredObjectsTypes = new HashSet<TObjectId>
        {
            TObjectId.Unknown,
            TObjectId.Arc,
            TObjectId.Container,
            TObjectId.FileLink,
            TObjectId.ImplementationList,
            TObjectId.ImplementationISignal,
            TObjectId.Bezier,
            TObjectId.DocumentSheetSymbol,
            TObjectId.DocumentSheetDrawing,
            TObjectId.DocumentSheetSymbolEntry,
            TObjectId.SheetEntry, TObjectId.Sheet,
            TObjectId.InterfaceSheetSymbolModifier,
            TObjectId.LibraryDescription,
            TObjectId.LibraryParameter,
            TObjectId.LibrarySchematic,
            TObjectId.CompileMask,
            TObjectId.ParameterSet,
            TObjectId.ParameterSetDisplayParameters,
            TObjectId.RuleParameterSetTimingClocks,
            TObjectId.RuleParameterSetTimingSequential,
            TObjectId.RuleParameterSetTimingArrivalSetupHold,
            TObjectId.RuleParameterSetTimingEnableDisable,
            TObjectId.RuleParameterSetTimingExceptions,
            TObjectId.DifferentialGroupRuleParameterSet,
            TObjectId.RuleParameterSetStateDescriptions,
            TObjectId.RuleParameterSetThermal,
            TObjectId.ReferenceIdentifier,
            TObjectId.SelectionMemory,
            TObjectId.Rule,
            TObjectId.Ruleset,
            TObjectId.RuleForGlobalOptionRefDesDensity,
            TObjectId.RuleForGlobalOptionMaxVoltage,
            TObjectId.RuleForGlobalOptionMaxCurrent,
            TObjectId.RuleForGlobalOptionCurrentDensity,
            TObjectId.RuleScopeTellOptionDifferentialSchematic,
            TObjectId.RuleScopeTellOptionClockSchematic,
            TObjectId.RuleScopeTellOptionDeviceSet,
            TObjectId.RuleForSchematicMinimumSeverityLevel,
        };

        /// <summary>
        /// Copied from IgnoredObjectsTypes at initialization, so later changes to that set do not
        /// carry over. Static fields initialize in textual order, so this declaration must stay
        /// below IgnoredObjectsTypes; otherwise the copy constructor would receive null and throw.
        /// </summary>
        public static readonly HashSet<TObjectId> IgnoredGenerationIdObjectsTypes = new HashSet<TObjectId>(IgnoredObjectsTypes)
        {
            TObjectId.Polygon,
            TObjectId.BusEntry,
            TObjectId.DisplayPair,
            TObjectId.Event,
            TObjectId.ParameterFilter,
        };
    }
}
