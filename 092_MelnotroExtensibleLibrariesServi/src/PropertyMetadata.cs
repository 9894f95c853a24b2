/*
 * Describes one property: its fixed id, localized labels, CLR type, flags, optional extensible
 * type id, dimensional settings, limits and default value. Only Id is fixed at construction. Every
 * other setting is mutable and written through the base class's SetAndNotify. EnumValues is a list
 * created with the object that cannot be replaced.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Data.Dimensional;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class PropertyMetadata : ObservableObject
	{
		#region Backing store

		private LString displayName;

		private LString description;

		private int defaultOrdering;

		private Type propertyType;

		private bool isEnum;

		private bool isOptional;

		private bool isCollection;

		private bool isSet;

		private bool isReadOnly;

		private bool allowFreeText;

		/// <summary>
		/// Nullable, so a property can exist without any extensible type id; nothing here ties it
		/// to IsEnum or PropertyType.
		/// </summary>
		private Guid? extensibleTypeId;

		/// <summary>
		/// Dimension, MinValue and MaxValue are nullable and set independently. Nothing in this
		/// class compares MinValue with MaxValue or checks either against Dimension.
		/// </summary>
		private Dimension? dimension;

		private DimUnitPreferences dimUnitPreferences;

		private DimValue? minValue;

		private DimValue? maxValue;

		/// <summary>
		/// Typed as object so any kind of value fits; nothing here checks it against PropertyType.
		/// </summary>
		private object defaultValue;
		#endregion

		#region Constructor

		public PropertyMetadata(PropertyId id)
		{
			Id = id;
		}

		#endregion

		#region Properties

		public PropertyId Id { get; }

		public LString DisplayName
		{
			get { return displayName; }
			set { SetAndNotify(ref displayName, value); }
		}

		public LString Description
		{
			get { return description; }
			set { SetAndNotify(ref description, value); }
		}

		public int DefaultOrdering
		{
			get { return defaultOrdering; }
			set { SetAndNotify(ref defaultOrdering, value); }
		}

		public Type PropertyType
		{
			get { return propertyType; }
			set { SetAndNotify(ref propertyType, value); }
		}

		public bool IsEnum
		{
			get { return isEnum; }
			set { SetAndNotify(ref isEnum, value); }
		}

		public bool IsOptional
		{
			get { return isOptional; }
			set { SetAndNotify(ref isOptional, value); }
		}

		public bool IsCollection
		{
			get { return isCollection; }
			set { SetAndNotify(ref isCollection, value); }
		}

		public bool IsSet
		{
			get { return isSet; }
			set { SetAndNotify(ref isSet, value); }
		}

		public bool IsReadOnly
		{
			get { return isReadOnly; }
			set { SetAndNotify(ref isReadOnly, value); }
		}

		public bool AllowFreeText
		{
			get { return allowFreeText; }
			set { SetAndNotify(ref allowFreeText, value); }
		}

		public Guid? ExtensibleTypeId
		{
			get { return extensibleTypeId; }
			set { SetAndNotify(ref extensibleTypeId, value); }
		}

		public Dimension? Dimension
		{
			get { return dimension; }
			set { SetAndNotify(ref dimension, value); }
		}

		public DimUnitPreferences DimUnitPreferences
		{
			get { return dimUnitPreferences; }
			set { SetAndNotify(ref dimUnitPreferences, value); }
		}

		public DimValue? MinValue
		{
			get { return minValue; }
			set { SetAndNotify(ref minValue, value); }
		}

		public DimValue? MaxValue
		{
			get { return maxValue; }
			set { SetAndNotify(ref maxValue, value); }
		}

		public object DefaultValue
		{
			get { return defaultValue; }
			set { SetAndNotify(ref defaultValue, value); }
		}

		/// <summary>
		/// Get-only and created with the object, so callers change the list's contents but never
		/// swap the list itself.
		/// </summary>
		public ObservableList<EnumValue> EnumValues { get; } = new ObservableList<EnumValue>();

		#endregion
	}
}
