/*
 * Abstract path check returning pass or fail plus an error message.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
  public abstract class PathValidation
  {
    public abstract bool Validate(string path, out string errorMessage);
  }
}
