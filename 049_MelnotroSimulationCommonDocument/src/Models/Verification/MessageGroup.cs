/*
 * An internal message grouping numbered 0 to 10 in order, with MissingModels set apart at 110.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
  enum MessageGroup
  {
    DuplicateDesignators = 0,
    NoReferenceNode,
    NoDcPathToGround,
    VoltageSourceInductorLoop,
    FloatingNodes,
    UnsupportedModels,
    ModelSyntaxErrors,
    ComponentPinMappingErrors,
    ExcludedComponents,
    GlobalParamErrors,
    Other,

    MissingModels = 110
  }
}
