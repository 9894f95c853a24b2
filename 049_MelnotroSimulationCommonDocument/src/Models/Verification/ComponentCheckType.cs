/*
 * Lists component check categories, each with a Display resource key for its shown name. The
 * values run from 0 to 4, so they do not line up with MessageGroup numbers: MissingModels is 1
 * here but 110 there.
 */
using System.ComponentModel.DataAnnotations;

using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
  public enum ComponentCheckType
  {
    [Display(Name = "Verification_ComponentCheckType_Unknown", ResourceType = typeof(Resources))]
    Unknown,

    [Display(Name = "Verification_ComponentCheckType_MissingModels", ResourceType = typeof(Resources))]
    MissingModels,

    [Display(Name = "Verification_ComponentCheckType_UnsupportedModels", ResourceType = typeof(Resources))]
    UnsupportedModels,

    [Display(Name = "Verification_ComponentCheckType_ModelSyntaxErrors", ResourceType = typeof(Resources))]
    ModelSyntaxErrors,

    [Display(Name = "Verification_ComponentCheckType_ComponentPinMappingErrors", ResourceType = typeof(Resources))]
    ComponentPinMappingErrors
  }
}
