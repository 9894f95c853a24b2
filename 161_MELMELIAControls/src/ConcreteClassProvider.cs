using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MELMELIA.Reflection;

namespace MELMELIA.Controls;

/// <summary>
/// <para>
/// Maps abstract classes to a concrete implementation that can then be instantiated.
/// This provides support for "virtual constructors".
/// </para>
/// <para>
/// Apply <see cref="ConcreteClassAttribute"/> to the abstract class to specify the concrete type.
/// Set this provider on the abstract class with a global call like this:<br />
/// <c>TypeDescriptor.AddProvider( new ConcreteClassProvider(), typeof( AbstractDataProvider ) );</c>
/// </para>
/// </summary>
/// <remarks>This class introduces the concept of <i>virtual constructors</i>.</remarks>
public class ConcreteClassProvider : TypeDescriptionProvider
{
	private Type? m_abstractType;
	private Type? m_concreteType;

	/// <summary>
	/// Falls back to the Form description provider for every type other than the mapped one.
	/// </summary>
	public ConcreteClassProvider() : base( TypeDescriptor.GetProvider( typeof( System.Windows.Forms.Form ) ) )
	{
	}

	public override Type GetReflectionType(
		Type objectType,
		object? instance )
	{
		// The mapping is resolved once, from the first type queried, and cached for the life of
		// the provider. Register one instance per abstract type.
		EnsureTypes( objectType );

		if( objectType == m_abstractType )
		{
			// The designer reflects over the concrete type, which lets it open forms derived from
			// the abstract class.
			return m_concreteType!;
		}

		return base.GetReflectionType( objectType, instance );
	}

	public override object CreateInstance(
		IServiceProvider? provider,
		Type objectType,
		Type[] argTypes,
		object[] args )
	{
		EnsureTypes( objectType );

		if( objectType == m_abstractType )
		{
			objectType = m_concreteType!;
		}

		return base.CreateInstance( provider, objectType, argTypes, args );
	}

	private void EnsureTypes( Type objectType )
	{
		if( m_abstractType is null )
		{
			foreach( var type in objectType.Hierarchy() )
			{
				// The walk stops at object, which never carries the attribute.
				if( type == typeof( object ) )
				{
					break;
				}

				var attribute = type.GetCustomAttributes( false )
					.Cast<Attribute>()
					.Where( a => a.GetType().FullName == typeof( ConcreteClassAttribute ).FullName )

					// Get the first attribute with this name, which may or may not be the correct type
					// This allows a project to define their own supporting attribute with the same name in
					// another assembly
					.FirstOrDefault();

				if( attribute is not null )
				{
					try
					{
						var attrtype = attribute.GetType();
						// The type is read through reflection by property name because the
						// matching attribute may be a different class from another assembly.
						var prop = attrtype.GetProperty( nameof( ConcreteClassAttribute.ConcreteType ) );
						var meth = prop!.GetGetMethod();
						m_concreteType = (Type) meth!.Invoke( attribute, Array.Empty<object>() )!;
						m_abstractType = type;
						break;
					}
					catch( Exception ex )
					{
						throw new InvalidOperationException(
							$"Failed to interpret ConcreteClass attribute on {type}: {ex.Message}", ex );
					}
				}
			}

			// A type with no attribute anywhere in its hierarchy is an error rather than a
			// pass-through.
			if( m_abstractType is null )
			{
				throw new InvalidOperationException(
					$"No {nameof( ConcreteClassAttribute )} was found on {objectType} or any of its subtypes." );
			}
		}
	}
}
