/*
 * Chooses between loading and saving parameters; Load is 0, the default.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
  public enum ParamSaveLoadType
  {
    Load,
    Save
  }
}
