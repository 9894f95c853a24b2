namespace MELMELIA.Controls.Selectors
{
   /// <summary>
   /// Represents a subcategory within a category.
   /// </summary>
   public class SubCategory<T> : ICategory<T>
   {
      /// <summary>
      /// The name of the subcategory.
      /// </summary>
      public string Name { get; }

      private readonly Category<T> m_parentCategory;

      public SubCategory (string name, Category<T> parent)
      {
         Name = name;
         m_parentCategory = parent;
      }

      /// <summary>
      /// An element belongs here only if the parent category contains it and the parent gives it
      /// this exact sub-category name; the comparison is case-sensitive.
      /// </summary>
      public bool ElementInCategory (IDeviceSelectorQueryService deviceQuery, T element)
      {
         if ( ! m_parentCategory.ElementInCategory (deviceQuery, element)) return false;
         return m_parentCategory.GetSubCategoryName(element) == Name;
      }
   }
}
