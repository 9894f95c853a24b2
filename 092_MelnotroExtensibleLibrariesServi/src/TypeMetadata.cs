/*
 * Describes one extensible type: a fixed Guid id, a base type id, a name, localized labels, an
 * abstract flag and a default ordering, plus the properties it declares. Properties is created in
 * the constructor with a back-reference to this type, while callers fill the two display-name
 * lists.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class TypeMetadata : ObservableObject
	{
		#region Backing store

		private Guid baseTypeId;

		private bool isAbstract;

		private string typeName;

		private LString displayName;

		private LString description;

		private int defaultOrdering;
        #endregion

		#region Properties

		/// <summary>
		/// Both lists exist from construction and are get-only, so callers change their contents
		/// but never replace the lists.
		/// </summary>
		public ObservableList<string> ShortDisplayNameProperties { get; } = new ObservableList<string>();

        public ObservableList<string> DisplayNameProperties { get; } = new ObservableList<string>();

        #endregion

        #region Constructor

        public TypeMetadata(Guid id)
		{
			Id = id;
			Properties = new TypePropertyCollection(this);
		}
		#endregion

		#region Properties

		public Guid Id { get; }

		public Guid BaseTypeId
		{
			get { return baseTypeId; }
			set { SetAndNotify(ref baseTypeId, value); }
		}

		public bool IsAbstract
		{
			get { return isAbstract; }
			set { SetAndNotify(ref isAbstract, value); }
		}

		public string TypeName
		{
			get { return typeName; }
			set { SetAndNotify(ref typeName, value); }
		}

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

		public TypePropertyCollection Properties { get; }

		#endregion
	}
}
