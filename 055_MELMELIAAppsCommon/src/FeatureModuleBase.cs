using Autofac;

using MELMELIA.Collections;

namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// Base class for all features.  This is what is used to encapsulate a single feature
  /// be that a single tool or some other component.
  /// </summary>
  public abstract class FeatureModuleBase : Module
  {
    ///<summary>A collection of commandline arguments passed to the feature</summary>
    public ArgumentCollection Arguments { get; set; }

    ///<summary>Default constructor</summary>
    protected FeatureModuleBase()
    {
      // Starting with an empty collection means features can read Arguments without checking for
      // null.
      Arguments = ArgumentCollection.Empty;
    }
  }
}
