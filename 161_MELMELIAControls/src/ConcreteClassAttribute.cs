/*
 * Names the concrete type to create for the class it marks. Abstract, interface and open generic
 * types are rejected when the attribute is constructed.
 */
using System;

namespace MELMELIA.Controls;

[AttributeUsage( AttributeTargets.Class )]
public sealed class ConcreteClassAttribute : Attribute
{
	public Type ConcreteType { get; }

	public ConcreteClassAttribute( Type type )
	{
		if( type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition )
		{
			throw new ArgumentException( $"{nameof( ConcreteType )} must be concrete" );
		}

		ConcreteType = type;
	}
}
