namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
	public class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Plugins.FolderAspects.FolderBrowseItems.Wpf.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		public static string ContextMenu_SelectColumns
		{
			get
			{
				return ResourceManager.GetString("ContextMenu_SelectColumns", resourceCulture);
			}
		}

		public static string GridColumn_Comment
		{
			get
			{
				return ResourceManager.GetString("GridColumn_Comment", resourceCulture);
			}
		}

		public static string GridColumn_Description
		{
			get
			{
				return ResourceManager.GetString("GridColumn_Description", resourceCulture);
			}
		}

		public static string GridColumn_Item
		{
			get
			{
				return ResourceManager.GetString("GridColumn_Item", resourceCulture);
			}
		}

		public static string GridColumn_Note
		{
			get
			{
				return ResourceManager.GetString("GridColumn_Note", resourceCulture);
			}
		}

		public static string GridColumn_Revision
		{
			get
			{
				return ResourceManager.GetString("GridColumn_Revision", resourceCulture);
			}
		}

		public static string GridColumn_RevisionId
		{
			get
			{
				return ResourceManager.GetString("GridColumn_RevisionId", resourceCulture);
			}
		}

		public static string GridColumn_State
		{
			get
			{
				return ResourceManager.GetString("GridColumn_State", resourceCulture);
			}
		}

		public static string LabelValue_AddAnItem
		{
			get
			{
				return ResourceManager.GetString("LabelValue_AddAnItem", resourceCulture);
			}
		}

		public static string LabelValue_NoItemsToDisplay
		{
			get
			{
				return ResourceManager.GetString("LabelValue_NoItemsToDisplay", resourceCulture);
			}
		}

		public static string LabelValue_RetrievingItems
		{
			get
			{
				return ResourceManager.GetString("LabelValue_RetrievingItems", resourceCulture);
			}
		}
	}
}
