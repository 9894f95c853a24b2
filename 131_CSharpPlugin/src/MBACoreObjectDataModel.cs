/*
 * Base core data object whose defaults are no document, an undefined object kind and the
 * assignable ParameterList. Subclasses such as MBA2DocumentDataModel override the first two.
 */
using RT_MBA.DataModel;
using System.Runtime.InteropServices;
using RT_MBA.Types;

namespace CSharpPlugin
{
	public class MBACoreObjectDataModel : IMBA_CoreObjectDataModel
	{
        #region Instance properties

        public MBAParameterList ParameterList { get; set; }

        #endregion

        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual IMBA_DocumentDataModel GetDocument()
		{
			return null;
		}

		public virtual TMBAObjectKind GetObjectKind()
		{
			return TMBAObjectKind._MBA_ObjectKind_Undefined_;
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual IMBA_ParameterList GetParameters()
		{
			// This returns null until ParameterList has been assigned.
			return ParameterList;
		}
	}
}
