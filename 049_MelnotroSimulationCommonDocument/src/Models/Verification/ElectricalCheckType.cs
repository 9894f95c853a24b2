/*
 * Lists electrical check categories with resource-keyed display names. Numbering starts at Unknown
 * = 0, so DuplicateDesignators is 1 and GlobalParamErrors is 3, unlike 0 and 9 in MessageGroup.
 */
using System.ComponentModel.DataAnnotations;

using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
  public enum ElectricalCheckType
  {
    [Display(Name = "Verification_ElectricalCheckType_Unknown", ResourceType = typeof(Resources))]
    Unknown,

    [Display(Name = "Verification_ElectricalCheckType_DuplicateDesignators", ResourceType = typeof(Resources))]
    DuplicateDesignators,

    [Display(Name = "Verification_ElectricalCheckType_NoReferenceNode", ResourceType = typeof(Resources))]
    NoReferenceNode,

    [Display(Name = "Verification_ElectricalCheckType_GlobalParamErrors", ResourceType = typeof(Resources))]
    GlobalParamErrors
  }
}
