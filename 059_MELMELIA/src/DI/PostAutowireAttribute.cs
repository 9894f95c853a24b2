using System;

namespace MELMELIA.DI
{
  /// <summary>
  /// Attribute used to indicate which methods should be called after the object,
  /// supporting <see cref="Autowirer"/> has had all of its properties injected.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class PostAutowireAttribute : Attribute
  {
  }
}
