/*
 * Indexes a container's designator and sheet-number annotations into case-insensitive
 * dictionaries, so a lookup can match either a full hierarchy key or just a component id or file
 * name. The constructor fills all four maps once. The Try methods check the direct map first and
 * fall back to the full-path key. A direct key that occurs more than once is stored as null, and
 * the lookups treat null as absent, so only unambiguous ids resolve without a path.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Model
{
	public class Annotations
	{
		private readonly Melnotro.Sch.Data.Project.Annotation.AnnotationDataContainer sourceContainer;
		/// <summary>
		/// Keyed by the full HierarchyPathWithPartUniqueIds string; a later annotation with the
		/// same key overwrites the earlier one.
		/// </summary>
		private readonly Dictionary<string, Melnotro.Sch.Data.Project.Annotation.DesignatorAnnotationData> designatorAnnotations =
			new Dictionary<string, Melnotro.Sch.Data.Project.Annotation.DesignatorAnnotationData>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, Melnotro.Sch.Data.Project.Annotation.DesignatorAnnotationData> directDesignatorAnnotations =
			new Dictionary<string, Melnotro.Sch.Data.Project.Annotation.DesignatorAnnotationData>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> sheetNumberAnnotations =
			new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, string> directSheetNumberAnnotations =
			new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public Annotations(Melnotro.Sch.Data.Project.Annotation.AnnotationDataContainer sourceContainer)
		{
			this.sourceContainer = sourceContainer;

			foreach (var annotationData in sourceContainer.DesignatorAnnotations)
			{
				// Paths of length 0 or 1 are skipped, so they appear in neither designator map.
				if (annotationData.HierarchyPathWithPartUniqueIds.Length > 1)
				{
					designatorAnnotations[annotationData.HierarchyPathWithPartUniqueIds] = annotationData;

					// Drops the first character, then keeps the text after the last backslash:
					// "\A\B" becomes "A\B", then "B". A path with no further backslash keeps
					// everything after its first character.
					var directKey = annotationData.HierarchyPathWithPartUniqueIds.Substring(1);
					var slashIndex = directKey.LastIndexOf('\\');
					if (slashIndex != -1)
					{
						directKey = directKey.Substring(slashIndex + 1);
					}
					// A repeated last segment sets the entry to null instead of removing it, so a
					// third occurrence still finds the key and the entry stays null.
					if (directDesignatorAnnotations.ContainsKey(directKey))
					{
						directDesignatorAnnotations[directKey] = null;
					}
					else
					{
						directDesignatorAnnotations.Add(directKey, annotationData);
					}
				}
			}

			foreach (var annotationData in sourceContainer.SheetNumberAnnotations)
			{
				if (annotationData.SchematicFileName.Length > 0)
				{
					// Full sheet keys join path and file name with a forward slash, while
					// designator keys use a backslash.
					sheetNumberAnnotations[annotationData.HierarchyPathWithPartUniqueIds + "/" + annotationData.SchematicFileName] = annotationData.SheetNumber;

					if (directSheetNumberAnnotations.ContainsKey(annotationData.SchematicFileName))
					{
						directSheetNumberAnnotations[annotationData.SchematicFileName] = null;
					}
					else
					{
						directSheetNumberAnnotations.Add(annotationData.SchematicFileName, annotationData.SheetNumber);
					}
				}
			}

		}

		public Melnotro.Sch.Data.Project.Annotation.AnnotationDataContainer GetSourceContainer()
		{
			return sourceContainer;
		}

		public bool TryGetDesignatorAnnotation(string logicalDesignator, string componentUniqueId, string uniqueIdsPathString, out string physicalDesignator)
		{
			if (TryGetDesignatorAnnotationData(componentUniqueId, uniqueIdsPathString, out var annotationData))
			{
				physicalDesignator = annotationData.PhysicalDesignator;
				return true;
			}
			else
			{
				// On a miss the caller still gets a usable designator: the logical one it passed
				// in.
				physicalDesignator = logicalDesignator;
				return false;
			}
		}

		public bool TryGetDesignatorAnnotationData(string componentUniqueId, string uniqueIdsPathString, out Melnotro.Sch.Data.Project.Annotation.DesignatorAnnotationData annotationData)
		{
			if (directDesignatorAnnotations.TryGetValue(componentUniqueId, out annotationData) && annotationData != null)
			{
				return true;
			}
			// Built to match the constructor's full keys, so uniqueIdsPathString must equal the
			// stored path text before the final backslash.
			string key = uniqueIdsPathString + "\\" + componentUniqueId;
			if (designatorAnnotations.TryGetValue(key, out annotationData))
			{
				return true;
			}
			return false;
		}

		public bool ContainsDirectDesignatorAnnotation(string componentUniqueId)
		{
			return directDesignatorAnnotations.TryGetValue(componentUniqueId, out var annotationData) && annotationData != null;
		}

		public bool TryGetSheetNumberAnnotation(string schematicFileName, string uniqueIdsPathString, out string sheetNumber)
		{
			if (directSheetNumberAnnotations.TryGetValue(schematicFileName, out sheetNumber) && sheetNumber != null)
			{
				return true;
			}
			// Reached when the file name is missing from the direct map or is ambiguous there;
			// this lookup overwrites the out value.
			string key = uniqueIdsPathString + "/" + schematicFileName;
			return sheetNumberAnnotations.TryGetValue(key, out sheetNumber);
		}

	}
}
