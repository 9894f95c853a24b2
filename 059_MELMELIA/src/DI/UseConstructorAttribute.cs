using System;

namespace MELMELIA.DI
{
  /// <summary>
  /// Adds a hint to Autofac regarding a constructor that should be invoked for
  /// dependency injection.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public class UseConstructorAttribute : Attribute
  {
    /// <summary>
    /// Parameter types of the constructor to choose, in declaration order.
    /// </summary>
    public readonly Type[] Signature;

    public UseConstructorAttribute( params Type[] signature )
    {
      Signature = signature;
    }
  }
}
