/*
 * Wraps a PropertyInfo so that reads and writes can go through different declarations of the
 * same-named property in the class hierarchy. The constructor picks a read side and a write side,
 * taking a base-class declaration for whichever half the given property lacks. Name, PropertyType,
 * attributes and DeclaringType all come from the given property, while accessors and
 * GetValue/SetValue go to the chosen halves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Reflection
{
	/// <summary>
	/// Used internally by .Flatten() when it needs to split out properties that
	/// are read and written using different declarations, through inheritance.
	/// </summary>
	/// <seealso cref="System.Reflection.PropertyInfo"/>
	[DebuggerDisplay("{m_primaryProp.PropertyType.FullName} {m_primaryProp.Name}")]
	internal class FlattenedPropertyInfo : PropertyInfo
	{
		private PropertyInfo m_primaryProp;
		/// <summary>
		/// Declaration used for reading, or null when neither this property nor any base one can be
		/// read; CanRead, GetGetMethod and GetValue follow it.
		/// </summary>
		private PropertyInfo m_propRead;
		/// <summary>
		/// Write-side counterpart of m_propRead, driving CanWrite, GetSetMethod and SetValue.
		/// </summary>
		private PropertyInfo m_propWrite;

		internal FlattenedPropertyInfo(PropertyInfo property)
		{
			if (!property.DeclaringType.IsClass)
			{
				throw new ArgumentException(
					"FlattenedPropertyInfo can only be created on classes",
					"property");
			}
			// At least one accessor is required, so whichever half is missing below, the other
			// half's accessor exists for the IsVirtual test.
			if (!property.CanRead && !property.CanWrite)
			{
				throw new ArgumentException(
					"Can't read or write",
					"property");
			}

			m_primaryProp = property;
			if (property.CanRead)
			{
				m_propRead = property;
			}
			else if (property.GetSetMethod(true).IsVirtual)
			{
				// Skip(1) leaves out the declaring type itself, so the search starts at its direct
				// base and takes the nearest base class with a readable property of that name.
				foreach (Type hierarchyType in property.DeclaringType.Hierarchy().Skip(1))
				{
					PropertyInfo hierarchyProperty = hierarchyType.GetProperty(property.Name);
					if (hierarchyProperty != null && hierarchyProperty.CanRead)
					{
						m_propRead = hierarchyProperty;
						break;
					}
				}
			}
			if (property.CanWrite)
			{
				m_propWrite = property;
			}
			else if (property.GetGetMethod(true).IsVirtual)
			{
				foreach (Type hierarchyType in property.DeclaringType.Hierarchy().Skip(1))
				{
					PropertyInfo hierarchyProperty = hierarchyType.GetProperty(property.Name);
					if (hierarchyProperty != null && hierarchyProperty.CanWrite)
					{
						m_propWrite = hierarchyProperty;
						break;
					}
				}
			}
		}

		public override PropertyAttributes Attributes
		{
			get { return m_primaryProp.Attributes; }
		}

		/// <summary>
		/// True when a reader was found anywhere in the hierarchy, so this can be true while the
		/// wrapped property's own CanRead is false.
		/// </summary>
		public override bool CanRead
		{
			get { return m_propRead != null; }
		}

		public override bool CanWrite
		{
			get { return m_propWrite != null; }
		}

		public override MethodInfo[] GetAccessors(bool nonPublic)
		{
			List<MethodInfo> methods = new List<MethodInfo>();
			MethodInfo getMethod = GetGetMethod(nonPublic);
			if (getMethod != null)
				methods.Add(getMethod);
			MethodInfo setMethod = GetSetMethod(nonPublic);
			if (setMethod != null)
				methods.Add(setMethod);
			return methods.ToArray();
		}

		/// <summary>
		/// The getter comes from the read-side declaration, whose DeclaringType may differ from the
		/// one this object reports.
		/// </summary>
		public override MethodInfo GetGetMethod(bool nonPublic)
		{
			if (m_propRead != null)
				return m_propRead.GetGetMethod(nonPublic);

			return null;
		}

		public override ParameterInfo[] GetIndexParameters()
		{
			return m_primaryProp.GetIndexParameters();
		}

		public override MethodInfo GetSetMethod(bool nonPublic)
		{
			if (m_propWrite != null)
				return m_propWrite.GetSetMethod(nonPublic);

			return null;
		}

		public override object GetValue(
			object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
		{
			// Reading fails here when no readable declaration was found.
			if (m_propRead == null)
			{
				throw new ArgumentException();
			}
			return m_propRead.GetValue(obj, invokeAttr, binder, index, culture);
		}

		public override Type PropertyType
		{
			get { return m_primaryProp.PropertyType; }
		}

		public override void SetValue(
			object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
		{
			if (m_propWrite == null)
			{
				throw new ArgumentException();
			}
			m_propWrite.SetValue(obj, value, invokeAttr, binder, index, culture);
		}

		public override Type DeclaringType
		{
			get { return m_primaryProp.DeclaringType; }
		}

		public override object[] GetCustomAttributes(Type attributeType, bool inherit)
		{
			return m_primaryProp.GetCustomAttributes(attributeType, inherit);
		}

		public override object[] GetCustomAttributes(bool inherit)
		{
			return m_primaryProp.GetCustomAttributes(inherit);
		}

		public override bool IsDefined(Type attributeType, bool inherit)
		{
			return m_primaryProp.IsDefined(attributeType, inherit);
		}

		public override string Name
		{
			get { return m_primaryProp.Name; }
		}

		public override Type ReflectedType
		{
			get { return m_primaryProp.ReflectedType; }
		}
	}
}
