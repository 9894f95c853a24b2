/*
 * Adds properties to an existing type. ExtendedTypeId names the type being extended, Id identifies
 * the extension itself, and Properties holds the added property metadata with a back-reference to
 * this extension.
 */
using System;
using Melnotro.Infrastructure.Data;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class TypeExtensionMetadata : ObservableObject
	{
		#region Backing store

		private Guid extendedTypeId;

		#endregion

		#region Constructor

		public TypeExtensionMetadata(Guid id)
		{
			Id = id;
			Properties = new TypeExtensionPropertyCollection(this);
		}
        #endregion

		#region Properties

		public Guid Id { get; }

		public Guid ExtendedTypeId
		{
			get { return extendedTypeId; }
			set { SetAndNotify(ref extendedTypeId, value); }
		}

		public TypeExtensionPropertyCollection Properties { get; }

		#endregion
	}
}
