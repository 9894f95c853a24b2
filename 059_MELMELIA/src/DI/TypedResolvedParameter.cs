/*
 * Builds Autofac ResolvedParameters that fill constructor parameters by exact declared type. One
 * overload takes a factory over the component context; the other resolves TInstance for a
 * parameter declared as TBase.
 */
using Autofac;
using Autofac.Core;
using System;
using System.Reflection;

namespace MELMELIA.DI
{
  public static class TypedResolvedParameter
  {
    public static ResolvedParameter Get<T>( Func<IComponentContext,T> factory )
    {
      // The match is exact equality, so a parameter declared as a base type or interface of T does
      // not match.
      bool parameterMatchPredicate (ParameterInfo pi, IComponentContext c) => 
        pi.ParameterType == typeof(T);

      object valueAccessor ( ParameterInfo pi, IComponentContext c ) => 
        factory( c );

      return new ResolvedParameter( parameterMatchPredicate,
                                    valueAccessor );
    }

    public static ResolvedParameter Get<TBase, TInstance>()
    {
      bool parameterMatchPredicate( ParameterInfo pi, IComponentContext c ) => 
        pi.ParameterType == typeof( TBase );

      object valueAccessor( ParameterInfo pi, IComponentContext c ) => 
        c.Resolve<TInstance>();

      return new ResolvedParameter( parameterMatchPredicate,
                                    valueAccessor );

    }
  }
}
