/*
 * Leaf node for a hierarchy category: the row's Name becomes Text and its HierarchyID becomes Tag.
 * The casts throw if Name is DBNull or HierarchyID is not a long.
 */
using System.Data;
using MELMELIA.Controls.Trees.Model;
using MELMELIA.Controls.TreeModel;

namespace MELMELIA.BsdlLibrary.Controllers 
{
	class CategoryLeaf : ITreeModel
	{
		public CategoryLeaf(DataRow hierarchyDataRow)
		{
			Text = (string)hierarchyDataRow["Name"];
            Tag = (long)hierarchyDataRow["HierarchyID"];
		}

		public string Text { get; private set; }
		public object Tag { get; private set; }
		public bool DimItem { get; set; }
		public bool Flagged { get; set; }

		/// <summary>
		/// VisitLeave follows only when VisitEnter returns true.
		/// </summary>
		public void Accept(ITreeModelVisitor visitor)
		{
			if (visitor.VisitEnter(this))
				visitor.VisitLeave(this);
		}
	}
}
