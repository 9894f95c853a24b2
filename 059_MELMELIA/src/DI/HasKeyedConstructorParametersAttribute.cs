using System;

namespace MELMELIA.DI
{
  /// <summary>
  /// This attribute is used to mark a class as containing constructors with parameters marked with the 
  /// <see cref="Autofac.Features.AttributeFilters.KeyFilterAttribute"/>. 
  /// 
  /// When building the container, there appears to be some sort of caching mechanism that means that
  /// MELMELIA scope names are not properly checked when resolving types marked with 'KeyFilterAttribute'
  /// attributes unless this attribute is used.
  /// 
  /// This class should be applied to any class that also has a constructor parameter with a 
  /// 'KeyFilter' attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class HasKeyedConstructorParametersAttribute : Attribute
  {
  }
}
