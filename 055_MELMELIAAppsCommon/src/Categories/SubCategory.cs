/*
 * Narrows a parent Category to the elements whose subcategory name, as computed by the parent,
 * equals this subcategory's Name.
 */
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Categories {
	public class SubCategory<T> : ICategory<T> {
		private readonly Category<T> m_parentCategory;
		
		public string Name { get; private set; }
		
		public SubCategory(string name, Category<T> parent) {
			Name = name;
			m_parentCategory = parent;
		}
		
		/// <summary>
		/// The parent's regex test runs first, so an element outside the parent category is
		/// rejected before its subcategory name is computed.
		/// </summary>
		public bool ElementInCategory(IBomController controller, T element) {
			if (!m_parentCategory.ElementInCategory(controller, element)) {
				return false;
			}
			if (m_parentCategory.GetSubCategoryName(element) != Name) {
				return false;
			}
			return true;
		}
	}
}
