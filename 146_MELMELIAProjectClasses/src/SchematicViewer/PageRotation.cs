/*
 * Pairs a page number with a rotation, stored as XML attributes, and compares instances by value
 * on both numbers.
 */
using System;
using System.Xml.Serialization;
namespace MELMELIA.ProjectClasses.SchematicViewer
{
	public class PageRotation: IEquatable<PageRotation>
	{
		[XmlAttribute] public int Page { get; set; }
		[XmlAttribute] public int Rotation { get; set; }

		public bool Equals(PageRotation other)
		{
			if (other == null)
			{
				return false;
			}
			return Page == other.Page && Rotation == other.Rotation;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as PageRotation);
		}

		public override int GetHashCode()
		{
			// Hashing only Page stays consistent with Equals, since equal objects share a page;
			// the same page with different rotations hashes alike but compares unequal.
			return Page.GetHashCode();
		}

		public override string ToString()
		{
			return $"Page {Page}: {Rotation}";
		}
	}
}
