/*
 * Updates a BOM manager only when it reports that an update is required.
 */
namespace Melnotro.BOM.Export
{
  internal static class Extensions
  {
    public static void UpdateIfRequired(this IBomManager manager)
    {
      if (manager.UpdateRequired)
      {
        manager.Update(false, false);
      }
    }
  }
}
