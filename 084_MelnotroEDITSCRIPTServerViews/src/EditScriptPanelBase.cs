/*
 * Empty subclass of BasePanel from which the script debugger panels derive.
 */
using Melnotro.Views.Common;

namespace Melnotro.EDITSCRIPT.ServerViews
{
	public class EditScriptPanelBase : BasePanel
	{
	}
}
