/*
 * Treats a component as generic exactly when its generic template guid is neither null nor empty.
 */
using Melnotro.Sch.Interfaces.Basic;

namespace Melnotro.Sch.DataModel.Objects.Extensions
{
  using RT_SchDataModel;


  public static class SchDataComponentExtension
  {
    public static bool IsGenericComponent(this ISchDataComponent dataComponent)
    {
      string guid = dataComponent.GetGenericComponentTemplateGuid();
      return !string.IsNullOrEmpty(guid);
    }
  }
}
